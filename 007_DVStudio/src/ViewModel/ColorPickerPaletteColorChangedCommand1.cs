/*
 * Lets a command be bound to a ColorPickerPalette. When the behavior is attached, it subscribes to
 * the palette's ColorChanged event and executes the bound command on every color change.
 */
using SCADA.HMI.AdvancedUIControls.HMIRecipeBrowser.Commands;
using Delta.Windows.Tools.Controls;

namespace DVStudio.ViewModel
{
    public class ColorPickerPaletteColorChangedCommand1 :
        ControlCommandBase<ColorPickerPaletteColorChangedCommandBehavior1, ColorPickerPalette>
    {
    }

    public class ColorPickerPaletteColorChangedCommandBehavior1 : CommandBehaviorBase<ColorPickerPalette>
    {
        protected virtual void OnEventRaised(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            ExecuteCommand();
        }

        protected override void OnTargetAttached()
        {
            base.TargetObject.ColorChanged += OnEventRaised;
        }
    }
}
