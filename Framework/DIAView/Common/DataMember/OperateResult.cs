using System;

namespace DIAView.Common.DataMember
{
    /// <summary>
    /// The outcome of an operation: whether it succeeded, and a message when it did not.
    /// </summary>
    [Serializable]
    public class OperateResult
    {
        public bool Succeed { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// The outcome of an operation with the value it produced.
    /// </summary>
    [Serializable]
    public class OperateResult<T> : OperateResult
    {
        public T Value { get; set; }
    }
}
