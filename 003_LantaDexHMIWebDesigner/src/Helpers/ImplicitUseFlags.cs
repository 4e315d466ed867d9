/*
 * Two [Flags] enums whose values combine bitwise. In the first, Default is 1|2|4 = 7; in the
 * second, Default equals Itself (1) and WithMembers is 3.
 */
using System;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members,
    }
}
