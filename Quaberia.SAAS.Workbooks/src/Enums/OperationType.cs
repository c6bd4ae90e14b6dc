/*
 * Operations a record can carry; OperationString parses text into these values.
 */
namespace Quaberia.SAAS.Workbooks.Enums
{
    public enum OperationType
    {
        Create,
        Update,
        Upsert
    }
}
