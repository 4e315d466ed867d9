/*
 * Exposes a set of static WPF ICommand objects for a report ribbon, each pairing a static execute
 * method with a can-execute predicate. The command parameter is either the ribbon element itself
 * or a WrapRibbonParameter that carries it in RibbonControl along with a StrName. Each execute
 * method casts that element to IPassingActiveControl and takes its Control, a DiaViewMainControl.
 * It then either builds a command object around that Control and runs it, or acts on the active
 * grid directly. Most predicates delegate to DefaultCanExcute, which enables an action only while
 * the active grid has a current cell that is not editing and neither the table style nor that cell
 * is read-only.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.Commands;
using System.Printing;
using System.Windows.Controls;
using LantaDex.ReportComponent.GridControl;
using LantaDex.IOC.BB.Commands;

namespace LantaDex.ReportComponent.ViewModel
{
    /// <summary>
    /// Holds no instance state, since every member is static. The only shared state is the command
    /// fields at the end, which are created once when the type initializes and then reused by every
    /// binding.
    /// </summary>
    public class RibbonCommand
    {
        #region 设置打印区域
        /// <summary>
        /// Most execute methods below share this shape. A null element is ignored, and an element
        /// that is not an IPassingActiveControl or has no Control is skipped silently. Otherwise a
        /// fresh command object is built around the Control and run with a null parameter, so each
        /// click gets its own command instance.
        /// </summary>
        private static void SetPrintSetting(FrameworkElement c)
        {
            if (null == c)
            {
                return;
            }
            // The is test comes before the as casts; without it, a foreign element would make the
            // cast null and reading Control would throw.
            if (c is IPassingActiveControl && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new PrintSettingCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        /// <summary>
        /// Uses the common rules in DefaultCanExcute, so the action greys out while a cell is being
        /// edited or while the sheet or current cell is read-only.
        /// </summary>
        private static bool CanSetPrintSetting(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region 取消pdf打印范围
        /// <summary>
        /// Follows the same guard-and-dispatch pattern as SetPrintSetting, running
        /// UnPdfRangeCommand on the active control.
        /// </summary>
        private static void UnPdfRange(FrameworkElement c)
        {
            if (null == c)
            {
                return;
            }
            if (c is IPassingActiveControl && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new UnPdfRangeCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool CanUnPdfRange(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region 设置pdf打印范围
        /// <summary>
        /// Runs PdfSettingCommand on the active control with no parameter; any range or setting
        /// details are left to that command.
        /// </summary>
        private static void SetPdfSetting(FrameworkElement c)
        {
            if (null == c)
            {
                return;
            }
            if (c is IPassingActiveControl && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new PdfSettingCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool CanSetPdfSetting(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region 取消打印范围
        /// <summary>
        /// Runs UnPrintRangeCommand on the active control; it is the counterpart of SetPrintRange
        /// below and shares its enablement rule.
        /// </summary>
        private static void UnPrintRange(FrameworkElement c)
        {
            if (null == c)
            {
                return;
            }
            if (c is IPassingActiveControl && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new UnPrintRangeCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool CanUnPrintRange(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion 

        #region 设置打印范围
        /// <summary>
        /// Runs SetPrintRangeCommand on the active control with a null parameter.
        /// </summary>
        private static void SetPrintRange(FrameworkElement c)
        {
            if (null == c)
            {
                return;
            }
            if (c is IPassingActiveControl && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new SetPrintRangeCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool CanSetPrintRange(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region MoveColumnCommand
        /// <summary>
        /// Toggles column dragging on the active grid by flipping AllowDragColumns, so two clicks
        /// restore the starting state. The parameter is a WrapRibbonParameter, so the ribbon
        /// element is read from RibbonControl, and a parameter without one is ignored.
        /// </summary>
        private static void MoveColumnCommandExcute(WrapRibbonParameter c)
        {
            if (null == c || null == c.RibbonControl)
                return;

            if ((c.RibbonControl is IPassingActiveControl) && ((c.RibbonControl as IPassingActiveControl).Control != null))
            {
                ((c.RibbonControl as IPassingActiveControl).Control).ActiveGrid.AllowDragColumns = !((c.RibbonControl as IPassingActiveControl).Control).ActiveGrid.AllowDragColumns;
            }
        }

        /// <summary>
        /// Always enabled, whatever the grid state or read-only settings; only the execute method's
        /// own checks decide whether anything happens.
        /// </summary>
        private static bool MoveColumnCommandCanExcute(WrapRibbonParameter c)
        {
            return true;
        }
        #endregion

        #region HideCellCommand

        /// <summary>
        /// Runs HideRowsCommand with the check state of the menu item named in StrName, as reported
        /// by the ribbon's GetMenuItemCheckStatus. The command receives that state as its parameter
        /// instead of null.
        /// </summary>
        private static void HideRowsCommandExcute(WrapRibbonParameter c)
        {
            if (null == c || null == c.RibbonControl)
                return;

            if ((c.RibbonControl is IPassingActiveControl) && ((c.RibbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new HideRowsCommand((c.RibbonControl as IPassingActiveControl).Control);
                cmd.Execute((c.RibbonControl as IPassingActiveControl).GetMenuItemCheckStatus(c.StrName));
            }
        }

        /// <summary>
        /// Always enabled, like the hide-columns predicate, so the menu item stays clickable on
        /// read-only sheets and during cell editing.
        /// </summary>
        private static bool HideRowsCommandCanExcute(WrapRibbonParameter c)
        {
            return true;
        }

        /// <summary>
        /// Mirrors HideRowsCommandExcute for columns: the same StrName lookup supplies the check
        /// state passed to HideColumnsCommand.
        /// </summary>
        private static void HideColumnsCommandExcute(WrapRibbonParameter c)
        {
            if (null == c || null == c.RibbonControl)
                return;

            if ((c.RibbonControl is IPassingActiveControl) && ((c.RibbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new HideColumnsCommand((c.RibbonControl as IPassingActiveControl).Control);
                cmd.Execute((c.RibbonControl as IPassingActiveControl).GetMenuItemCheckStatus(c.StrName));
            }
        }
        /// <summary>
        /// Always enabled; it never looks at the parameter.
        /// </summary>
        private static bool HideColumnsCommandCanExcute(WrapRibbonParameter c)
        {
            return true;
        }
        #endregion

        #region UndoCommand
        /// <summary>
        /// Pops the last change from the active grid model's CommandStack. No stack check is made
        /// here; the method relies on UndoCommandCanExcute having enabled the button, which
        /// requires a non-empty UndoStack.
        /// </summary>
        private static void UndoCommandExcute(FrameworkElement c)
        {
            if (null == c)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                (c as IPassingActiveControl).Control.ActiveGrid.Model.CommandStack.Undo();
            }
        }

        /// <summary>
        /// Enabled only when undo recording is on, the undo stack holds at least one entry, a
        /// current cell exists and is not editing, and the table style is not read-only. Example:
        /// with ShouldRecordUndo true and UndoStack.Count 0 the result is false. With Count 1 it
        /// becomes true, unless the current cell is in edit mode.
        /// </summary>
        private static bool UndoCommandCanExcute(FrameworkElement c)
        {
            try
            {
                // Any exception raised while probing the grid ends in the empty catch below and
                // gives false. That includes the one from reading Control when c is not an
                // IPassingActiveControl and the as cast yields null.
                if (c == null || (c as IPassingActiveControl).Control == null || (c as IPassingActiveControl).Control.ActiveGrid == null || (c as IPassingActiveControl).Control.ActiveGrid.Model == null)
                    return false;


                if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
                {
                    // A read-only table style blocks undo even when entries are stacked.
                    if ((c as IPassingActiveControl).Control.ActiveGrid.Model.TableStyle != null && (c as IPassingActiveControl).Control.ActiveGrid.Model.TableStyle.ReadOnly)
                        return false;

                    if ((c as IPassingActiveControl).Control.ActiveGrid.Model.ShouldRecordUndo && (c as IPassingActiveControl).Control.ActiveGrid.Model.CommandStack.UndoStack.Count > 0 && (c as IPassingActiveControl).Control.ActiveGrid.CurrentCell != null && !(c as IPassingActiveControl).Control.ActiveGrid.CurrentCell.IsEditing)
                        return true;
                }
            }
            catch
            { }
            // Reached when any condition fails or when an exception was swallowed.
            return false;
        }

        #endregion

        #region RedoCommand
        /// <summary>
        /// Re-applies the last undone change. Like undo, it trusts its predicate to have checked
        /// that RedoStack is not empty.
        /// </summary>
        private static void RedoCommandExcute(FrameworkElement c)
        {
            if (null == c)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                (c as IPassingActiveControl).Control.ActiveGrid.Model.CommandStack.Redo();
            }
        }

        /// <summary>
        /// Applies the same rules as the undo predicate but tests RedoStack. It checks the
        /// interface explicitly instead of relying on a catch, so a non-IPassingActiveControl
        /// element returns false without throwing.
        /// </summary>
        private static bool RedoCommandCanExcute(FrameworkElement c)
        {
            if (c == null || !(c is IPassingActiveControl) || (c as IPassingActiveControl).Control == null || (c as IPassingActiveControl).Control.ActiveGrid == null || (c as IPassingActiveControl).Control.ActiveGrid.Model == null)
                return false;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                if ((c as IPassingActiveControl).Control.ActiveGrid.Model.TableStyle != null && (c as IPassingActiveControl).Control.ActiveGrid.Model.TableStyle.ReadOnly)
                    return false;

                // Example: RedoStack.Count 2, ShouldRecordUndo true and a current cell that is not
                // editing give true; the same state with IsEditing true gives false.
                if ((c as IPassingActiveControl).Control.ActiveGrid.Model.ShouldRecordUndo && (c as IPassingActiveControl).Control.ActiveGrid.Model.CommandStack.RedoStack.Count > 0 && (c as IPassingActiveControl).Control.ActiveGrid.CurrentCell != null && !(c as IPassingActiveControl).Control.ActiveGrid.CurrentCell.IsEditing)
                    return true;
            }
            return false;
        }
        #endregion

        #region WrapTexCommand
        /// <summary>
        /// Passes whatever the ribbon's CheckWrapText returns to WrapTextCommand as its parameter,
        /// instead of null.
        /// </summary>
        private static void WrapTexExcute(FrameworkElement c)
        {
            if (null == c)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new WrapTextCommand((c as IPassingActiveControl).Control);
                cmd.Execute((c as IPassingActiveControl).CheckWrapText());
            }
        }

        private static bool WrapTexExcuteCanExecute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region OpenCommand
        /// <summary>
        /// The Open action runs ImportToExcelCommand on the active control.
        /// </summary>
        private static void OpenCommandExcute(FrameworkElement c)
        {
            if (null == c)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new ImportToExcelCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool OpenCommandExcuteCanExecute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region SaveCommand
        /// <summary>
        /// The Save action runs ExportToExcelCommand, while SaveAs below uses SaveAsExcelCommand,
        /// so the two buttons dispatch to different command types.
        /// </summary>
        private static void SaveCommandExcute(FrameworkElement c)
        {
            if (null == c)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new ExportToExcelCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool SaveCommandExcuteCanExecute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }

        #endregion

        #region SaveAsCommand
        /// <summary>
        /// Runs SaveAsExcelCommand with a null parameter after the usual null and interface guards.
        /// </summary>
        private static void SaveAsExcelCommandExcute(FrameworkElement c)
        {
            if (null == c)
                return;
            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new SaveAsExcelCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool SaveAsExcelCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region PrintCommand
        /// <summary>
        /// Runs PrintCommand on the active control; the print range and print setting actions at
        /// the top of the class use their own command types.
        /// </summary>
        private static void PrintCommandExcute(FrameworkElement c)
        {
            if (null == c)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new PrintCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool PrintCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region RowCountCommand
        /// <summary>
        /// Row count, column count, row height, column width and char width share one shape below.
        /// Each builds its named command around the Control, runs it with null and is gated by
        /// DefaultCanExcute.
        /// </summary>
        private static void RowCountCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new RowCountCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool RowCountCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region ColumnCountCommand
        /// <summary>
        /// Runs ColumnCountCommand on the active control.
        /// </summary>
        private static void ColumnCountCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new ColumnCountCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool ColumnCountCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region RowHeightCommand
        /// <summary>
        /// Runs RowHeightCommand on the active control.
        /// </summary>
        private static void RowHeightCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new RowHeightCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool RowHeightCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region ColumnWidthCommand
        /// <summary>
        /// Runs ColumnWidthCommand on the active control.
        /// </summary>
        private static void ColumnWidthCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new ColumnWidthCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool ColumnWidthCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region CharWidthCommand
        /// <summary>
        /// Runs CharWidthCommand on the active control.
        /// </summary>
        private static void CharWidthCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new CharWidthCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool CharWidthCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region FreezePaneCommand

        /// <summary>
        /// Unlike most execute methods, this one hands the whole WrapRibbonParameter to
        /// FreezePaneCommand, so the command sees StrName as well as the ribbon. data is expected
        /// to be non-null, because RibbonControl is read from it without a check.
        /// </summary>
        private static void FreezePaneCommandExcute(WrapRibbonParameter data)
        {
            var ribbonControl = data.RibbonControl;

            if ((ribbonControl is IPassingActiveControl) && ((ribbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new FreezePaneCommand((ribbonControl as IPassingActiveControl).Control);
                cmd.Execute(data);
            }
        }

        /// <summary>
        /// Does not turn a null parameter into false; the predicate expects a WrapRibbonParameter
        /// to be bound.
        /// </summary>
        private static bool FreezePaneCommandCanExcute(WrapRibbonParameter data)
        {
            return DefaultCanExcute(data.RibbonControl);
        }
        #endregion

        #region ProtectSheetCommand
        /// <summary>
        /// Passes the whole parameter to ProtectSheetCommand, as FreezePane does, after returning
        /// early on a missing parameter or ribbon.
        /// </summary>
        private static void ProtectSheetCommandExcute(WrapRibbonParameter c)
        {
            if (c == null || c.RibbonControl == null)
                return;
            if ((c.RibbonControl is IPassingActiveControl) && ((c.RibbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new ProtectSheetCommand((c.RibbonControl as IPassingActiveControl).Control);
                cmd.Execute(c);
            }
        }
        /// <summary>
        /// Besides deciding enablement, this predicate relabels the ribbon control named
        /// ProtectSheet on every evaluation. It chooses the unprotect text when the table style is
        /// read-only and the protect text otherwise. It does not use DefaultCanExcute, because a
        /// read-only sheet has to stay enabled so that it can be unprotected.
        /// </summary>
        private static bool ProtectSheetCommandCanExcute(WrapRibbonParameter c)
        {
            if (c == null)
                return false;

            var ribbonControl = c.RibbonControl;

            if (ribbonControl == null)
                return false;

            var control = ribbonControl as IPassingActiveControl;

            if (control == null)
                return false;

            if (control.Control == null || control.Control.ActiveGrid == null)
                return false;

            // The header text comes from GetResource, so application resources can override the
            // built-in strings.
            if (control.Control.ActiveGrid.Model.TableStyle != null && control.Control.ActiveGrid.Model.TableStyle.ReadOnly)
                control.SetControlHeader("ProtectSheet", GetResource("IOC_BB_UnProtectSheet"));
            else
                control.SetControlHeader("ProtectSheet", GetResource("IOC_BB_Protect_Sheet"));

            // Only the current cell's presence and editing state decide enablement; a read-only
            // style or cell does not disable the button.
            if (control.Control.ActiveGrid.CurrentCell == null || control.Control.ActiveGrid.CurrentCell.IsEditing)
                return false;

            return true;
        }
        #endregion

        #region DeleteSheetCommand
        /// <summary>
        /// Runs DeleteSheetCommand with a null parameter.
        /// </summary>
        private static void DeleteSheetCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new DeleteSheetCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }
        /// <summary>
        /// Works like DefaultCanExcute but without the current-cell read-only test, so a sheet can
        /// be deleted while the selected cell is read-only. A non-null element that is not an
        /// IPassingActiveControl skips every check and returns true.
        /// </summary>
        private static bool DeleteSheetCommandCanExcute(FrameworkElement c)
        {
            if (null == c)
            {
                return false;
            }
            if (c is IPassingActiveControl)
            {
                DiaViewMainControl mainControl = (c as IPassingActiveControl).Control;
                if (null == mainControl || null == mainControl.ActiveGrid || null == mainControl.ActiveGrid.CurrentCell || null == mainControl.ActiveGrid.Model || null == mainControl.ActiveGrid.Model.TableStyle)
                {
                    return false;
                }
                if (mainControl.ActiveGrid.Model.TableStyle.ReadOnly)
                {
                    return false;
                }
                if (mainControl.ActiveGrid.CurrentCell.IsEditing)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region InsertSheetCommand
        /// <summary>
        /// Runs InsertSheetCommand on the active control, gated by the common rules.
        /// </summary>
        private static void InsertSheetCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;
            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new InsertSheetCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }
        private static bool InsertSheetCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region InsertImageCommand
        /// <summary>
        /// Runs InsertImageCommand; its predicate is declared further down, after the sub-report
        /// regions.
        /// </summary>
        private static void InsertImageCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new InsertImageCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }
        #endregion

        #region InsertSubReportCommand
        /// <summary>
        /// Runs InsertSubReportCommand; insertion follows DefaultCanExcute, so it needs an editable
        /// current cell.
        /// </summary>
        private static void InsertSubReportCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;
            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new InsertSubReportCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }
        #endregion

        #region DeleteSubReportCommand

        /// <summary>
        /// Runs DeleteSubReportCommand. Enablement comes from DeleteSubReportCommandCanExcute,
        /// which requires the current cell to be read-only.
        /// </summary>
        private static void DeleteSubReportCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;
            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new DeleteSubReportCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }
        #endregion

        private static bool InsertImageCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }

        private static bool InsertSubReportCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }

        /// <summary>
        /// Inverts the last rule of DefaultCanExcute, allowing deletion only when the current cell
        /// itself is read-only. Example: on an editable sheet, a cell at (3,2) that is not editing
        /// and is marked read-only gives true. The same cell not marked read-only gives false.
        /// </summary>
        private static bool DeleteSubReportCommandCanExcute(FrameworkElement c)
        {
            if (null == c)
            {
                return false;
            }
            if (c is IPassingActiveControl)
            {
                DiaViewMainControl mainControl = (c as IPassingActiveControl).Control;
                if (null == mainControl || null == mainControl.ActiveGrid || null == mainControl.ActiveGrid.CurrentCell || null == mainControl.ActiveGrid.Model || null == mainControl.ActiveGrid.Model.TableStyle)
                {
                    return false;
                }
                if (mainControl.ActiveGrid.Model.TableStyle.ReadOnly)
                {
                    return false;
                }
                var currentCell = mainControl.ActiveGrid.CurrentCell;
                if (currentCell.IsEditing)
                {
                    return false;
                }
                // Indexing Model by the current cell's row and column reaches that cell's own
                // ReadOnly flag.
                if (!mainControl.ActiveGrid.Model[currentCell.RowIndex, currentCell.ColumnIndex].ReadOnly)
                {
                    return false;
                }
            }
            return true;
        }

        #region HistoryDataCommand
        /// <summary>
        /// Runs HistoryDataCommand on the active control with a null parameter.
        /// </summary>
        private static void HistoryDataCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new HistoryDataCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool HistoryDataCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region DataAccessCommand
        /// <summary>
        /// Runs DataAccessCommand on the active control with a null parameter.
        /// </summary>
        private static void DataAccessCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new DataAccessCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool DataAccessCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region GuideCommand
        /// <summary>
        /// The plain guide runs ReportGuideCommand; the OEE variant below runs
        /// OeeReportGuideCommand and uses a looser predicate.
        /// </summary>
        private static void GuideCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new ReportGuideCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static void OeeGuideCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new OeeReportGuideCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        /// <summary>
        /// Applies the same checks as DeleteSheetCommandCanExcute, so read-only cells do not block
        /// the OEE guide. GuideCommandCanExcute, used for the plain guide, relies on
        /// DefaultCanExcute and does block on them.
        /// </summary>
        private static bool OeeGuideCommandCanExcute(FrameworkElement ribbon)
        {
            if (null == ribbon)
            {
                return false;
            }
            if (ribbon is IPassingActiveControl)
            {
                DiaViewMainControl mainControl = (ribbon as IPassingActiveControl).Control;
                if (null == mainControl || null == mainControl.ActiveGrid || null == mainControl.ActiveGrid.CurrentCell || null == mainControl.ActiveGrid.Model || null == mainControl.ActiveGrid.Model.TableStyle)
                {
                    return false;
                }
                if (mainControl.ActiveGrid.Model.TableStyle.ReadOnly)
                {
                    return false;
                }
                if (mainControl.ActiveGrid.CurrentCell.IsEditing)
                {
                    return false;
                }
            }
            return true;
        }

        private static bool GuideCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region RealTimeVariablesCommand
        /// <summary>
        /// Runs RealTimeVariablesCommand on the active control with a null parameter.
        /// </summary>
        private static void RealTimeVariablesCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new RealTimeVariablesCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool RealTimeVariablesCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region PasteCommand
        /// <summary>
        /// Paste, cut and copy all gate on DefaultCanExcute, so copy too is disabled on read-only
        /// cells and sheets.
        /// </summary>
        private static void PasteCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new PasteCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool PasteCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region CutCommand
        private static void CutCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;
            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new CutCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool CutCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region CopyCommand
        private static void CopyCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new CopyCommand((c as IPassingActiveControl).Control);
                cmd.Execute(null);
            }
        }

        private static bool CopyCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region BoldCommand
        /// <summary>
        /// Passes the ribbon's CheckBold result as the command parameter; italic and underline
        /// below do the same with CheckItalic and CheckUnderline.
        /// </summary>
        private static void BoldCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new BoldCommand((c as IPassingActiveControl).Control);
                cmd.Execute((c as IPassingActiveControl).CheckBold());
            }
        }

        /// <summary>
        /// Checks Control, ActiveGrid, CurrentCell and editing state before calling
        /// DefaultCanExcute, which repeats most of these checks. For an element that is not an
        /// IPassingActiveControl, both stages pass and the result is true.
        /// </summary>
        private static bool BoldCommandCanExcute(FrameworkElement c)
        {
            if (c == null)
                return false;

            if ((c is IPassingActiveControl))
            {
                if (((c as IPassingActiveControl).Control == null) || ((c as IPassingActiveControl).Control.ActiveGrid == null) || ((c as IPassingActiveControl).Control.ActiveGrid.CurrentCell == null))
                    return false;

                if ((c as IPassingActiveControl).Control.ActiveGrid.CurrentCell.IsEditing)
                    return false;
            }
            return DefaultCanExcute(c);
        }
        #endregion

        #region ItalicCommand
        private static void ItalicCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new ItalicCommand((c as IPassingActiveControl).Control);
                cmd.Execute((c as IPassingActiveControl).CheckItalic());
            }
        }

        private static bool ItalicCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region UnderlineCommand
        private static void UnderlineCommandExcute(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new UnderlineCommand((c as IPassingActiveControl).Control);
                cmd.Execute((c as IPassingActiveControl).CheckUnderline());
            }
        }

        private static bool UnderlineCommandCanExcute(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region ChangeFillColor
        /// <summary>
        /// Reads the ribbon's FillColor, runs FillColorCommand with it and then calls
        /// SetFillColorNull. The order matters: resetting first would hand the command whatever
        /// SetFillColorNull leaves behind instead of the picked colour.
        /// </summary>
        private static void ChangeFillColor(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new FillColorCommand((c as IPassingActiveControl).Control);
                cmd.Execute((c as IPassingActiveControl).FillColor);
                (c as IPassingActiveControl).SetFillColorNull();
            }

        }

        private static bool CanChangeFillColor(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region ChangeFontColor
        /// <summary>
        /// Follows the same read-then-reset sequence as the fill colour, using FontColor and
        /// SetFontColorNull.
        /// </summary>
        private static void ChangeFontColor(FrameworkElement c)
        {
            if (c == null)
                return;

            if ((c is IPassingActiveControl) && ((c as IPassingActiveControl).Control != null))
            {
                var cmd = new FontColorCommand((c as IPassingActiveControl).Control);
                cmd.Execute((c as IPassingActiveControl).FontColor);
                (c as IPassingActiveControl).SetFontColorNull();
            }
        }

        private static bool CanChangeFontColor(FrameworkElement c)
        {
            return DefaultCanExcute(c);
        }
        #endregion

        #region BorderCommand

        /// <summary>
        /// Runs BorderCommand with the border name in StrName, then tells the ribbon through
        /// ChangeBorder which border was chosen. war is expected to be non-null, because
        /// RibbonControl is read from it without a check.
        /// </summary>
        private static void BorderMenuItemDefaultExecute(WrapRibbonParameter war)
        {
            var ribbonControl = war.RibbonControl;

            if ((ribbonControl is IPassingActiveControl) && ((ribbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new BorderCommand((ribbonControl as IPassingActiveControl).Control);
                cmd.Execute(war.StrName);
                (ribbonControl as IPassingActiveControl).ChangeBorder(war.StrName);
            }
        }

        private static bool BordersMenuItemDefaultCanExecute(WrapRibbonParameter war)
        {
            return DefaultCanExcute(war.RibbonControl);
        }
        #endregion

        #region VerticalAlignmentCommand
        /// <summary>
        /// Passes the name in StrName to VerticalAlignmentCommand; the horizontal variant further
        /// down works the same way.
        /// </summary>
        private static void VerticalAlignmentButtonDefaultExecute(WrapRibbonParameter war)
        {
            var ribbonControl = war.RibbonControl;

            if ((ribbonControl is IPassingActiveControl) && ((ribbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new VerticalAlignmentCommand((ribbonControl as IPassingActiveControl).Control);
                cmd.Execute(war.StrName);
            }
        }

        private static bool VerticalAlignmentButtonDefaultCanExecute(WrapRibbonParameter data)
        {
            return DefaultCanExcute(data.RibbonControl);
        }
        #endregion

        /// <summary>
        /// The shared enablement rule for most commands. It returns false for a null element. For
        /// an IPassingActiveControl, it requires a Control with an ActiveGrid, a current cell, a
        /// Model and a TableStyle, then rejects a read-only style, a cell in edit mode and a
        /// read-only current cell. A non-null element that is not an IPassingActiveControl passes
        /// every test and yields true.
        /// </summary>
        private static bool DefaultCanExcute(FrameworkElement ribbon)
        {
            if (null == ribbon)
            {
                return false;
            }
            if (ribbon is IPassingActiveControl)
            {
                DiaViewMainControl mainControl = (ribbon as IPassingActiveControl).Control;
                // The null checks short-circuit left to right, so each later member is read only
                // once the earlier ones exist.
                if (null == mainControl || null == mainControl.ActiveGrid || null == mainControl.ActiveGrid.CurrentCell || null == mainControl.ActiveGrid.Model || null == mainControl.ActiveGrid.Model.TableStyle)
                {
                    return false;
                }
                if (mainControl.ActiveGrid.Model.TableStyle.ReadOnly)
                {
                    return false;
                }
                var currentCell = mainControl.ActiveGrid.CurrentCell;
                if (currentCell.IsEditing)
                {
                    return false;
                }
                // Example: a current cell at row 4, column 1 whose own ReadOnly is set disables
                // the action even when the table style is editable.
                if (mainControl.ActiveGrid.Model[currentCell.RowIndex, currentCell.ColumnIndex].ReadOnly)
                {
                    return false;
                }
            }
            return true;
        }

        #region AlignButtonDefaultExecute
        /// <summary>
        /// Passes the name in StrName to HorizontalAlignmentCommand.
        /// </summary>
        private static void AlignButtonDefaultExecute(WrapRibbonParameter war)
        {
            var ribbonControl = war.RibbonControl;

            if ((ribbonControl is IPassingActiveControl) && ((ribbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new HorizontalAlignmentCommand((ribbonControl as IPassingActiveControl).Control);
                cmd.Execute(war.StrName);
            }
        }

        private static bool AlignButtonDefaultCanExecute(WrapRibbonParameter data)
        {
            return DefaultCanExcute(data.RibbonControl);
        }
        #endregion

        #region MergeCellMenuItemData
        /// <summary>
        /// Runs MergeCommand with StrName as its parameter, so one binding can serve several merge
        /// menu items.
        /// </summary>
        private static void MergeCellMenuItemData(WrapRibbonParameter war)
        {
            var ribbonControl = war.RibbonControl;

            if ((ribbonControl is IPassingActiveControl) && ((ribbonControl as IPassingActiveControl).Control != null))
            {
                var cmd = new MergeCommand((ribbonControl as IPassingActiveControl).Control);
                cmd.Execute(war.StrName);
            }
        }

        private static bool CanMergeCellMenuItemData(WrapRibbonParameter data)
        {
            return DefaultCanExcute(data.RibbonControl);
        }
        #endregion

        /// <summary>
        /// Looks up a display string. The application's resource dictionary wins when it contains
        /// the key; otherwise the string comes from the IOC.BB resource manager, whose GetString
        /// returns null for an unknown key. Application.Current has to exist when this runs.
        /// </summary>
        private static string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
                return Application.Current.Resources[keyName].ToString();
            else
                return IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
        }

        #region 声明命令对象
        /// <summary>
        /// Each field binds one execute method and its predicate into a ReportDelegateCommand typed
        /// on the parameter the ribbon passes. Plain buttons use FrameworkElement, and items that
        /// need a StrName use WrapRibbonParameter. The initializers capture only static methods, so
        /// their order does not matter.
        /// </summary>
        public static ICommand PasteCommand = new ReportDelegateCommand<FrameworkElement>(PasteCommandExcute, PasteCommandCanExcute);
        public static ICommand CutCommand = new ReportDelegateCommand<FrameworkElement>(CutCommandExcute, CutCommandCanExcute);
        public static ICommand CopyCommand = new ReportDelegateCommand<FrameworkElement>(CopyCommandExcute, CopyCommandCanExcute);
        public static ICommand UndoCommand = new ReportDelegateCommand<FrameworkElement>(UndoCommandExcute, UndoCommandCanExcute);
        public static ICommand RedoCommand = new ReportDelegateCommand<FrameworkElement>(RedoCommandExcute, RedoCommandCanExcute);
        public static ICommand BoldCommand = new ReportDelegateCommand<FrameworkElement>(BoldCommandExcute, BoldCommandCanExcute);
        public static ICommand ItalicCommand = new ReportDelegateCommand<FrameworkElement>(ItalicCommandExcute, ItalicCommandCanExcute);
        public static ICommand UnderlineCommand = new ReportDelegateCommand<FrameworkElement>(UnderlineCommandExcute, UnderlineCommandCanExcute);
        /// <summary>
        /// TextLightCommand is bound to the fill-colour pair.
        /// </summary>
        public static ICommand TextLightCommand = new ReportDelegateCommand<FrameworkElement>(ChangeFillColor, CanChangeFillColor);
        public static ICommand FontColorCommand = new ReportDelegateCommand<FrameworkElement>(ChangeFontColor, CanChangeFontColor);
        /// <summary>
        /// These WrapRibbonParameter commands take the chosen item's name from StrName.
        /// </summary>
        public static ICommand BorderCommand = new ReportDelegateCommand<WrapRibbonParameter>(BorderMenuItemDefaultExecute, BordersMenuItemDefaultCanExecute);
        public static ICommand VerticalAlignmentCommand = new ReportDelegateCommand<WrapRibbonParameter>(VerticalAlignmentButtonDefaultExecute, VerticalAlignmentButtonDefaultCanExecute);
        public static ICommand HorizontalAlignmentCommand = new ReportDelegateCommand<WrapRibbonParameter>(AlignButtonDefaultExecute, AlignButtonDefaultCanExecute);
        public static ICommand MergeCommand = new ReportDelegateCommand<WrapRibbonParameter>(MergeCellMenuItemData, CanMergeCellMenuItemData);
        /// <summary>
        /// The window-opening actions; OeeReportGuideWnd uses the predicate that ignores the cell's
        /// read-only state.
        /// </summary>
        public static ICommand RealTimeVariblesWnd = new ReportDelegateCommand<FrameworkElement>(RealTimeVariablesCommandExcute, RealTimeVariablesCanExcute);
        public static ICommand DataAccessWnd = new ReportDelegateCommand<FrameworkElement>(DataAccessCommandExcute, DataAccessCommandCanExcute);
        public static ICommand ReportGuideWnd = new ReportDelegateCommand<FrameworkElement>(GuideCommandExcute, GuideCommandCanExcute);
        public static ICommand OeeReportGuideWnd = new ReportDelegateCommand<FrameworkElement>(OeeGuideCommandExcute, OeeGuideCommandCanExcute);
        public static ICommand HistoryWnd = new ReportDelegateCommand<FrameworkElement>(HistoryDataCommandExcute, HistoryDataCommandCanExcute);

        /// <summary>
        /// DeleteSubReportCommand is the one in this group whose predicate requires a read-only
        /// current cell.
        /// </summary>
        public static ICommand InsertImageCommand = new ReportDelegateCommand<FrameworkElement>(InsertImageCommandExcute, InsertImageCommandCanExcute);
        public static ICommand InsertSheetCommand = new ReportDelegateCommand<FrameworkElement>(InsertSheetCommandExcute, InsertSheetCommandCanExcute);
        public static ICommand InsertSubReportCommand = new ReportDelegateCommand<FrameworkElement>(InsertSubReportCommandExcute, InsertSubReportCommandCanExcute);
        public static ICommand DeleteSubReportCommand = new ReportDelegateCommand<FrameworkElement>(DeleteSubReportCommandExcute, DeleteSubReportCommandCanExcute);
        public static ICommand RowHeightCommand = new ReportDelegateCommand<FrameworkElement>(RowHeightCommandExcute, RowHeightCommandCanExcute);
        public static ICommand ColumnWidthCommand = new ReportDelegateCommand<FrameworkElement>(ColumnWidthCommandExcute, ColumnWidthCommandCanExcute);
        public static ICommand RowCountCommand = new ReportDelegateCommand<FrameworkElement>(RowCountCommandExcute, RowCountCommandCanExcute);
        public static ICommand ColumnCountCommand = new ReportDelegateCommand<FrameworkElement>(ColumnCountCommandExcute, ColumnCountCommandCanExcute);
        public static ICommand CharWidthCommand = new ReportDelegateCommand<FrameworkElement>(CharWidthCommandExcute, CharWidthCommandCanExcute);

        /// <summary>
        /// FreezePane and ProtectSheet pass the whole parameter on to their command objects.
        /// </summary>
        public static ICommand FreezePaneCommand = new ReportDelegateCommand<WrapRibbonParameter>(FreezePaneCommandExcute, FreezePaneCommandCanExcute);
        public static ICommand ProtectSheetCommand = new ReportDelegateCommand<WrapRibbonParameter>(ProtectSheetCommandExcute, ProtectSheetCommandCanExcute);
        public static ICommand DeleteSheetCommand = new ReportDelegateCommand<FrameworkElement>(DeleteSheetCommandExcute, DeleteSheetCommandCanExcute);
        /// <summary>
        /// Bindings have to use the field name PrintComand exactly as declared.
        /// </summary>
        public static ICommand PrintComand = new ReportDelegateCommand<FrameworkElement>(PrintCommandExcute, PrintCommandCanExcute);



        /// <summary>
        /// SaveAs and Save bind to different command types, while Open binds to the import command.
        /// </summary>
        public static ICommand SaveAsCommand = new ReportDelegateCommand<FrameworkElement>(SaveAsExcelCommandExcute, SaveAsExcelCommandCanExcute);
        public static ICommand SaveCommand = new ReportDelegateCommand<FrameworkElement>(SaveCommandExcute, SaveCommandExcuteCanExecute);
        public static ICommand OpenCommand = new ReportDelegateCommand<FrameworkElement>(OpenCommandExcute, OpenCommandExcuteCanExecute);
        public static ICommand WrapTextCommand = new ReportDelegateCommand<FrameworkElement>(WrapTexExcute, WrapTexExcuteCanExecute);
        /// <summary>
        /// HCCommand and HRCommand are bound to the hide-columns and hide-rows pairs, whose
        /// predicates always return true.
        /// </summary>
        public static ICommand HCCommand = new ReportDelegateCommand<WrapRibbonParameter>(HideColumnsCommandExcute, HideColumnsCommandCanExcute);
        public static ICommand HRCommand = new ReportDelegateCommand<WrapRibbonParameter>(HideRowsCommandExcute, HideRowsCommandCanExcute);
        public static ICommand MoveColumnCommand = new ReportDelegateCommand<WrapRibbonParameter>(MoveColumnCommandExcute, MoveColumnCommandCanExcute);

        /// <summary>
        /// The print and PDF range commands, all gated by DefaultCanExcute.
        /// </summary>
        public static ICommand SetPrintRangeCommand = new ReportDelegateCommand<FrameworkElement>(SetPrintRange, CanSetPrintRange);
        public static ICommand PrintSettingCommand = new ReportDelegateCommand<FrameworkElement>(SetPrintSetting, CanSetPrintSetting);
        public static ICommand UnPrintRangeCommand = new ReportDelegateCommand<FrameworkElement>(UnPrintRange, CanUnPrintRange);
        public static ICommand SetPdfSettingCommand = new ReportDelegateCommand<FrameworkElement>(SetPdfSetting, CanSetPdfSetting);
        public static ICommand UnPdfRangeCommand = new ReportDelegateCommand<FrameworkElement>(UnPdfRange, CanUnPdfRange);

        #endregion

    }
}
