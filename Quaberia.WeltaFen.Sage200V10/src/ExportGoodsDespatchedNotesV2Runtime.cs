using System;
using System.Collections.Generic;
using Sage.Accounting;
using Sage.Common.Data;
using Sage.ObjectStore;
using WeltaFen.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Join = Sage.ObjectStore.Join;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports despatch receipts as despatch notes, each carrying one goods note per despatch line,
    /// so a change to either the header or any line makes the whole note eligible again.
    /// </summary>
    public class ExportGoodsDespatchedNotesV2Runtime : BaseSdkExportTaskRuntime<PersistentSOPDespatchReceipt, DespatchNote>
    {
        protected override void Initialise()
        {
            // Line custom fields come from the despatch line and its order line; header fields
            // from the order and the receipt.
            RegisterConnectObjectCustomFieldTables<GoodsNote>("SOPDespatchReceiptLine", "SOPOrderReturnLine");
            RegisterConnectObjectCustomFieldTables<DespatchNote>("SOPOrderReturn", "SOPDespatchReceipt");
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentSOPDespatchReceipts();
        }

        internal override string GetKeyFilterProperty()
        {
            return "SOPDespatchReceipt";
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> whereClauses = new List<WhereClause>();

            collection.Query.Joins.Add(new Join("SOPDespatchReceipt", "SOPDespatchReceiptLine", "SOPDespatchReceiptID", "SOPDespatchReceiptID") { Type = JoinType.InnerJoin });

            // A note is new if its header or any of its lines was created on or after the stored date.
            WhereClause whereClause = new WhereClause();
            whereClause.Where.Add(new Where
            {
                FieldName = "SOPDespatchReceipt.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterOrEquals,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated,
                SubClauses =
                {
                    new SubWhere
                    {
                        LogicOperator = LogicOperatorEnum.Or,
                        FieldName = "SOPDespatchReceiptLine.DateTimeCreated",
                        Comparison = ComparisonEnum.GreaterOrEquals,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated
                    }
                }
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> whereClauses = new List<WhereClause>();
            string opLockValue = GetTaskOpLockValueForQuery();

            collection.Query.Joins.Add(new Join("SOPDespatchReceipt", "SOPDespatchReceiptLine", "SOPDespatchReceiptID", "SOPDespatchReceiptID") { Type = JoinType.InnerJoin });

            // A change to the header or to any line brings the whole despatch back.
            WhereClause whereClause = new WhereClause();
            whereClause.Where.Add(new Where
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
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override string GetElementName()
        {
            return "DespatchNotes";
        }

        internal override DespatchNote ProcessRecord(PersistentSOPDespatchReceipt sopDespatch)
        {
            var uniqueId = sopDespatch.PrimaryKey.Value.ToString();

            // The id is that of the sales order; UniqueId tells the despatches of one order apart.
            string orderNumber = sopDespatch.SOPOrder.DocumentNo;

            DespatchNote despatchNote = new DespatchNote
            {
                Id = Truth.GetExternalId(new SalesOrder(), orderNumber, Parent.Id),
                UniqueId = uniqueId,
                OrderNumber = orderNumber,
                CustomerOrderNumber = sopDespatch.SOPOrder.CustomerDocumentNo,
                DocumentNumber = sopDespatch.DocumentNo,
                DespatchDate = sopDespatch.DespatchReceiptDate,
                GoodsNotes = new GoodsNoteCollection()
            };

            foreach (PersistentSOPDespatchReceiptLine sopDespatchLine in sopDespatch.SOPDespatchReceiptLines)
            {
                despatchNote.GoodsNotes.Add(ProcessDespatchLine(sopDespatchLine));
            }

            AddCustomFieldCollectionToConnectObject(sopDespatch, despatchNote);
            UpdateWorkingOpLock(sopDespatch.OpLock);
            UpdateWorkingCreatedDate(sopDespatch.DateTimeCreated);

            return despatchNote;
        }

        private GoodsNote ProcessDespatchLine(PersistentSOPDespatchReceiptLine sopDespatchLine)
        {
            GoodsNote goodsNote = new GoodsNote
            {
                UniqueId = sopDespatchLine.PrimaryKey.Value.ToString(),
                Date = sopDespatchLine.DespatchReceiptDate,
                Type = GoodsNoteType.GoodsOut,
                Sku = sopDespatchLine.SOPOrderReturnLine.ItemCode,
                Quantity = (double)sopDespatchLine.DespatchReceiptQuantity
            };

            ReadExternalIdFromTruth(ref goodsNote);
            AddCustomFieldCollectionToConnectObject(sopDespatchLine, goodsNote);

            // A line changed or created later than its header still moves the markers forward.
            UpdateWorkingOpLock(sopDespatchLine.OpLock);
            UpdateWorkingCreatedDate(sopDespatchLine.DateTimeCreated);

            return goodsNote;
        }

        protected override void CustomProcessSerializeError(DespatchNote record, Exception exception)
        {
            var errorMessage = String.Format("Goods despatched note for order {0} with customer order number {1} could not be exported because it contains an invalid character", record.OrderNumber, record.CustomerOrderNumber);
            Parent.Log.Error(errorMessage);
        }
    }
}
