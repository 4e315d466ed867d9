using System;
using DIAView.Common.Log;

namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// Checks the electronic signature that an operation asks for. The signing window belongs to the HMI
    /// runtime; with none here, an operation that needs a signature is not signed (<see cref="SignConfirmResult.Cancel"/>).
    /// </summary>
    public class ElectrionicSignManager
    {
        private static readonly ElectrionicSignManager _instance = new ElectrionicSignManager();

        private ElectrionicSignManager()
        {
        }

        public static ElectrionicSignManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The script's sign type argument is a whole number of <see cref="SignConfirmType"/> (0, 1 or 2).
        /// </summary>
        public bool CheckSignTypeValid(object type, out int value)
        {
            value = -1;
            if (type == null)
            {
                return false;
            }

            double number;
            if (!double.TryParse(type.ToString(), out number) || number != Math.Floor(number))
            {
                return false;
            }

            value = (int)number;
            return Enum.IsDefined(typeof(SignConfirmType), value);
        }

        /// <summary>
        /// Reports that a script called <paramref name="functionName"/> with a sign type out of range.
        /// </summary>
        public void ShowSignTypeErrorMessaeg(string functionName, string parameterName, string validValues)
        {
            Logger.Error(string.Format("{0}: the parameter {1} must be one of {2}.", functionName, parameterName, validValues));
        }

        public SignConfirmType ConvertIniToSignConfirmType(int value)
        {
            return (SignConfirmType)value;
        }

        /// <summary>
        /// Checks the signature of the operation: none is needed for <see cref="SignConfirmType.None"/>;
        /// any other needs the runtime's signing window, which is not here.
        /// </summary>
        public SignConfirmResult SignCheck(SignTarget signTarget)
        {
            if (signTarget == null)
            {
                return SignConfirmResult.Failed;
            }

            if (signTarget.ConfirmType == SignConfirmType.None)
            {
                return SignConfirmResult.Successful;
            }

            Logger.Info("No signing window: " + signTarget.TargetName + " is not signed.");
            return SignConfirmResult.Cancel;
        }
    }
}
