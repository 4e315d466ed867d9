/*
 * Builds runtime HMI event and action objects from a WebEventElement by copying its fields onto a
 * freshly created target. Each public method handles one kind of event or action and returns the
 * new object without changing the source element. Two private parsers turn the element's string
 * and integer codes into enum values. Window actions get the window name, value-input actions get
 * the VBScript as their expression, and input actions also get limits, labels or keyboard size.
 */
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using SCADA.HMI.Windows.HMIActions;
using SCADA.HMI.Windows.HMIActions.Helpers;
using System;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    public class ActionHandle
    {
        /// <summary>
        /// The given Type string becomes the event name, and the element's VBScript fills both
        /// Script and Expression, so the two always match.
        /// </summary>
        public static HMIEvent Mouse(WebEventElement obj, String Type)
        {
            HMIEvent hMIMouseEvent=new HMIEvent();
            hMIMouseEvent.EventName = Type;
            hMIMouseEvent.Script = obj.VBScript;
            hMIMouseEvent.Expression = obj.VBScript;
            return hMIMouseEvent;
        }

        /// <summary>
        /// The window name serves both as the expression and as the target window, here and in the
        /// two close variants below.
        /// </summary>
        public static HMIWindowOpenAction WindowOpen(WebEventElement obj)
        {
            HMIWindowOpenAction hMIMouseEvent = new HMIWindowOpenAction();
            hMIMouseEvent.Expression = obj.WindowName;
            hMIMouseEvent.WindowName = obj.WindowName ;
            return hMIMouseEvent;
        }
        public static HMIWindowCloseAction WindowClose(WebEventElement obj)
        {
            HMIWindowCloseAction hMIMouseEvent = new HMIWindowCloseAction();
            hMIMouseEvent.WindowName = obj.WindowName;
            hMIMouseEvent.Expression = obj.WindowName;
            return hMIMouseEvent;
        }
        public static HMIWindowOpenAndCloseOthersAction WindowOpenAndCloseOther(WebEventElement obj)
        {
            HMIWindowOpenAndCloseOthersAction hMIMouseEvent = new HMIWindowOpenAndCloseOthersAction();
            hMIMouseEvent.WindowName = obj.WindowName;
            hMIMouseEvent.Expression = obj.WindowName;
            return hMIMouseEvent;
        }
        /// <summary>
        /// Min and max are copied as given and not checked against each other; the keyboard size
        /// goes through parseSizeofwindow.
        /// </summary>
        public static HMIAnalogValueInputAction AnalogValueInput(WebEventElement obj)
        {
            HMIAnalogValueInputAction analogValueInput = new HMIAnalogValueInputAction();
            analogValueInput.Expression = obj.VBScript;
            analogValueInput.MinValue = obj.MinValue;
            analogValueInput.MaxValue = obj.MaxValue;
            analogValueInput.SizeofWindow = parseSizeofwindow(obj.KeyboardSize);
            return analogValueInput;
        }
        /// <summary>
        /// Action is an integer code on the element, so a value such as 3 becomes
        /// InputAction.Cancel through parseInputAction.
        /// </summary>
        public static HMIButtonInputAction ButtonInput(WebEventElement obj)
        {
            HMIButtonInputAction analogValueInput = new HMIButtonInputAction();
            analogValueInput.Expression = obj.VBScript;
            analogValueInput.Value = obj.Value;
            analogValueInput.Action = parseInputAction(obj.Action);
            return analogValueInput;
        }
        public static HMIDiscreteValueInputAction DiscreteValueInput(WebEventElement obj)
        {
            HMIDiscreteValueInputAction discreteValueInput = new HMIDiscreteValueInputAction();
            discreteValueInput.Expression = obj.VBScript;
            discreteValueInput.TrueValueText = obj.TrueValueText;
            discreteValueInput.FalseValueText = obj.FalseValueText;
            return discreteValueInput;
        }
        /// <summary>
        /// The password flag and keyboard size follow the same path as in AnalogValueInput.
        /// </summary>
        public static HMIStringValueInputAction StringValueInput(WebEventElement obj)
        {
            HMIStringValueInputAction hMIStringValueInput = new HMIStringValueInputAction();
            hMIStringValueInput.Expression = (obj).VBScript;
            hMIStringValueInput.IsPassWord = (obj).IsPassWord;
            hMIStringValueInput.SizeofWindow = parseSizeofwindow((obj).KeyboardSize);
            return hMIStringValueInput;
        }
        /// <summary>
        /// Matching is exact and case-sensitive, so "Full" gives Full but "full", null or any
        /// unknown text falls to default and gives Custom.
        /// </summary>
        static Sizeofwindow parseSizeofwindow(string value)
        {
            switch (value)
            {
                case "Adapt":
                    return Sizeofwindow.Adapt;
                case "Full":
                    return Sizeofwindow.Full;
                case "Custom":
                    return Sizeofwindow.Custom;
                default:
                    return Sizeofwindow.Custom;
            }
        }
        /// <summary>
        /// Codes 0 to 5 map in order to OFF, ON, Clear, Cancel, Space and BackSpace; any other
        /// code, for example 7 or -1, gives OFF.
        /// </summary>
        static ActionEnum.InputAction parseInputAction(int value)
        {
            switch (value)
            {
                case 0:
                    return ActionEnum.InputAction.OFF;
                case 1:
                    return ActionEnum.InputAction.ON;
                case 2:
                    return ActionEnum.InputAction.Clear;
                case 3:
                    return ActionEnum.InputAction.Cancel;
                case 4:
                    return ActionEnum.InputAction.Space;
                case 5:
                    return ActionEnum.InputAction.BackSpace;
                default:
                    return ActionEnum.InputAction.OFF;
            }
        }
    }
}
