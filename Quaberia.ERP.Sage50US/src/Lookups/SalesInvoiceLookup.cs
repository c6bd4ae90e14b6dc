using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;
using System;
using System.Collections.Generic;
using static Quaberia.Core.RunTime;
using RecordOperationEnum = Quaberia.ERP.Sage50US.Objects.RecordOperationEnum;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Finds sales invoices and decides whether an incoming invoice updates an existing one or
    /// creates a new one.
    /// </summary>
    internal class SalesInvoiceLookup : EntityLookup<SalesInvoice, SalesInvoiceLookupResult, Sage.Peachtree.API.SalesInvoice>
    {
        public SalesInvoiceLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<SalesInvoice> Factory
        {
            get
            {
                return Company.Factories.SalesInvoiceFactory;
            }
        }

        internal override EntityList<SalesInvoice> List
        {
            get
            {
                return Company.Factories.SalesInvoiceFactory.List();
            }
        }

        /// <summary>
        /// For Update, looks up by Key, then ReferenceNumber, then the Key mapped from ExternalId.
        /// Other operations return a fresh invoice from the factory.
        /// </summary>
        internal SalesInvoice CreateOrUpdate(Objects.SalesInvoice quaberiaSalesInvoice)
        {
            if (quaberiaSalesInvoice.Operation == RecordOperationEnum.Update)
            {
                SalesInvoiceLookupResult salesInvoiceLookupResult = FromKey(quaberiaSalesInvoice.Key);
                // ReferenceNumber is tried only when Key found nothing and a reference is present.
                if (!salesInvoiceLookupResult.HasValue && !string.IsNullOrEmpty(quaberiaSalesInvoice.ReferenceNumber))
                {
                    salesInvoiceLookupResult = FromField("ReferenceNumber", quaberiaSalesInvoice.ReferenceNumber);
                }
                if (!salesInvoiceLookupResult.HasValue && !string.IsNullOrEmpty(quaberiaSalesInvoice.ExternalId))
                {
                    // Key is replaced by the id mapped from ExternalId, so a miss reports that key
                    // in its message.
                    quaberiaSalesInvoice.Key = Truth.GetInternalId(quaberiaSalesInvoice, quaberiaSalesInvoice.ExternalId, ActiveWorkflow.Id);
                    salesInvoiceLookupResult = FromKey(quaberiaSalesInvoice.Key);
                }
                if (salesInvoiceLookupResult.HasValue)
                {
                    var salesInvoice = salesInvoiceLookupResult.Value;

                    // Unlike orders, invoices get no closed check. Only Sage's save permission is
                    // tested.
                    if (!salesInvoice.IsSaveAllowed)
                    {
                        throw new Exception("The sales invoice can't be updated because it is in a state which does not allow changes to be saved.");
                    }
                    return salesInvoice;

                }
                else
                {
                    // Only the identifiers actually supplied appear in the message, joined with
                    // OR.
                    var clauses = new List<string>();
                    if (!string.IsNullOrEmpty(quaberiaSalesInvoice.Key))
                    {
                        clauses.Add("Key = '" + quaberiaSalesInvoice.Key + "'");
                    }
                    if (!string.IsNullOrEmpty(quaberiaSalesInvoice.ReferenceNumber))
                    {
                        clauses.Add("ReferenceNumber = '" + quaberiaSalesInvoice.ReferenceNumber + "'");
                    }
                    if (clauses.Count > 0)
                    {
                        throw new Exception($"The operation is '{nameof(RecordOperationEnum.Update)}' but no matching sales invoice was found in Sage where " + string.Join(" OR ", clauses));
                    }
                    else
                    {
                        throw new Exception($"The operation is '{nameof(RecordOperationEnum.Update)}' but no Key, ReferenceNumber or previously seen ExternalId was provided.");
                    }
                }
            }
            else
            {
                // Operation is set to Create so later steps treat the record as new.
                quaberiaSalesInvoice.Operation = RecordOperationEnum.Create;
                return ((SalesInvoiceFactory)Factory).Create();
            }
        }
    }
}
