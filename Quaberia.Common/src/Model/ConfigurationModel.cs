using System;

namespace Quaberia.Common.Model
{
    /// <summary>
    /// Configuration data downloaded from the API: the payload is kept encrypted and is valid until
    /// its expiry date.
    /// </summary>
    public class ConfigurationModel
    {
        public DateTime? ExpiryDate { get; set; }

        public string EncryptedData { get; set; }
    }
}
