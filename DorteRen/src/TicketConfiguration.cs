namespace DorteRen
{
    /// <summary>
    /// Defines external properties used to configure a device.
    /// </summary>
    public class TicketConfiguration
    {
        /// <summary>
        /// The unique database identifier of the device being configured.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The name or description of the configuration.
        /// </summary>
        public string DeviceIdentifier { get; set; }
    }
}
