using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Used to hold the value that determins how invoices are given summaries
    /// </summary>
    public enum SummarizeInvoicesEnum
    {
        /// <summary>
        /// Level of detail in invoice summaries.
        /// </summary>
        Default,
        Condensed,
        Detailed
    }
}
