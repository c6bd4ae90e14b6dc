using System;

namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// Enum representing possible server responses derived from RFC 1035
    /// http://www.faqs.org/rfcs/rfc1035.html
    /// </summary>
    public enum DNSResponse
    {
        /// <summary>
        /// Returned from GetMXIPFromMxRecord -
        /// No error, but unable to retrieve MX IP address
        /// </summary>
        NO_MX_IP_FOUND = -20,
        /// <summary>
        /// Returned from GetMXIPFromMxRecord -
        /// No error, the MX IP address is available
        /// </summary>
        MX_IP_FOUND = -19,
        /// <summary>
        /// Returned from GetMXIPFromMxRecord -
        /// Unable to retrieve MX IP address, some other exception occurred
        /// </summary>
        DNS_EXCEPTION = -18,
        /// <summary>
        /// Returned from GetMXRecords -
        /// Unable to retrieve MX record, no error
        /// </summary>
        DNS_FAILED_TO_RESOLVE_MX = -17,

        /// <summary>
        /// Returned from GetMXRecords
        /// No error, records located
        /// </summary>
        DNS_SUCCESS = 0,
        /// <summary>
        /// Returned from GetMXRecords
        /// Indicates no records of requested type available
        /// </summary>
        DNS_NO_RECORD = 9003,
        /// <summary>
        /// Returned from GetMXRecords
        /// Ran into info on the DNS server, but its not of the type we needed
        /// </summary>
        DNS_INFO_NO_RECORDS = 9501,
    }
}
