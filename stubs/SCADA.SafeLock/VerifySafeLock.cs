// Stand-in for SCADA.SafeLock, the library that reads and upgrades the licence dongle. No dongle is
// reachable here: every check and every upgrade is refused.
namespace SCADA.SafeLock
{
    /// <summary>
    /// The outcome of a dongle check.
    /// </summary>
    public enum VerifyResult
    {
        /// <summary>
        /// A valid dongle was found.
        /// </summary>
        Pass,

        /// <summary>
        /// No dongle was found.
        /// </summary>
        NoDongle,

        /// <summary>
        /// The dongle was found but its licence does not allow this.
        /// </summary>
        Invalid
    }

    /// <summary>
    /// Checks and upgrades the licence dongle (stand-in: there is none, so it always refuses).
    /// </summary>
    public static class VerifySafeLock
    {
        /// <summary>
        /// Checks the dongle: always NoDongle here.
        /// </summary>
        public static VerifyResult CheckSafeLock()
        {
            return VerifyResult.NoDongle;
        }

        /// <summary>
        /// Writes an upgrade file to the dongle: always NoDongle here, nothing is written.
        /// </summary>
        public static VerifyResult UpgradeDongle(string upgradeFile)
        {
            return VerifyResult.NoDongle;
        }
    }
}
