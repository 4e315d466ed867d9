/*
 * Analog variable whose ValueAsDouble setter writes straight to DataCenter, skipping VerifyValue
 * and TrySignOperateVarAndWriteVar. MapExistVariable fetches the project's live variable at the
 * same ObjectPath. MapNewVariable builds a fresh AnalogVariable that copies identity fields only.
 */
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Variable
{
    public class SerializableAnalogVariable : AnalogVariable, ISerializableVariable
    {
        public override double ValueAsDouble
        {
            get
            {
                var dataCenter = DataCenter.GetInstance();
                return (double)dataCenter.GetObjectValue(ObjectPath, "Value");
            }
            set
            {
                UpdateObjectValue("Value", value);
            }
        }

        public VariableBase MapExistVariable()
        {
            var project = Project.GetInstance();
            // The as-cast yields null when the variable found is not an AnalogVariable.
            return project.VariableApplet.GetVariable(ObjectPath) as AnalogVariable;
        }

        public VariableBase MapNewVariable()
        {
            // Only these six members are copied; the value is not, since the new object reads it
            // from DataCenter by ObjectPath.
            return new AnalogVariable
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
