/*
 * Variable kinds and variable group kinds; Analog and Normal are each 0.
 */
namespace LantaDex.HMI.ClientService.Variable
{
    public enum VarType
    {
        Analog,
        Digital,
        Text,
    }

    public enum VarGroupType
    {
        Normal,
        Struct,
    }
}
