/*
 * Read-only viewer for script text. The code editor is set up in view mode with the given content
 * and user program interface, and then its editor is locked against edits.
 */
using System.Windows;
using DiaView.CodeEditArea;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using SCADA.RTDB.Model.GlobalScript;
using DIAView.Common.Script;
using DiaView.CodeEditCommon;
using DiaView.CodeEditWindow;

namespace LantaDex.RTDB.Config.GlobalScript.View
{
    /// <summary>
    /// ScriptBrowser.xaml 的交互逻辑
    /// </summary>

    public partial class ScriptBrowserWindow : Window
    {
        public ScriptBrowserWindow(string content, UserProgramInterface userProgramInterface)
        {
            InitializeComponent();
            this.ContentBrowser.Initialize(userProgramInterface, ViewRight.ViewMode, content, string.Empty,
                 "", new CodeEditWindowRef(), null, null);

            this.ContentBrowser.CodeEditor.IsReadOnly = true;
        }
    }
}
