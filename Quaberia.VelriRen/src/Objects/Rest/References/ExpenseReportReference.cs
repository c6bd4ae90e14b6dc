/*
 * Points to an expense report, with an ExpenseReport record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ExpenseReportReference : BaseFetchableReference<ExpenseReport> { }
}
