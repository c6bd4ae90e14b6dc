/*
 * Finds or creates sales orders in the company for a program-side sales order. The Factory and
 * List getters read the company's sales order factory on every access. CreateOrUpdate either
 * returns an existing open, editable order or a new one from the factory, and it may write the
 * resolved Key and the operation back onto the input object.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;
using System;
using System.Collections.Generic;
using static Quaberia.Core.RunTime;
using RecordOperationEnum = Quaberia.ERP.Sage50USV2023_0.Objects.RecordOperationEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class SalesOrderLookup : EntityLookup<SalesOrder, SalesOrderLookupResult, Sage.Peachtree.API.SalesOrder>
    {
        public SalesOrderLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<SalesOrder> Factory
        {
            get
            {
                return Company.Factories.SalesOrderFactory;
            }
        }

        internal override EntityList<SalesOrder> List
        {
            get
            {
                return Company.Factories.SalesOrderFactory.List();
            }
        }
        /// <summary>
        /// The Update path tries three keys in order: the stored Key, then the ReferenceNumber,
        /// then an ExternalId mapped to a Key by Truth. Every other operation value becomes Create
        /// and gets a new order from the factory.
        /// </summary>
        internal SalesOrder CreateOrUpdate(Objects.SalesOrder quaberiaSalesOrder)
        {
            if (quaberiaSalesOrder.Operation == RecordOperationEnum.Update)
            {
                SalesOrderLookupResult salesOrderLookupResult = FromKey(quaberiaSalesOrder.Key);
                if (!salesOrderLookupResult.HasValue && !string.IsNullOrEmpty(quaberiaSalesOrder.ReferenceNumber))
                {
                    salesOrderLookupResult = FromField("ReferenceNumber", quaberiaSalesOrder.ReferenceNumber);
                }
                // Runs only after both earlier attempts failed. It overwrites the input's Key with
                // the mapped id even when that id then matches nothing, and the error message
                // below shows that id.
                if (!salesOrderLookupResult.HasValue && !string.IsNullOrEmpty(quaberiaSalesOrder.ExternalId))
                {
                    quaberiaSalesOrder.Key = Truth.GetInternalId(quaberiaSalesOrder, quaberiaSalesOrder.ExternalId, ActiveWorkflow.Id);
                    salesOrderLookupResult = FromKey(quaberiaSalesOrder.Key);
                }
                if (salesOrderLookupResult.HasValue)
                {
                    var salesOrder = salesOrderLookupResult.Value;

                    // A closed order is rejected before the general save check, so it gets its own
                    // error message.
                    if (salesOrder.IsClosed)
                    {
                        throw new Exception("The sales order can't be updated, it is closed.");
                    }
                    if (!salesOrder.IsSaveAllowed)
                    {
                        throw new Exception("The sales order can't be updated because it is in a state which does not allow changes to be saved.");
                    }
                    return salesOrder;
                }
                else
                {
                    // Builds the error from whichever identifiers were present. For example, a Key
                    // of "K9" alone gives "where Key = 'K9'". If both Key and ReferenceNumber are
                    // empty, the second message is used instead.
                    var clauses = new List<string>();
                    if (!string.IsNullOrEmpty(quaberiaSalesOrder.Key))
                    {
                        clauses.Add("Key = '" + quaberiaSalesOrder.Key + "'");
                    }
                    if (!string.IsNullOrEmpty(quaberiaSalesOrder.ReferenceNumber))
                    {
                        clauses.Add("ReferenceNumber = '" + quaberiaSalesOrder.ReferenceNumber + "'");
                    }
                    if (clauses.Count > 0)
                    {
                        throw new Exception($"The operation is '{nameof(RecordOperationEnum.Update)}' but no matching sales order was found in Sage where " + string.Join(" OR ", clauses));
                    }
                    else
                    {
                        throw new Exception($"The operation is '{nameof(RecordOperationEnum.Update)}' but no Key, ReferenceNumber or previously seen ExternalId was provided.");
                    }
                }
            }
            else
            {
                // Records that a new order was made, so later steps see Create even if the
                // operation held some other value.
                quaberiaSalesOrder.Operation = RecordOperationEnum.Create;

                return ((SalesOrderFactory)Factory).Create();
            }
        }
    }

}
