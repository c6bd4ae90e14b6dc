/*
 * Holds one group's device-management summary figures as independent settable properties with no
 * logic; nothing here checks that the parts add up to the totals.
 */
namespace DorteRen
{
    public class ManagementSummaryReport
    {
        public string GroupIdentifier { get; set; }

        public string DeviceType { get; set; }

        public int SNMPMachines { get; set; }

        public int TotalWorkstations { get; set; }

        public int TotalServers { get; set; }

        public int TotalWindowsServers { get; set; }

        public int TotalWindowsWorkstations { get; set; }

        public int TotalManagedMachines { get; set; }

        public int ServersOffline { get; set; }

        public int ServersDiskSpaceLow { get; set; }

        public int FailedBackupJobs { get; set; }

        public int TotalNotifications { get; set; }

        public int SuccessfulBackupJobs { get; set; }

        public int ServerAvailability { get; set; }

        public int VirusesRemoved { get; set; }

        public int SpywareItemsRemoved { get; set; }

        public int WindowsPatchesInstalled { get; set; }

        public int DiskCleanups { get; set; }

        public int DiskDefragmentations { get; set; }

        /// <summary>
        /// The fully patched count and the four missing-patch buckets are separate setters, so
        /// their sum is not tied to TotalManagedMachines.
        /// </summary>
        public int FullyPatchedMachines { get; set; }

        public int MissingOneTwoPatchesMachines { get; set; }

        public int MissingThreeFivePatchesMachines { get; set; }

        public int MissingMoreFivePatchesMachines { get; set; }

        public int MissingUnscannedPatchesMachines { get; set; }

        /// <summary>
        /// Unlike the neighbouring counts this is a string, as is MissingSecurityPatches, so it
        /// cannot be summed without parsing.
        /// </summary>
        public string AlertsGenerated { get; set; }

        /// <summary>
        /// This and the two utilization figures are single-precision floats, holding about seven
        /// significant digits.
        /// </summary>
        public float InternetConnectivity { get; set; }

        public int DiskSpaceCleanedMb { get; set; }

        public string MissingSecurityPatches { get; set; }

        public float CPUUtilization { get; set; }

        public float MemoryUtilization { get; set; }
    }
}
