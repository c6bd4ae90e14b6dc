namespace Quaberia.CRM.HubSpot.Objects
{
    /// <summary>
    /// Enum the results of reconciling our request rate with the rate currently allowed by HubSpot.
    /// </summary>
    public enum ThrottlingStatusEnum
    {
        /// <summary>
        /// Continue processing as there are currently requests available.
        /// </summary>
        Ok,

        /// <summary>
        /// Retry the request (presumably similar to the last request) after a wait due to
        /// no requests being currently available.
        /// </summary>
        Retry
    }
}
