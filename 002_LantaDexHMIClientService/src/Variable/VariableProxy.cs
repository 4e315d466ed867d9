/*
 * Holds a path entry's group, type code and variable; GetExtendedDomainVars overwrites DataType
 * and Variable with fetched data.
 */
using System;

namespace LantaDex.HMI.ClientService.Variable
{
    public class VariableProxy
    {
        public String Name { get; set; }
        public VariableGroup ParentGroup { get; set; }
        public String AbsolutePath { get; set; }
        public int DataType { get; set; }
        public VariableBase Variable { get; set; }
    }
}
