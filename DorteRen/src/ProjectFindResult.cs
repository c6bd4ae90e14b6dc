/*
 * Holds one project row from a search, with billing method, type, manager and contact as display
 * strings where Project keeps ids or an enum.
 */
namespace DorteRen
{
    public class ProjectFindResult
    {
        public int Id { get; set; }

        public string ProjectName { get; set; }

        public string BillingMethod { get; set; }

        public string ProjectType { get; set; }

        public string Description { get; set; }

        public string Status { get; set; }

        public string ProjectManager { get; set; }

        public string Contact { get; set; }

        public string CompanyIdentifier { get; set; }

        /// <summary>
        /// The flag and dates are nullable, so an open project can report no ClosedDate; nothing
        /// ties ClosedDate to ClosedFlag.
        /// </summary>
        public System.Nullable<bool> ClosedFlag { get; set; }

        public System.Nullable<System.DateTime> EstimatedStartDate { get; set; }

        public System.Nullable<System.DateTime> EstimatedEndDate { get; set; }

        public System.Nullable<System.DateTime> ClosedDate { get; set; }

        public System.Nullable<int> CompanyId { get; set; }

        public string UpdatedBy { get; set; }

        public System.Nullable<System.DateTime> LastUpdated { get; set; }
    }
}
