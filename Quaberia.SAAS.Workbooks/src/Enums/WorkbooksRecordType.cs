/*
 * Two-member tag separating a plain Record from a Relationship.
 */
namespace Quaberia.SAAS.Workbooks.Enums
{
    public enum WorkbooksRecordType
    {
        Record,
        Relationship
    }
}
