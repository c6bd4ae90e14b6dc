using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// used to show the status of a time entry
    /// </summary>
    public enum TimeEntryStatusEnum
    {
        /// <summary>
        /// Time entry lifecycle, from open through approval tiers to billed or written off.
        /// </summary>
        Open,
        Rejected,
        PendingApproval,
        ErrorsCorrected,
        PendingProjectApproval,
        ApprovedByTierOne,
        RejectBySecondTier,
        ApprovedByTierTwo,
        ReadyToBill,
        Billed,
        WrittenOff,
        BilledAgreement
    }
}
