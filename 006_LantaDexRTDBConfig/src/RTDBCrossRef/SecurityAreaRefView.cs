/*
 * Builds the tree for the security-area reference browser, showing which security areas are
 * referenced in the project. GetRefObj runs the project-wide cross-reference search, collects each
 * terminal's security-area references and merges them into a dictionary keyed by area name.
 * GetSerucityAreaVisualObj lists the area names from the user group, taking them from the live
 * SecurityAreaGroupViewModel when one exists and from the stored collection otherwise. It then
 * adds one flat leaf per area, yellow if referenced and gray if not. CreateVisualObjectWindow
 * wraps the view in a window with used, unused and all filters.
 */
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.User;
using System.Windows;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using SCADA.RTDB.Framework;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class SecurityAreaRefView : LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface.ICrossRefObjView

    {
        /// <summary>
        /// Reads the UserGroup from the server project's "User" applet.
        /// </summary>
        private UserGroup GetUserGroup()

        {
            var userApplet = ScadaServer.GetInstance(true).Project.ServerApplets["User"] as SCADA.RTDB.Model.User.UserApplet;

            return userApplet.UserGroup;
        }

        /// <summary>

        /// 获取对象

        /// </summary>

        /// <returns></returns>

        public VisualObject GetRefObj()

        {
            var crossRefMaster = CrossRefMap.Search();

            var crossRefs = crossRefMaster.GetTerminals();

            // The dictionary uses the default string comparer, so an area name must match a
            // reference key with exact case to count as used.
            Dictionary<string, List<CrossRefInfo>> dic = new Dictionary<string, List<CrossRefInfo>>();

            foreach (CrossRefModel crossRef in crossRefs)

            {

                // Terminals without security-area references return null and are skipped.
                var searchedDic = crossRef.SearchSecurityArea();

                if (searchedDic != null)

                {

                    dic.Merge(searchedDic);

                }

            }


            return this.GetSerucityAreaVisualObj(dic);

        }
         #region private helper method

        private VisualObject GetSerucityAreaVisualObj(Dictionary<string, List<CrossRefInfo>> dic)

        {

            List<string> securityAreaNames;

            UserGroup userGroup = this.GetUserGroup();

            // When a SecurityAreaGroupViewModel instance exists for this user group, its Children
            // are used as the name list; otherwise the names come straight from the model's
            // SecurityAreaCollection.
            if (SecurityAreaGroupViewModel.ContainedInstance(userGroup))

            {

                BufferedObservableCollection<SecurityAreaViewModel> items = SecurityAreaGroupViewModel.GetInstance(this.GetUserGroup(), false).Children;

                securityAreaNames = items.Select(item => item.Name).ToList();

            }

            else

            {

                securityAreaNames = userGroup.SecurityAreaCollection.Cast<SecurityArea>().Select(item => item.Name).ToList();

            }

            VisualObject visualObj = new VisualObject { Content = Resource.SecurityArea, Expand = true, IconPath = IconResource.ImagePathDictionary["SecurityArea"] };

            // The tree is one level deep: every area becomes a terminal leaf directly under the
            // root, in the order of the name list.
            foreach (string name in securityAreaNames)

            {

                VisualObject node = new VisualObject { Content = name, Parent = visualObj, Terminal = true };

                // Lookup is by area name, so two areas with the same name would share one set of
                // references.
                if (dic.ContainsKey(name))
                {

                    node.CrossRefInfos = dic[name];

                    node.IconPath = IconResource.ImagePathDictionary["YellowLight"];

                }

                else

                {

                    node.IconPath = IconResource.ImagePathDictionary["GrayLight"];

                }

                visualObj.Children.Add(node);

            }

            return visualObj;

        }

        #endregion

        /// <summary>
        /// The returned window is owned by the main window and is titled with the security-area
        /// reference browser resource.
        /// </summary>
        public static Window CreateVisualObjectWindow()

        {
            SecurityAreaRefView securityAreaRefView = new SecurityAreaRefView();

            VisualObjectWindow visualObjectWindow = new VisualObjectWindow(securityAreaRefView, null)

            {

                Owner = Application.Current.MainWindow,

                Title = Resource.SecurityAreaRefView

            };

            visualObjectWindow.ChangeFilterItems(new List<string> { Resource.UsedSecurityarea, Resource.UnUsedSecurityarea, Resource.AllSecurityarea });

            return visualObjectWindow;

        }
    }
}
