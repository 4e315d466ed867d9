using System;

namespace LantaDex.RTDB.Config.StartPage.Model
{
    /// <summary>
    /// What the start page asks the designer to do with a project.
    /// </summary>
    public class OperateProjectEventArgs : EventArgs
    {
        public OperateProjectEventArgs(Operate operate, string projectPath)
        {
            Operate = operate;
            ProjectPath = projectPath;
        }

        public Operate Operate { get; }

        /// <summary>
        /// The project file.
        /// </summary>
        public string ProjectPath { get; }

        public string ProjectDescription { get; set; }

        /// <summary>
        /// The project's new name (a rename).
        /// </summary>
        public string NewName { get; set; }

        /// <summary>
        /// Set by the designer when it could not take the rename.
        /// </summary>
        public bool HasError { get; set; }
    }
}
