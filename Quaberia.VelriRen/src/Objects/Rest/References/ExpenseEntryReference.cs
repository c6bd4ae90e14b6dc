/*
 * Points to an expense entry, with an ExpenseEntry record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ExpenseEntryReference : BaseFetchableReference<ExpenseEntry> { }
}
