/*
 * Builds the member variables of a struct-typed variable group. CreateElementVariables takes each
 * element of StructType and makes an analog, digital or text variable whose path is "Var." plus
 * the group's Name plus "." plus the element name. For analog and digital elements it seeds
 * DataCenter with a default value. It wraps each variable in a VariableProxy, adds the variable to
 * this group's ChildVariables and stores the proxy in the project's VariableApplet.VariableMaps
 * under that path. StructType and Name must be set before the call, and
 * Project.GetInstance().VariableApplet must exist.
 */
using System;

namespace LantaDex.HMI.ClientService.StructVariable
{
    /// <summary>
    /// 结构体变量
    /// </summary>
    public class StructVariable : Variable.VariableGroup
    {
        /// <summary>
        /// 构造
        /// </summary>
        public StructVariable()
        {
            // Set in the constructor so every instance reports itself as a struct group before any
            // element is created.
            this.GroupType = Variable.VarGroupType.Struct;
        }

        #region 属性
        /// <summary>
        /// 结构体类型
        /// </summary>
        public StructVariableType StructType { get; set; }

        /// <summary>
        /// 结构体类型ID
        /// </summary>
        public string StructTypeId { get; set; }
        #endregion

        /// <summary>
        /// CreateElementVariables
        /// </summary>
        public void CreateElementVariables()
        {
            //创建元素变量
            if (StructType == null) return;

            // Elements of any other VarType match no branch and are skipped without an error.
            foreach (StructVariableElement element in StructType.Elements)
            {
                if (element.VariableType == Variable.VarType.Analog)
                {
                    Variable.AnalogVariable variable = new Variable.AnalogVariable()
                    {
                        Name = element.Name,
                        InitValue = Convert.ToDouble(element.InitValue),
                        IsInitValueSaved = element.IsInitValueSaved,
                        IsVariablePersistent = element.IsVariablePersistent,
                        MinValue = element.MinValue,
                        MaxValue = element.MaxValue,
                        DeadBand = element.DeadBand,
                        DecimalPlaces = element.DecimalPlaces,
                        EngineeringUnit = element.EngineeringUnit,
                        Description = element.Description,
                        AbsolutePath = "Var." + Name + "." + element.Name,
                        ObjectPath = "Var." + Name + "." + element.Name
                    };

                    //初始化到DataCenter
                    Service.DataCenter.GetInstance().UpdateObjectValue(variable.ObjectPath, "Value", 0.0, "HMI");//初始化值

                    // Marked as initialised only after DataCenter has been seeded. Note that the
                    // seed is always 0.0, whatever InitValue holds.
                    variable.IsInited = true;

                    // Links the variable back to the project's variable applet, the same object
                    // whose map receives the proxy below.
                    variable.SVariable = Service.Project.GetInstance().VariableApplet;

                    //映射变量添加到应用程序
                    Variable.VariableProxy proxy = new Variable.VariableProxy()
                    {
                        Name = variable.Name,
                        AbsolutePath = variable.ObjectPath,
                        ParentGroup = this
                    };

                    // DataType is 0 in all three branches.
                    proxy.DataType = 0;
                    proxy.Variable = variable;

                    // ParentGroup is this group, so the variable itself, not its proxy, is added
                    // to this group's ChildVariables.
                    proxy.ParentGroup.ChildVariables.Add(variable);

                    // The indexer replaces any proxy already stored under the same path instead of
                    // throwing, so a path seen again takes over the map entry.
                    Service.Project.GetInstance().VariableApplet.VariableMaps[variable.ObjectPath] = proxy;
                }
                else if (element.VariableType == Variable.VarType.Digital)
                {
                    // Convert.ToBoolean turns null into false and accepts "True" or "False" in any
                    // letter case. Other text throws FormatException.
                    Variable.DigitalVariable variable = new Variable.DigitalVariable()
                    {
                        Name = element.Name,
                        InitValue = Convert.ToBoolean(element.InitValue),
                        IsInitValueSaved = element.IsInitValueSaved,
                        IsVariablePersistent = element.IsVariablePersistent,
                        Description = element.Description,
                        AbsolutePath = "Var." + Name + "." + element.Name,
                        ObjectPath = "Var." + Name + "." + element.Name
                    };

                    //初始化到DataCenter
                    Service.DataCenter.GetInstance().UpdateObjectValue(variable.ObjectPath, "Value", false, "HMI");//初始化值

                    variable.IsInited = true;

                    variable.SVariable = Service.Project.GetInstance().VariableApplet;

                    //映射变量添加到应用程序
                    Variable.VariableProxy proxy = new Variable.VariableProxy()
                    {
                        Name = variable.Name,
                        AbsolutePath = variable.ObjectPath,
                        ParentGroup = this
                    };

                    proxy.DataType = 0;
                    proxy.Variable = variable;

                    proxy.ParentGroup.ChildVariables.Add(variable);

                    Service.Project.GetInstance().VariableApplet.VariableMaps[variable.ObjectPath] = proxy;
                }
                else if (element.VariableType == Variable.VarType.Text)
                {
                    // A null InitValue stays null, and anything else becomes its ToString form.
                    // Unlike the other two kinds, text variables are not seeded in DataCenter.
                    Variable.TextVariable variable = new Variable.TextVariable()
                    {
                        Name = element.Name,
                        InitValue = element.InitValue == null ? null : element.InitValue.ToString(),
                        IsInitValueSaved = element.IsInitValueSaved,
                        IsVariablePersistent = element.IsVariablePersistent,
                        Description = element.Description,
                        AbsolutePath = "Var." + Name + "." + element.Name,
                        ObjectPath = "Var." + Name + "." + element.Name
                    };
                    // Marked as initialised with no DataCenter value written first.
                    variable.IsInited = true;

                    variable.SVariable = Service.Project.GetInstance().VariableApplet;

                    //映射变量添加到应用程序
                    Variable.VariableProxy proxy = new Variable.VariableProxy()
                    {
                        Name = variable.Name,
                        AbsolutePath = variable.ObjectPath,
                        ParentGroup = this
                    };

                    proxy.DataType = 0;
                    proxy.Variable = variable;

                    proxy.ParentGroup.ChildVariables.Add(variable);

                    // Registered under its path in the same way as analog and digital elements, so
                    // lookups by path find text members too.
                    Service.Project.GetInstance().VariableApplet.VariableMaps[variable.ObjectPath] = proxy;
                }
            }
        }
    }
}
