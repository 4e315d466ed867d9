using System.Windows.Input;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// 表格支持的命令
    /// </summary>
    public class SpreadsheetCommands
    {
        /// <summary>
        /// 重命名表格命令
        /// </summary>
        public static RoutedUICommand RenameWorksheet = new RoutedUICommand("RenameWorksheet", "RenameWorksheet", typeof(Commands.SpreadsheetCommands));

        /// <summary>
        /// 保护当前表格命令
        /// </summary>
        public static RoutedUICommand ProtectSheet = new RoutedUICommand("ProtectSheet", "ProtectSheet", typeof(Commands.SpreadsheetCommands));

        /// <summary>
        /// 解除当前表格保护命令
        /// </summary>
        public static RoutedUICommand UnprotectSheet = new RoutedUICommand("UnprotectSheet", "UnprotectSheet", typeof(Commands.SpreadsheetCommands));

        /// <summary>
        /// 隐藏表格命令
        /// </summary>
        public static RoutedUICommand HideSheet = new RoutedUICommand("HideSheet", "HideSheet", typeof(Commands.SpreadsheetCommands));

        /// <summary>
        /// 显示表格命令
        /// </summary>
        public static RoutedUICommand UnhideSheet = new RoutedUICommand("UnhideSheet", "UnhideSheet", typeof(Commands.SpreadsheetCommands));

        /// <summary>
        /// 移动表格命令
        /// </summary>
        public static RoutedUICommand MoveCommand = new RoutedUICommand("MoveCommand", "MoveCommand", typeof(Commands.SpreadsheetCommands));

    }
}
