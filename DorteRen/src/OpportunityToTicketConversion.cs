/*
 * Same shape as the sales-order conversion but with a nullable TicketId. The Include-all flags and
 * id lists are independent, and document ids are nullable ints.
 */
namespace DorteRen
{
    public class OpportunityToTicketConversion
    {
        public int OpportunityId { get; set; }

        public string Description { get; set; }

        public System.Nullable<int> TicketId { get; set; }

        public bool IncludeAllNotes { get; set; }

        public System.Collections.Generic.List<int> IncludedNotes { get; set; }

        public bool IncludeAllDocs { get; set; }

        public System.Collections.Generic.List<System.Nullable<int>> IncludedDocs { get; set; }

        public bool IncludeAllProducts { get; set; }

        public System.Collections.Generic.List<int> IncludedProducts { get; set; }
    }
}
