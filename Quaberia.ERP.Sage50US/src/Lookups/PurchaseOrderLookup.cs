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
    /// Finds purchase orders in the company and decides whether an incoming order updates an
    /// existing one or creates a new one.
    /// </summary>
    internal class PurchaseOrderLookup : EntityLookup<PurchaseOrder, PurchaseOrderLookupResult, PurchaseOrder>
    {
        public PurchaseOrderLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<PurchaseOrder> Factory
        {
            get
            {
                return Company.Factories.PurchaseOrderFactory;
            }
        }

        internal override EntityList<PurchaseOrder> List
        {
            get
            {
                return Company.Factories.PurchaseOrderFactory.List();
            }
        }

        /// <summary>
        /// For Update, looks up by Key, then ReferenceNumber, then the Key mapped from ExternalId.
        /// Any other operation returns a new order from the factory.
        /// </summary>
        internal PurchaseOrder CreateOrUpdate(Objects.PurchaseOrder quaberiaPurchaseOrder)
        {
            if (quaberiaPurchaseOrder.Operation == RecordOperationEnum.Update)
            {
                PurchaseOrderLookupResult purchaseOrderLookupResult = FromKey(quaberiaPurchaseOrder.Key);
                // ReferenceNumber is tried only when Key found nothing and a reference is present.
                if (!purchaseOrderLookupResult.HasValue && !string.IsNullOrEmpty(quaberiaPurchaseOrder.ReferenceNumber))
                {
                    purchaseOrderLookupResult = FromField("ReferenceNumber", quaberiaPurchaseOrder.ReferenceNumber);
                }
                if (!purchaseOrderLookupResult.HasValue && !string.IsNullOrEmpty(quaberiaPurchaseOrder.ExternalId))
                {
                    // Key is replaced by the id Truth returns for this ExternalId in the active
                    // workflow, so a miss reports that key in the message below.
                    quaberiaPurchaseOrder.Key = Truth.GetInternalId(quaberiaPurchaseOrder, quaberiaPurchaseOrder.ExternalId, ActiveWorkflow.Id);
                    purchaseOrderLookupResult = FromKey(quaberiaPurchaseOrder.Key);
                }
                if (purchaseOrderLookupResult.HasValue)
                {
                    var purchaseOrder = purchaseOrderLookupResult.Value;

                    // Closed orders and orders Sage will not let be saved are rejected before the
                    // caller changes any field.
                    if (purchaseOrder.IsClosed)
                    {
                        throw new Exception("The purchase order can't be updated, it is closed.");
                    }
                    if (!purchaseOrder.IsSaveAllowed)
                    {
                        throw new Exception("The purchase order can't be updated because it is in a state which does not allow changes to be saved.");
                    }
                    return purchaseOrder;
                }
                else
                {
                    // The message lists only the identifiers that were supplied, joined with OR.
                    var clauses = new List<string>();
                    if (!string.IsNullOrEmpty(quaberiaPurchaseOrder.Key))
                    {
                        clauses.Add("Key = '" + quaberiaPurchaseOrder.Key + "'");
                    }
                    if (!string.IsNullOrEmpty(quaberiaPurchaseOrder.ReferenceNumber))
                    {
                        clauses.Add("ReferenceNumber = '" + quaberiaPurchaseOrder.ReferenceNumber + "'");
                    }
                    if (clauses.Count > 0)
                    {
                        throw new Exception($"The operation is '{nameof(RecordOperationEnum.Update)}' but no matching purchase order was found in Sage where " + string.Join(" OR ", clauses));
                    }
                    else
                    {
                        throw new Exception($"The operation is '{nameof(RecordOperationEnum.Update)}' but no Key, ReferenceNumber or previously seen ExternalId was provided.");
                    }
                }
            }
            else
            {
                // Any operation other than Update is set to Create, so later steps treat the
                // record as new.
                quaberiaPurchaseOrder.Operation = RecordOperationEnum.Create;
                return ((PurchaseOrderFactory)Factory).Create();
            }
        }
    }

}
