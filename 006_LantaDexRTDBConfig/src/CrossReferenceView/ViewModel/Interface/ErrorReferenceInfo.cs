/*
 * Holds one project reference both as text and as the CrossRefInfo object it stands for.
 */
using DIAView.Common.CrossReferenceModel.Model;


namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface
{
    public class ErrorReferenceInfo
    {
        /// <summary>
        /// 项目引用字符
        /// </summary>
        public string RefInfoString { get; set; }

        /// <summary>
        /// 项目引用对象CrossRefInfo
        /// </summary>
        public CrossRefInfo RefInfo { get; set; }

    }
}
