namespace DIAView.Common.Interface
{
    /// <summary>
    /// The open project as the screens see it.
    /// </summary>
    public interface IProject
    {
        string GetProjectDirectory();

        /// <summary>
        /// The project's applet of that name; null when it has none.
        /// </summary>
        object GetServerApplet(string name);

        /// <summary>
        /// Writes the project file.
        /// </summary>
        void SaveProjectConfiguration();

        /// <summary>
        /// The objects scripts of the project can use.
        /// </summary>
        DIAView.Common.Script.UserProgramInterface ProgramInterface { get; }

        /// <summary>
        /// The project's objects that scripts reach by name (Var, Alarm, DbAccess, ...).
        /// </summary>
        System.Collections.Generic.IDictionary<string, object> Objects { get; }

        /// <summary>
        /// The script command objects of the project, by name.
        /// </summary>
        System.Collections.Generic.IDictionary<string, object> Commands { get; }
    }

    /// <summary>
    /// The I/O configuration of the open project.
    /// </summary>
    public interface IIOCommand
    {
    }

    /// <summary>
    /// The I/O devices configured in the designer.
    /// </summary>
    public interface IIoDevCommand
    {
        /// <summary>
        /// Writes every changed device.
        /// </summary>
        void SaveAll();

        /// <summary>
        /// The number of I/O points of the project's devices.
        /// </summary>
        int GetAllIOPoints();

        /// <summary>
        /// The number of those points that count against the licence.
        /// </summary>
        int GetChargeIOPoints();
    }

    /// <summary>
    /// The alarms configured in the designer.
    /// </summary>
    public interface IAlarmDevCommand
    {
        /// <summary>
        /// Writes every changed alarm.
        /// </summary>
        void SaveAll();
    }

    /// <summary>
    /// The variables configured in the designer.
    /// </summary>
    public interface IVariableDevCommand
    {
        /// <summary>
        /// Writes every changed variable.
        /// </summary>
        void SaveAll();
    }
}
