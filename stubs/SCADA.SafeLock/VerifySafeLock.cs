// Stand-in for the licence dongle of the SCADA suite: no dongle is ever found, so every check refuses
// and no licence information is given.
using System;

namespace SCADA.SafeLock
{
    /// <summary>
    /// The outcome of a dongle check.
    /// </summary>
    public enum VerifyResult
    {
        Pass,
        NoDongle,
        Expired,
        Invalid
    }

    /// <summary>
    /// The features a licence can hold.
    /// </summary>
    [Flags]
    public enum DIAViewDongleFeatures
    {
        None = 0,
        OpcUaServer = 1,
        WebApi = 2
    }

    /// <summary>
    /// The versions of licences.
    /// </summary>
    public enum DiaViewVersion
    {
        DiaViewLicenseV1,
        DiaViewLicenseV2
    }

    /// <summary>
    /// What a dongle's licence holds.
    /// </summary>
    public class DIAViewDongleInfo
    {
        public int IoCount { get; set; }

        public int ClientCount { get; set; }

        public DIAViewDongleFeatures Features { get; set; }

        public DiaViewVersion Version { get; set; }
    }

    /// <summary>
    /// Checks the licence dongle. This stand-in finds none.
    /// </summary>
    public static class VerifySafeLock
    {
        /// <summary>
        /// Never passes: there is no dongle.
        /// </summary>
        public static VerifyResult CheckSafeLock()
        {
            return VerifyResult.NoDongle;
        }

        /// <summary>
        /// The licence of the dongle: none (null).
        /// </summary>
        public static DIAViewDongleInfo GetDongleInfo()
        {
            return null;
        }

        /// <summary>
        /// Whether that I/O count stands for "unlimited": never, here.
        /// </summary>
        public static bool IsUnlimitedIoCount(int ioCount)
        {
            return false;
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
