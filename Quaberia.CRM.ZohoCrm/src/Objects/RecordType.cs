/*
 * Lists Zoho modules by plural name, which tasks use verbatim as API path segments and XML root
 * elements, singularising them for ID fields.
 */
namespace Quaberia.CRM.ZohoCRM.Objects
{
    /// <summary>
    /// Represents the different Zoho modules
    /// </summary>
    public enum RecordType
    {
        Accounts,
        Calls,
        Campaigns,
        Cases,
        Contacts,
        Events,
        Invoices,
        Leads,
        Potentials,
        PriceBooks,
        Products,
        PurchaseOrders,
        Quotes,
        SalesOrders,
        Solutions,
        Tasks,
        Vendors
    }
}
