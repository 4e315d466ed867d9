/*
 * Variable addressed by ObjectPath that maps onto an existing or a new VariableBase.
 */
namespace LantaDex.HMI.ClientService.Variable
{
    public interface ISerializableVariable
    {
        bool IsInited { get; set; }

        string ObjectPath { get; set; }

        VariableBase MapExistVariable();

        VariableBase MapNewVariable();
    }
}
