namespace LantaDex.HMI.ClientService.Model
{
	/// <summary>
	/// Pairs a variable object path with its live value.
	/// </summary>
	public class ContentInfo
	{
		public ContentInfo()
		{
		}

        /// <summary>
        /// 变量对象路径
        /// </summary>
        public string ObjectPath { get; set; }
        /// <summary>
        /// 变量实时值
        /// </summary>
        public object Value { get; set; }
	}
}
