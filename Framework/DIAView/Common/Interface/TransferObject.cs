using System;

namespace DIAView.Common.Interface
{
    /// <summary>
    /// Wraps one value of any type for a message.
    /// </summary>
    [Serializable]
    public class TransferObject<T> : ITransferObject
    {
        public T Value { get; set; }
    }
}
