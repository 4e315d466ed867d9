/*
 * Toggles read-only on the active grid's table style and relabels the ribbon control that fired
 * the command so that it offers the opposite action. The parameter must be a WrapRibbonParameter
 * whose ribbon control implements IPassingActiveControl. Label text comes from application
 * resources when the key is there, and otherwise from the resource manager.
 */
using System;
using System.Linq;
using System.Text;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using NPOI.SS.UserModel;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
    public class ProtectSheetCommand : CommandBase<DiaViewMainControl>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtectSheetCommand"/> class.
        /// </summary>
        /// <param name="excelEditorControl">The excel editor control.</param>
        public ProtectSheetCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteCommand(object parameter)
        {
            WrapRibbonParameter wp = parameter as WrapRibbonParameter;
            IPassingActiveControl ipac = wp.RibbonControl as IPassingActiveControl;
            // After the flip, a read-only sheet gets the unprotect label and an editable one gets
            // the protect label.
            this.AssociatedControl.ActiveGrid.Model.TableStyle.ReadOnly = !AssociatedControl.ActiveGrid.Model.TableStyle.ReadOnly;
            if (AssociatedControl.ActiveGrid.Model.TableStyle.ReadOnly) 
            {
                ipac.SetControlHeader(wp.StrName, GetResource("IOC_BB_UnProtectSheet"));
            }
            else
            {
                ipac.SetControlHeader(wp.StrName, GetResource("IOC_BB_Protect_Sheet"));
            }
            AssociatedControl.IsChange = true;
            base.ExecuteCommand(parameter);
        }

        /// <summary>
        /// An application-level resource with this key wins. Otherwise the resource manager's
        /// string for the key is returned, which is null when the key is absent.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
        }
        
    }
}
