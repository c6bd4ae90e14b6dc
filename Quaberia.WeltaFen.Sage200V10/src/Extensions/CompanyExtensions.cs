using Sage.Accounting;

namespace WeltaFen.Sage200V10.Extensions
{
    public static class CompanyExtensions
    {


        /// <summary>
        /// Get the connection string for a company
        /// </summary>
        public static string ConnectionString(this Company company)
        {
            string connectionString = string.Empty;

            connectionString = string.Format("Trusted_Connection=True;{0}", company.ConnectString);
            return connectionString;
        }
    }
}
