using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace DorteRen
{
    // API query variables
    public class ManagedGroup
    {
        /// <summary>
        /// DeviceTypes is the enum from the Solution_ServiceReference reference.
        /// </summary>
        public DeviceTypes DeviceType { get; set; }
        public string GroupIdentifier { get; set; }
    }

    // used in ManagedMachineData
    public class HardDrive
    {
        public string DriveLetter { get; set; }
        /// <summary>
        /// Sizes are in megabytes as long; with 500000 total and 120000 free, 380000 MB is in use.
        /// </summary>
        public long FreeSpaceMb { get; set; }
        public long TotalSpaceMb { get; set; }
    }

    // SolarWinds Device Type
    // dataset for managed machines imported by array from 3rd party
    public class ManagedMachineData
    {
        public string GroupIdentifier { get; set; }     // the id of the 3rd party group
        public string DeviceIdentifier { get; set; }    // id of device
        public string ComputerName { get; set; }        // name of the computer
        public string SerialNumber { get; set; }    
        /// <summary>
        /// DateInstalled is kept as a string, so parsing into DeviceInfo.InstallDate (DateTime?)
        /// has to handle bad or empty text.
        /// </summary>
        public string DateInstalled { get; set; }
        public string ModelNumber { get; set; }
        public string IPAddress { get; set; }
        public string DefaultGatewayIPAddress { get; set; }
        public string OSType { get; set; }                  // microsoft windows
        public string OSInfo { get; set; }           // server 2012 r2
        public string ProcessorDescription { get; set; }    // description of the processor
        /// <summary>
        /// RamSize stays as text and maps to the string RAM on DeviceInfo without conversion.
        /// </summary>
        public string RamSize { get; set; }            // size of the installed ram
        public List<HardDrive> HardDrives { get; set; }           // local hard drives
        public string LastUsernameLogin { get; set; }     // name of userslogging in locally to the machine.
        public string ManagementLink { get; set; }    // 3rdpartylink to device management.
        public string RemoteLink { get; set; }            // 3rdpartylink to management via remote
        /// <summary>
        /// IsActive is non-nullable and reads false when the import leaves it out, while
        /// BillThisMachine is nullable and can stay unset.
        /// </summary>
        public Boolean IsActive { get; set; }           // if serviceing or not.
        public DateTime? WarrantyExpirationDate { get; set; }    // when the machine warranty expires.
        public string MacAddress { get; set; }        // device MAC Address
        public string CustomField { get; set; }    // used for Device identifier by customer
        public Boolean? BillThisMachine { get; set; } // Used to deactivate a device from billing
    }

    // SolarWinds Server Type
    // data set for managed servers imported by array from 3rd party
    public class ManagedServersData : ManagedMachineData
    {
        public string GroupIdentifier { get; set; }     // the id of the 3rd party group
        public string DeviceIdentifier { get; set; }    // id of device
        public string ComputerName { get; set; }        // name of the computer
        public string SerialNumber { get; set; }
        public string DateInstalled { get; set; }
        public string ModelNumber { get; set; }
        public string IPAddress { get; set; }
        public string DefaultGatewayIPAddress { get; set; }
        public string OSType { get; set; }                  // microsoft windows
        public string OSInfo { get; set; }           // server 2012 r2
        public string ProcessorDescription { get; set; }    // description of the processor
        public string RamSize { get; set; }            // size of the installed ram
        public List<HardDrive> HardDrives { get; set; }           // local hard drives
        public string LastUsernameLogin { get; set; }     // name of userslogging in locally to the machine.
        public string ManagementLink { get; set; }    // 3rdpartylink to device management.
        public string RemoteLink { get; set; }            // 3rdpartylink to management via remote
        public Boolean IsActive { get; set; }           // if serviceing or not.
        public DateTime? WarrantyExpirationDate { get; set; }    // when the machine warranty expires.
        public string MacAddress { get; set; }        // device MAC Address
        public string CustomField { get; set; }    // used for Device identifier by customer
        public Boolean? BillThisMachine { get; set; } // Used to deactivate a device from billing
    }
}
