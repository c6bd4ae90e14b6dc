using System;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.Sage50;
using SageDataObject120;
using WeltaFen.Sage50.Helpers;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Sets one field of an invoice, found by its invoice number (KeyValue), to UpdateValue.
    /// </summary>
    [Serializable]
    public class UpdateInvoice : Sage50Base
    {
        public string KeyValue { get; set; }

        public string Field { get; set; }

        public string UpdateValue { get; set; }

        public UpdateInvoice()
        {
            Name = "Update Invoice";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            LastResult = ResultCode.Fail;
            if (Connect())
            {
                var invoice = (InvoiceRecord)Company.Workspace.CreateObject("InvoiceRecord");
                invoice.Fields.SetField("INVOICE_NUMBER", KeyValue);
                if (!invoice.Find(false))
                {
                    log.Error(string.Format("Invoice {0} not found.", KeyValue));
                }
                else if (invoice.Edit() && invoice.Fields.LookupField(Field) != null)
                {
                    invoice.Fields.SetField(Field, UpdateValue);
                    if (invoice.Update())
                    {
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        log.Error(string.Format("Failed to update invoice {0}: {1}", KeyValue, SdoError.Text));
                    }
                }
            }
            return input;
        }
    }
}
