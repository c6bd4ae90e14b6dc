namespace Quaberia.Core.Interfaces
{
    using System;

    /// <summary>
    /// Specifies the contract for an Expirable connection
    /// </summary>
    public interface IExpiryNotificationConnection
    {
        /// <summary>
        /// Specifies the exipry date
        /// </summary>
        DateTime ExpiryDate { get; set; }

        /// <summary>
        /// Specifies the exipry notification days
        /// </summary>
        int ExpiryNotificationDays { get; set; }

        /// <summary>
        /// Specifies the expiry notification addresses
        /// </summary>
        string ExpiryNotificationAddresses { get; set; }
    }
}
