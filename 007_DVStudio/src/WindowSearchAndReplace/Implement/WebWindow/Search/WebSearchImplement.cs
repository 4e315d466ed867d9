/*
 * Combines three searches over the same window token into one cross-reference tree: animations and
 * events, then security areas, then advanced controls. Each search returns a root whose top-level
 * children are handed, in that fixed order, to SearchAndReplaceHelper.MergeTreeHelper together
 * with a shared root, and that shared root is returned.
 */
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Search;
using Newtonsoft.Json.Linq;

namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Search
{
    public class WebSearchImplement : IWebWindowSearchBase
    {
        #region Member

        private IWebWindowSearchBase _animationAndEventSearch;

        private IWebWindowSearchBase _advanceControlSearch;

        private IWebWindowSearchBase _securityAreaSearch;

        /// <summary>
        /// Rebuilt at the start of each Search and returned to the caller, so it holds only the
        /// latest call's result.
        /// </summary>
        private CrossRefModel _webWindowCrossRefModel;

        #endregion


        #region Ctor

        public WebSearchImplement()
        {
            _animationAndEventSearch = new WebAnimationAndEventSearchImplement();

            _advanceControlSearch = new WebAdvanceControlSearchImplement();

            _securityAreaSearch = new WebSecurityAreaSearchImplement();
        }

        #endregion

        #region IWebWindowSearchBase 成员

        public CrossRefModel Search(JToken jToken)
        {
            _webWindowCrossRefModel = new CrossRefModel();

            #region  动画效果和事件

            // Different searches can report the same named control, and every child is passed
            // through MergeTreeHelper into the one root rather than added directly.
            var animationAndEvent = _animationAndEventSearch.Search(jToken);

            // The null check guards the merge, although the three searches created in the
            // constructor each return a new root.
            if (animationAndEvent != null && animationAndEvent.Children.Count != 0)
            {
                foreach (CrossRefModel temp in animationAndEvent.Children)
                {
                    SearchAndReplaceHelper.MergeTreeHelper(temp, _webWindowCrossRefModel);
                }
            }

            #endregion

            #region 安全区域
            var securityArea = _securityAreaSearch.Search(jToken);

            if (securityArea != null && securityArea.Children.Count != 0)
            {
                foreach (CrossRefModel temp in securityArea.Children)
                {
                    SearchAndReplaceHelper.MergeTreeHelper(temp, _webWindowCrossRefModel);
                }
            }

            #endregion

            #region 集成控件

            // Advanced-control nodes are merged last, after the animation, event and security-area
            // nodes.
            var advanceControl = _advanceControlSearch.Search(jToken);

            if (advanceControl != null && advanceControl.Children.Count != 0)
            {
                foreach (CrossRefModel temp in advanceControl.Children)
                {
                    SearchAndReplaceHelper.MergeTreeHelper(temp, _webWindowCrossRefModel);
                }
            }

            #endregion

            return _webWindowCrossRefModel;
        }

        #endregion IWebWindowSearchBase 成员
    }
}
