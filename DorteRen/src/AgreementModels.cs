// The client's own agreement enumerations that the agreement classes name; no code names
// their members, so each holds only None, which XmlSerializer needs to write the records that carry them.
namespace DorteRen
{
    public enum RateType
    {
        None,
    }

    public enum ProductClass
    {
        None,
    }

    public enum PriceAttribute
    {
        None,
    }

    public enum PeriodType
    {
        None,
    }

    public enum InvoicingCycle
    {
        None,
    }

    public enum EmployeeCompRate
    {
        None,
    }

    public enum EmployeeCompNotExceed
    {
        None,
    }

    public enum BillCustomer
    {
        None,
    }

    public enum ApplicationUnits
    {
        None,
    }

    public enum ApplicationCycle
    {
        None,
    }
}
