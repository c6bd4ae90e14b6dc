namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// Codes MxUtilities returns, taken from DNSResponse; ValidateEmail compares them with those.
    /// </summary>
    internal enum ReturnValues
    {
        /// <summary>
        /// GetMXRecords failed while reading the records.
        /// </summary>
        GetMXRecords = DNSResponse.DNS_FAILED_TO_RESOLVE_MX,
        /// <summary>
        /// The host resolved, but to no address.
        /// </summary>
        MatrixNotLoaded = DNSResponse.NO_MX_IP_FOUND,
        DnsResolveSuccess = DNSResponse.MX_IP_FOUND,
        DnsResolveFail = DNSResponse.NO_MX_IP_FOUND,
        /// <summary>
        /// Resolving the host threw.
        /// </summary>
        AddressListFail = DNSResponse.DNS_EXCEPTION
    }
}
