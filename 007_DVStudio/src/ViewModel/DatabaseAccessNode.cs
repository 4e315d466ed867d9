/*
 * Top-level tree node for database access settings. On construction it makes sure the current
 * project has a Database server applet, creating an empty one when it is missing, and keeps that
 * applet's root group. It has no children or context menu. Its view is a DatabaseAccessView over
 * the root group's DbAccessGroupViewModel, looked up through GetInstance.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.DatabaseAccess;
using LantaDex.RTDB.Config.DatabaseAccess.View;
using LantaDex.RTDB.Config.DatabaseAccess.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Database;
using Path = System.IO.Path;
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class DatabaseAccessNode : NodeBase
    {
        private DbGroup _dbGroup;

        public DbGroup DbGroup
        {
            get { return _dbGroup; }
            set
            {
                // Null assignments are ignored and raise nothing.
                if (value != null)
                {
                    _dbGroup = value;
                    RaisePropertyChanged("ParentDbGroup");
                }
            }
        }

        public DatabaseAccessNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resource.DatabaseAccessNodeCaption;
            NodePath = Caption;

            #region

            // The icon comes from an application pack URI resource rather than from the Resource
            // class the other nodes use.
            Image = new BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/DatabaseAccess.png", UriKind.RelativeOrAbsolute));

            #endregion

            ProjectManager pm = ProjectManager.CreateInstance();

            if (!pm.CurrentProject.ServerApplets.ContainsKey("Database"))
            {
                pm.CurrentProject.AddApplet("Database", "", false, false, false);
            }
            DbApplet dbApplet = pm.CurrentProject.ServerApplets["Database"] as DbApplet;
            // DbGroup is always the Database applet's root group here; CreateView passes it to
            // GetInstance.
            _dbGroup = dbApplet.RootGroup;
        }

        /// <summary>
        /// 创建视图
        /// </summary>
        /// <returns></returns>
        public override object CreateView()
        {
            return
                new DatabaseAccessView(DbAccessGroupViewModel.GetInstance(DbGroup));
        }
    }
}
