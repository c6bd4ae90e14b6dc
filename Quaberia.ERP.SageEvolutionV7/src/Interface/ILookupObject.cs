/*
 * Requires implementers to expose one read-only string, LookupValue.
 */
namespace Quaberia.ERP.SageEvolutionV7.Interface
{
    public interface ILookupObject
    {
        string LookupValue { get; }
    }
}
