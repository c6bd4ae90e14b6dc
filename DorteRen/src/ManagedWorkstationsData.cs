/*
 * Adds workstation inventory fields to those inherited from ManagedMachineData, as settable
 * properties with no logic.
 */
namespace DorteRen
{
    public class ManagedWorkstationsData : ManagedMachineData
    {
        public string GroupIdentifier { get; set; }

        public string DeviceIdentifier { get; set; }

        public string ComputerName { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Install date and RAM size are kept as strings, so sorting or arithmetic on them needs
        /// parsing first.
        /// </summary>
        public string DateInstalled { get; set; }

        public string ModelNumber { get; set; }

        public string IPAddress { get; set; }

        public string DefaultGatewayIPAddress { get; set; }

        public string OSType { get; set; }

        public string OSInfo { get; set; }

        public string ProcessorDescription { get; set; }

        public string RamSize { get; set; }

        /// <summary>
        /// Null until assigned, not an empty list.
        /// </summary>
        public System.Collections.Generic.List<HardDrive> HardDrives { get; set; }

        public string LastUsernameLogin { get; set; }

        public string ManagementLink { get; set; }

        public string RemoteLink { get; set; }

        public bool IsActive { get; set; }

        public System.Nullable<System.DateTime> WarrantyExpirationDate { get; set; }

        public string MacAddress { get; set; }

        public string CustomField { get; set; }

        /// <summary>
        /// Nullable, so unset is distinct from false; WarrantyExpirationDate above is likewise null
        /// when unknown.
        /// </summary>
        public System.Nullable<bool> BillThisMachine { get; set; }
    }
}
