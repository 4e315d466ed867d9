using System.Collections.Concurrent;

namespace LantaDex.HMI.ClientService.Persistent
{
    /// <summary>
    /// 变量持久值存储信息
    /// </summary>
    public class VariablePersistentStorageInformation
    {
        /// <summary>
        /// 变量持久数是否已经读取完毕
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the variable persistents dic.
        /// </summary>
        /// <value>The variable persistents dic.</value>
        public ConcurrentDictionary<string, string> VariablePersistentsDic { get; set; }
    }
}
