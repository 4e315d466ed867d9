/*
 * Base for resolvers that holds the shared list they add resolved items to.
 */
using LantaDex.ReportComponent.Model;
namespace LantaDex.ReportComponent.ResolveTag
{
    public class ResolveBase
    {
        public LantaDexRealTimeBindingList<DataItemViewModel> ModelData { get; set; }
        public ResolveBase() { }
        /// <summary>
        /// The list is stored as given and is not copied.
        /// </summary>
        public ResolveBase(LantaDexRealTimeBindingList<DataItemViewModel> model)
        { ModelData = model; }
    }
}
