/*
 * Digital variable whose ValueAsBool setter writes straight to DataCenter, skipping
 * TrySignOperateVarAndWriteVar. MapExistVariable fetches the project's live variable at the same
 * ObjectPath. MapNewVariable builds a fresh DigitalVariable that copies identity fields only.
 */
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Variable
{
    public class SerializableDigitalVariable : DigitalVariable, ISerializableVariable
    {
        public override bool ValueAsBool
        {
            get
            {
                var dataCenter = DataCenter.GetInstance();
                return (bool)dataCenter.GetObjectValue(ObjectPath, "Value");
            }
            set
            {
                UpdateObjectValue("Value", value);
            }
        }

        public VariableBase MapExistVariable()
        {
            var project = Project.GetInstance();
            // The as-cast yields null when the variable found is not a DigitalVariable.
            return project.VariableApplet.GetVariable(ObjectPath) as DigitalVariable;
        }

        public VariableBase MapNewVariable()
        {
            // Only these six members are copied; the value is not, since the new object reads it
            // from DataCenter by ObjectPath.
            return new DigitalVariable
            {
                ObjectPath = ObjectPath,
                Name = Name,
                ExtendedDomain = ExtendedDomain,
                IsInited = IsInited,
                UniqueIdentifier = UniqueIdentifier,
                OrderId = OrderId
            };
        }
    }
}
