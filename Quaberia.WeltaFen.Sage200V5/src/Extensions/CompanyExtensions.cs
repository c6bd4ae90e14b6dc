/*
 * Gives a Sage company's connect string through an extension method named ConnectionString.
 */
using Sage.Accounting;

namespace WeltaFen.Sage200V5.Extensions
{
  public static class CompanyExtensions
  {
    public static string ConnectionString(this Company company)
    {
      return company.ConnectString;
    }
  }
}
