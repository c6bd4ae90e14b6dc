using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;
using System.Collections.Generic;
using Quaberia.Core;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    /// <summary>
    /// Loads purchase invoices, and either creates a new one or finds an existing one that an
    /// update will change.
    /// </summary>
    class PurchaseInvoiceLookup : EntityLookup<PurchaseInvoice, PurchaseInvoiceLookupResult, PurchaseInvoice>
    {
        public PurchaseInvoiceLookup(Company company) : base(company) { }

        internal override EntityFactoryBase<PurchaseInvoice> Factory
        {
            get { return Company.Factories.PurchaseInvoiceFactory; }
        }

        internal override EntityList<PurchaseInvoice> List
        {
            get { return Company.Factories.PurchaseInvoiceFactory.List(); }
        }

        /// <summary>
        /// Update requires an existing invoice that can still be saved, and throws otherwise. Every
        /// other operation is turned into Create and gets a new invoice.
        /// </summary>
        internal PurchaseInvoice CreateOrUpdate(Quaberia.ERP.Sage50USV2023_0.Objects.PurchaseInvoice quaberiaPurchaseInvoice)
        {
            PurchaseInvoice result = null;

            if (quaberiaPurchaseInvoice.Operation == Quaberia.ERP.Sage50USV2023_0.Objects.RecordOperationEnum.Update)
            {
                // ok, the document says the record will be in journal, so look for it
                PurchaseInvoiceLookupResult lookupResult = FromKey(quaberiaPurchaseInvoice.Key);
                if (!lookupResult.HasValue && !string.IsNullOrEmpty(quaberiaPurchaseInvoice.ReferenceNumber))
                {
                    lookupResult = FromField("ReferenceNumber", quaberiaPurchaseInvoice.ReferenceNumber);
                }
                if (!lookupResult.HasValue && !string.IsNullOrEmpty(quaberiaPurchaseInvoice.ExternalId))
                {
                    // lookup in the external or alternate Id cross reference as this might be a new record that we held over and 
                    // then used as the basis of the Key we will be using, the initial lookup failed because the
                    // temporary Key (the ExternalId) we generated has not yet been assigned to a real record
                    quaberiaPurchaseInvoice.Key = RunTime.Truth.GetInternalId(quaberiaPurchaseInvoice, quaberiaPurchaseInvoice.ExternalId, RunTime.ActiveWorkflow.Id);
                    // Key is overwritten with the resolved internal ID even if this lookup fails,
                    // so the error message below shows that value.
                    lookupResult = FromKey(quaberiaPurchaseInvoice.Key);
                }

                if (lookupResult.HasValue)
                {
                    result = lookupResult.Value;
                    // Stops before any change is made to an invoice that Sage will not let be
                    // saved.
                    if (!result.IsSaveAllowed)
                    {
                        throw new System.Exception("The purchase invoice can't be updated because it is in a state which does not allow changes to be saved.");
                    }
                }
                else
                {
                    List<string> lookupFields = new List<string>();
                    if (!string.IsNullOrEmpty(quaberiaPurchaseInvoice.Key))
                    {
                        lookupFields.Add("Key = '" + quaberiaPurchaseInvoice.Key + "'");
                    }
                    if (!string.IsNullOrEmpty(quaberiaPurchaseInvoice.ReferenceNumber))
                    {
                        lookupFields.Add("ReferenceNumber = '" + quaberiaPurchaseInvoice.ReferenceNumber + "'");
                    }
                    if (lookupFields.Count > 0)
                    {
                        throw new System.Exception("The operation is 'Update' but no matching purchase invoice was found in Sage where " + string.Join(" OR ", lookupFields));
                    }
                    else
                    {
                        throw new System.Exception("The operation is 'Update' but no Key, ReferenceNumber or previously seen ExternalId was provided.");
                    }

                }
            }
            else
            {
                // create a new invoice, we don't lookup the document number since the invoice generation
                // process is supposed to take a new number for the record
                quaberiaPurchaseInvoice.Operation = Quaberia.ERP.Sage50USV2023_0.Objects.RecordOperationEnum.Create;
                // Reference numbers are not checked, so a Create can add a second invoice that has
                // the same number.
                result = Company.Factories.PurchaseInvoiceFactory.Create();
            }

            return result;
        }
    }
}
