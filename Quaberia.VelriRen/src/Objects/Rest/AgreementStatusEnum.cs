using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates agreement status.  Cancelled indicates that the agreement was cancelled by the client and is no longer in effect.  Expired indicates that the agreement has run its full term and has not been renewed.  Active means agreement is active.  Inactive means the agreement is no longer in effect
    /// </summary>
    public enum AgreementStatusEnum
    {
        /// <summary>
        /// Agreement status; see the summary for each value's meaning.
        /// </summary>
        Active,
        Cancelled,
        Expired,
        Inactive
    }
}
