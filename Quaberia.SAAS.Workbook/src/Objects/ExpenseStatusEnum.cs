/*
 * Defines invoice and expense status codes with explicit, non-consecutive numeric values.
 */
namespace Quaberia.SAAS.Workbook.Objects
{
    public enum InvoiceStatusEnum
    {
        UnderPreparation = 10,
        Approved = 40,
        Finalized = 60
    }

    public enum ExpenseStatusEnum
    {
        UnderPreparation = 10,
        ForApproval = 20,
        Approved = 40,
    }
}
