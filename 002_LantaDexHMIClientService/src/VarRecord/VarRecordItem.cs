/*
 * Data holder for one variable-record entry, filled from JSON by VarRecordApplet. The applet looks
 * entries up by Name, VariablePath, ObjectPath and RuleName. Each property wraps a plain field
 * with no validation or change notification.
 */
using DIAView.Common.DataMember;
using DIAView.Common.Interface;

namespace LantaDex.HMI.ClientService.VarRecord
{
    public class VarRecordItem : IVarRecord
    {
        #region private variables

        private string _name;
        /// <summary>
        /// Backs VariablePath, the path of the recorded variable, which is separate from the
        /// entry's own Name.
        /// </summary>
        private string _varName;
        private StorageMode _storageMode;
        private string _ruleName;
        private DataType _dataType;
        private double _deadband;
        private string _description;
        #endregion

        #region public properties

        /// <summary>
        /// 记录项名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 被记录变量的名称
        /// </summary>
        public string VariablePath
        {
            get { return _varName; }
            set { _varName = value; }
        }

        /// <summary>
        /// 记录方式(周期/线性)
        /// </summary>
        public StorageMode StorageMode
        {
            // VarRecordApplet.GetVarType maps Linear to 1 and every other mode to 0.
            get { return _storageMode; }
            set { _storageMode = value; }
        }

        /// <summary>
        /// 记录周期
        /// </summary>
        public string RuleName
        {
            // May hold several rule names separated by commas; GetVarRecords(string) splits on ','
            // without trimming spaces to test membership.
            get { return _ruleName; }
            set { _ruleName = value; }
        }

        /// <summary>
        /// 记录的数据类型
        /// </summary>
        public DataType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        /// <summary>
        /// 记录死区
        /// </summary>
        public double Deadband
        {
            get { return _deadband; }
            set { _deadband = value; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// 对象路径
        /// </summary>
        public string ObjectPath { get; set; }
        #endregion
    }
}
