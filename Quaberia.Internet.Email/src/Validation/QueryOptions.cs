namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// Bit flags that can be combined with OR. STANDARD is 0, meaning no options set.
    /// </summary>
    public enum QueryOptions
    {
        /// <summary>
        /// Query Standard DNS, but return all data no matter size of packet.
        /// </summary>
        DNS_QUERY_ACCEPT_TRUNCATED_RESPONSE = 0x00000001,
        /// <summary>
        /// Skips the resolver cache and forces a fresh lookup.
        /// </summary>
        DNS_QUERY_BYPASS_CACHE = 0x00000008,
        /// <summary>
        /// Do not reset TTL on record retrieved from wire
        /// </summary>
        DNS_QUERY_DONT_RESET_TTL_VALUES = 0x00100000,
        DNS_QUERY_NO_HOSTS_FILE = 0x00000040,
        DNS_QUERY_NO_LOCAL_NAME = 0x00000020,
        /// <summary>
        /// Do not do netbios name query
        /// </summary>
        DNS_QUERY_NO_NETBT = 0x00000080,
        /// <summary>
        /// Do not perform recursive lookups.
        /// </summary>
        DNS_QUERY_NO_RECURSION = 0x00000004,
        DNS_QUERY_NO_WIRE_QUERY = 0x00000010,
        /// <summary>
        /// Stored as a negative int because 0xff000000 does not fit in a positive int.
        /// </summary>
        DNS_QUERY_RESERVED = unchecked((int)0xff000000),
        /// <summary>
        /// Return entire packet back to caller (additional buffers required)
        /// </summary>
        DNS_QUERY_RETURN_MESSAGE = 0x00000200,
        DNS_QUERY_STANDARD = 0x00000000,
        DNS_QUERY_TREAT_AS_FQDN = 0x00001000,
        /// <summary>
        /// Only use TCP, do not try UDP
        /// </summary>
        DNS_QUERY_USE_TCP_ONLY = 0x00000002,
        DNS_QUERY_WIRE_ONLY = 0x00000100
    }
}
