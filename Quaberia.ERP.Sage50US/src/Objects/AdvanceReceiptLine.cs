/*
 * A document line for advance receipts that adds nothing to DocumentLine.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class AdvanceReceiptLine : DocumentLine
    {
        public AdvanceReceiptLine() { }
    }
}
