/*
 * Represents a purchase invoice line that has exactly the fields and hash of Line.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class PurchaseInvoiceLine : Line
    {

    }
}
