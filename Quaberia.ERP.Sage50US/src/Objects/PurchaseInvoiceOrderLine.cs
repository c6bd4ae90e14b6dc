/*
 * Represents a line in a PurchaseInvoiceOrderLineList, adding nothing to Line.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class PurchaseInvoiceOrderLine : Line
    {

    }
}
