using System;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DIAView.ElectronicSignature;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using Newtonsoft.Json;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// Base of the analog, digital and text variables. Once inited, a value set is written to the server:
    /// in the batch of <see cref="BatchWriter"/> when one is set, else through <see cref="SVariable"/>.
    /// </summary>
    [Serializable]
    public abstract class VariableBase : ProxyBase, IVariable
    {
        public string Name { get; set; }

        private string _absolutePath;

        /// <summary>
        /// The variable's path in the project, e.g. "Var.Tank1.Level": built up the group chain, like a
        /// group's; without a group, the path it was given (or its name).
        /// </summary>
        public string AbsolutePath
        {
            get { return ParentGroup != null ? ParentGroup.AbsolutePath + "." + Name : (_absolutePath ?? Name); }
            set { _absolutePath = value; }
        }

        public string Description { get; set; }

        public int UniqueIdentifier { get; set; }

        public string ExtendedDomain { get; set; }

        public int OrderId { get; set; }

        public bool IsInitValueSaved { get; set; }

        public bool IsVariablePersistent { get; set; }

        [JsonIgnore]
        public VariableGroup ParentGroup { get; set; }

        /// <summary>
        /// Writes the variable's values to the server.
        /// </summary>
        [JsonIgnore]
        public ISynchronousVariable SVariable { get; set; }

        /// <summary>
        /// While set, written values are collected for one batch instead of being sent one by one.
        /// </summary>
        [JsonIgnore]
        public VariableBatchWriter BatchWriter { get; set; }

        public abstract object Value { get; set; }

        public abstract int GetVariableType();

        public virtual int GetDecimalPlaces()
        {
            return 0;
        }

        public virtual double GetMaxValue()
        {
            return 0;
        }

        public virtual double GetMinValue()
        {
            return 0;
        }

        public abstract object GetInitValue();

        protected override void UpdateObjectValue(string propertyName, object value)
        {
            DataCenter.GetInstance().UpdateObjectValue(ObjectPath, propertyName, value);
            if (!IsInited)
            {
                return;
            }

            if (BatchWriter != null)
            {
                BatchWriter.AddVariable(new Message(ObjectPath, propertyName, new TransferObject<object> { Value = value }));
            }
            else if (SVariable != null)
            {
                SVariable.WriteValue(ObjectPath, propertyName, value);
            }
        }

        /// <summary>
        /// Runs <paramref name="write"/> unless the variable is an operation variable whose write must be
        /// signed and is not; an operation variable's write is recorded on the server.
        /// </summary>
        protected void TrySignOperateVarAndWriteVar(string oldValue, string newValue, Action write)
        {
            var project = Project.GetInstance();
            LantaDex.HMI.Core.HMI.Client.OperationVariable operationVariable;
            if (!IsInited || project.OperationVariableApplet == null ||
                !project.OperationVariableApplet.IsOperateVar(ObjectPath, out operationVariable))
            {
                write();
                return;
            }

            if (project.VariableApplet.IsEsgn())
            {
                var result = ElectrionicSignManager.Instance.SignCheck(new SignTarget
                {
                    TargetName = ObjectPath,
                    Description = operationVariable.Name,
                    OperateType = SignOperateType.OperateVar,
                    ConfirmType = SignConfirmType.Operate,
                    BeforeValue = oldValue,
                    AfterValue = newValue,
                    Target = this
                });
                if (result != SignConfirmResult.Successful && result != SignConfirmResult.ConfirmFunctionDisabled)
                {
                    return;
                }
            }

            write();
            project.OperationRecordApplet.GenerateOperationRecord(newValue, oldValue, ObjectPath, OperationRecordType.OperateVariable, operationVariable.Name);
        }
    }
}
