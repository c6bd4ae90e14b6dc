/*
 * Exports Sage 200 sales despatch receipts as DespatchNote records, with one GoodsNote for each
 * despatch line. The base runtime is given the receipt collection, the element name and two filter
 * sets. One selects new records by created date; the other selects changed records by OpLock. Both
 * join the line table, so a change on a line also selects its receipt. ProcessRecord builds the
 * header and calls ProcessDespatchLine for each line, and both feed the working OpLock and
 * created-date values, so later filters can catch header and line changes alike.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using WeltaFen.Objects;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Sage.Accounting;
using Sage.Accounting.PersistentObjects;
using Sage.ObjectStore;
using Sage.Common.Data;
using Join = Sage.ObjectStore.Join;

namespace WeltaFen.Sage200V12
{
    public class ExportGoodsDespatchedNotesV2Runtime : BaseSdkExportTaskRuntime<PersistentSOPDespatchReceipt, DespatchNote>
    {
        protected override void Initialise()
        {
            // Line custom fields come from the line tables and header custom fields from the order
            // and receipt tables, matching the two AddCustomFieldCollectionToConnectObject calls
            // in ProcessDespatchLine and ProcessRecord.
            RegisterConnectObjectCustomFieldTables<GoodsNote>("SOPDespatchReceiptLine", "SOPOrderReturnLine");
            RegisterConnectObjectCustomFieldTables<DespatchNote>("SOPOrderReturn", "SOPDespatchReceipt");
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentSOPDespatchReceipts();
        }

        internal override string GetKeyFilterProperty()
        {
            return "SOPDespatchReceipt"; //used to create referential integrity for custom fields
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> filter = new List<WhereClause>();

            // Join table on SOPDespatchReceiptLine
            collection.Query.Joins.Add(new Join("SOPDespatchReceipt", "SOPDespatchReceiptLine", "SOPDespatchReceiptID", "SOPDespatchReceiptID") { Type = JoinType.InnerJoin });

            // The inner join drops receipts that have no lines. Call
            // ExportSettings.DateTimeCreated T: the OR sub-clause still selects a receipt created
            // before T when any of its lines was created at or after T.
            WhereClause whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        FieldName = "SOPDespatchReceipt.DateTimeCreated",
                        Comparison = ComparisonEnum.GreaterThanOrEqualTo,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated,
                        SubClauses =
                        {
                            new SubWhere
                            {
                                LogicOperator = LogicOperatorEnum.Or,
                                FieldName = "SOPDespatchReceiptLine.DateTimeCreated",
                                Comparison = ComparisonEnum.GreaterThanOrEqualTo,
                                LiteralValue = false,
                                Value = ExportSettings.DateTimeCreated
                            }
                        }
                    }
                }
            };

            filter.Add(whereClause);
            return filter;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> filter = new List<WhereClause>();

            // Fetched once and used for both the header and the line comparison, so both tables
            // are measured against the same stored value.
            string opLockValue = GetTaskOpLockValueForQuery();

            // Join table on SOPDespatchReceiptLine
            collection.Query.Joins.Add(new Join("SOPDespatchReceipt", "SOPDespatchReceiptLine", "SOPDespatchReceiptID", "SOPDespatchReceiptID") { Type = JoinType.InnerJoin });

            // Built the same way as the new-record filter, but the comparison is strictly greater
            // than. A receipt qualifies when its own OpLock or any line's OpLock exceeds the
            // stored value. A row whose OpLock equals that value is not selected again.
            WhereClause whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        FieldName = "SOPDespatchReceipt.OpLock",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue,
                        SubClauses =
                        {
                            new SubWhere
                            {
                                LogicOperator = LogicOperatorEnum.Or,
                                FieldName = "SOPDespatchReceiptLine.OpLock",
                                Comparison = ComparisonEnum.GreaterThan,
                                LiteralValue = true,
                                Value = opLockValue
                            }
                        }
                    }
                }
            };

            filter.Add(whereClause);
            return filter;
        }

        internal override string GetElementName()
        {
            return "DespatchNotes";
        }

        internal override DespatchNote ProcessRecord(PersistentSOPDespatchReceipt sopDespatch)
        {
            // The receipt key becomes UniqueId, while Id is looked up from the sales order number,
            // so despatch notes for the same order are looked up with the same key.
            var oid = sopDespatch.PrimaryKey.Value.ToString();

            string orderNumber = sopDespatch.SOPOrder.DocumentNo;

            // create despatch note object
            DespatchNote connectObj = new DespatchNote
            {
                Id = Truth.GetExternalId(new SalesOrder(), orderNumber, Parent.Id),
                UniqueId = oid,
                OrderNumber = orderNumber,
                CustomerOrderNumber = sopDespatch.SOPOrder.CustomerDocumentNo,
                DocumentNumber = sopDespatch.DocumentNo,
                DespatchDate = sopDespatch.DespatchReceiptDate,
                GoodsNotes = new GoodsNoteCollection()
            };

            // iterate despatch lines
            foreach (PersistentSOPDespatchReceiptLine sopDespatchLine in sopDespatch.SOPDespatchReceiptLines)
            {
                // Each line also updates the working OpLock and created date, so a line changed
                // later than its header still moves those values forward.
                connectObj.GoodsNotes.Add(ProcessDespatchLine(sopDespatch, sopDespatchLine));
            }

            AddCustomFieldCollectionToConnectObject(sopDespatch, connectObj);

            // record max values for incremental op lock and created date
            UpdateWorkingOpLock(sopDespatch.OpLock);
            UpdateWorkingCreatedDate(sopDespatch.DateTimeCreated);

            return connectObj;
        }

        private GoodsNote ProcessDespatchLine(PersistentSOPDespatchReceipt sopDespatch, PersistentSOPDespatchReceiptLine sopDespatchLine)
        {
            var oid = sopDespatchLine.PrimaryKey.Value.ToString();

            // Every line is typed GoodsOut. The Sku comes from the linked order line's item code,
            // and the despatched quantity is cast to double.
            GoodsNote connectObj = new GoodsNote
            {
                UniqueId = oid,
                Date = sopDespatchLine.DespatchReceiptDate,
                Type = GoodsNoteType.GoodsOut,
                Sku = sopDespatchLine.SOPOrderReturnLine.ItemCode,
                Quantity = (double)sopDespatchLine.DespatchReceiptQuantity
            };

            // Id is not set in the initializer; connectObj is passed by ref so
            // ReadExternalIdFromTruth can fill it.
            ReadExternalIdFromTruth(ref connectObj);
            AddCustomFieldCollectionToConnectObject(sopDespatchLine, connectObj);

            // record max values for incremental op lock and created date
            UpdateWorkingOpLock(sopDespatchLine.OpLock);
            // Line values feed the same working values as the header, matching the OR on the
            // line's OpLock and DateTimeCreated in the filters.
            UpdateWorkingCreatedDate(sopDespatchLine.DateTimeCreated);

            return connectObj;
        }

        protected override void CustomProcessSerializeError(DespatchNote record, Exception exception)
        {
            // log additional information
            string logMessage = string.Format("Goods despatched note for order {0} with customer order number {1} could not be exported because it contains an invalid character", record.OrderNumber, record.CustomerOrderNumber);

            // Identifies the failed note by order number and customer order number; the exception
            // itself is not written to this message.
            Parent.Log.Error(logMessage);
        }

    }

}
