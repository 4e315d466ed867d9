using System;
using System.Linq;
using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Implement.Window.Search;
using DVStudio.WindowSearchAndReplace.Interface;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using DVStudio.WindowSearchAndReplace.WindowControl;
using SCADA.HMI.Windows.HMIWindows;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    /// <summary>
    /// Runs each window search (animations, actions, extended properties, advanced controls,
    /// control names, security areas, multi-language properties) over one window and merges their
    /// trees; the search model's filter then picks the hits of its kind.
    /// </summary>
    public class SearchAnimationAndActionImplement : ISearchAnimationAndAction
    {
        /// <summary>
        /// The search the tree is built for.
        /// </summary>
        public SearchModel SearchModel { get; set; }

        private static IWindowSearchBase[] Searches()
        {
            return new IWindowSearchBase[]
            {
                new AnimationSearchImplement(), new ActionSearchImplement(), new ExtensionSearchImplement(),
                new AdvanceControlSearchImplement(), new ControlNameSearchImplement(),
                new SecurityAreaSearchImplement(), new MultiLanguagePropertySearchImplement()
            };
        }

        public CrossRefModel Search(HMIPanel window)
        {
            return window == null ? null : Merge(s => s.Search(window));
        }

        public CrossRefModel Search(string windowPath)
        {
            XmlDocument document = Load(windowPath);
            return document == null ? null : Merge(s => s.Search(document));
        }

        public CrossRefModel SearchVariable(HMIPanel window)
        {
            return window == null ? null : Merge(s => s.SearchVariable(window));
        }

        public CrossRefModel SearchVariable(string windowPath)
        {
            XmlDocument document = Load(windowPath);
            return document == null ? null : Merge(s => s.SearchVariable(document));
        }

        // A window file without a root element has no references.
        private static XmlDocument Load(string windowPath)
        {
            var document = new XmlDocument();
            document.Load(windowPath);
            return document.DocumentElement == null ? null : document;
        }

        private static CrossRefModel Merge(Func<IWindowSearchBase, CrossRefModel> search)
        {
            var root = new CrossRefModel();
            foreach (IWindowSearchBase searchBase in Searches())
            {
                CrossRefModel tree = search(searchBase);
                if (tree == null)
                {
                    continue;
                }
                foreach (CrossRefModel child in tree.Children.ToList())
                {
                    SearchAndReplaceHelper.MergeTreeHelper(child, root);
                }
            }
            return root;
        }
    }
}
