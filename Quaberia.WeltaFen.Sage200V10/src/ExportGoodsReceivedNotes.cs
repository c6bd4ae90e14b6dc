/*
 * Exports goods received notes for sales return lines, one GoodsNote per despatch/receipt line.
 * Configure builds a query over receipt lines that are joined to their order line and order,
 * keeping only the 'Sales Return' type. ProcessRow finishes the previous note and starts a new one
 * each time the line ID changes. It also moves the OpLock and created-time watermarks forward.
 */
using System;
using System.Collections.Generic;
using Quaberia.Common;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V10
{
    [Serializable]
    public class ExportGoodsReceivedNotes : BaseExportTask<GoodsNote>
    {
        /// <summary>
        /// Unlike the despatch-note task, no key column is passed as the third argument.
        /// </summary>
        public ExportGoodsReceivedNotes() : base("GoodsNotes", "goods_received_notes", null)
        {
            Name = "Export Received Notes";
        }

        protected override void Configure()
        {
            this._selectQuery = new SelectQuery();
            this._selectQuery.Columns.Add("SOPDespatchReceiptLine.SOPDespatchReceiptLineID");
            this._selectQuery.Columns.Add("SOPDespatchReceiptLine.DateTimeCreated");
            // The stripped type name, such as 'SalesReturn', is selected but ProcessRow never
            // reads it.
            this._selectQuery.Columns.Add("REPLACE(SOPOrderReturnType.SOPOrderReturnTypeName, ' ', '') AS Type");
            this._selectQuery.Columns.Add("SOPOrderReturn.DocumentNo AS OrderNumber");
            this._selectQuery.Columns.Add("SOPOrderReturn.CustomerDocumentNo AS CustomerOrderNumber");
            this._selectQuery.Columns.Add("SOPDespatchReceiptLine.DespatchReceiptDate AS DespatchDate");
            this._selectQuery.Columns.Add("SOPOrderReturnLine.ItemCode AS Sku");
            this._selectQuery.Columns.Add("SOPDespatchReceiptLine.DespatchReceiptQuantity AS Quantity");
            // Converted to bigint so ProcessRow can read it with GetLong.
            this._selectQuery.Columns.Add("CONVERT(bigint, SOPDespatchReceiptLine.[OpLock]) AS OpLock");

            this._selectQuery.Tables.Add("SOPDespatchReceiptLine");
            // The left joins to order line and order are narrowed by the inner type join below,
            // because a line with no order has a NULL DocumentTypeID and matches no type.
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "SOPOrderReturnLine", ToColumn = "SOPOrderReturnLineID", Comparison = ComparisonEnum.Equals, FromTable = "SOPDespatchReceiptLine", FromColumn = "SOPOrderReturnLineID" });
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "SOPOrderReturn", ToColumn = "SOPOrderReturnID", Comparison = ComparisonEnum.Equals, FromTable = "SOPOrderReturnLine", FromColumn = "SOPOrderReturnID" });
            // The 'Sales Return' test is part of the join condition, so lines of other types are
            // left out.
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[SOPOrderReturnType]", ToColumn = "[SOPOrderReturnTypeID] AND [SOPOrderReturnType].[SOPOrderReturnTypeName] = 'Sales Return'", Comparison = ComparisonEnum.Equals, FromTable = "[SOPOrderReturn]", FromColumn = "[DocumentTypeID]" });

            // Only the line's own created time is tested, since each line is its own record.
            this._newWhere = new List<WhereClause>
            {
                new WhereClause()
                {
                    Where = new List<Where>()
                    {
                        new Where() { FieldName = "SOPDespatchReceiptLine.DateTimeCreated", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value= ExportSettings.DateTimeCreated }
                    }
                }
            };

            // The OpLock value is inserted into the SQL literally, not passed as a value.
            this._modifiedWhere = new List<WhereClause>
            {
                new WhereClause()
                {
                    Where = new List<Where>()
                    {
                        new Where() { FieldName = "SOPDespatchReceiptLine.OpLock", Comparison = ComparisonEnum.NotEquals, LiteralValue = true, Value = ExportSettings.OpLockQueryValue }
                    }
                }
            };

            // ProcessRow only compares a row's line ID with the previous row's, so any rows
            // sharing a line ID have to be adjacent to merge into one note.
            this._selectQuery.OrderBy = new List<OrderBy>();

            this._selectQuery.OrderBy.Add(new OrderBy()
            {
                FieldName = "DocumentNo",
                SortOrder = SortingEnum.Ascending
            });

            (this).RegisterConnectObjectCustomFieldTables<GoodsNote>("SOPDespatchReceiptLine");
        }       

        /// <summary>
        /// The OpLock watermark is updated on every row, while the created time is only taken from
        /// the first row of each new line.
        /// </summary>
        protected override void ProcessRow(System.Data.SqlClient.SqlDataReader row)
        {
            long opLock = row.GetLong("OpLock");
            String uniqueId = row.GetString("SOPDespatchReceiptLineID");

            // The watermarks go through the base helpers, which store them once the run succeeds.
            UpdateWorkingOpLock(opLock);

            if (_record == null || (_record != null && _record.UniqueId != uniqueId) || _record == null)
            {
                if (_record != null)
                {
                    SerializeCurrentRecord();
                }

                var dateTimeCreated = row.GetDateTime("DateTimeCreated");

                // The base helper keeps one second past this line, so the next run's from-then-on
                // filter skips this line and still takes a line created in the following second.
                UpdateWorkingDateTimeCreated(dateTimeCreated);

                _record = new GoodsNote()
                {
                    UniqueId = uniqueId,
                    Date = row.GetDateTime("DespatchDate"),
                    Type = GoodsNoteType.GoodsReceivedNote,
                    Sku = row.GetString("Sku"),
                    Quantity = row.GetDouble("Quantity"),
                    OrderNumber = row.GetString("OrderNumber"),
                    Reference = row.GetString("CustomerOrderNumber")
                };

                _record.CustomFields = (base.GetCustomFieldCollectionForConnectObject(_record));
                // The Id comes from the external ID of this line's UniqueId. It is set after the
                // note is built because it reads _record.UniqueId.
                _record.Id = Truth.GetExternalId(new GoodsNote(), _record.UniqueId, Parent.Id);
            }
        }

        /// <summary>
        /// Reference holds the customer order number here, so it fills the second slot of the
        /// message; nothing is logged without a log or a current record.
        /// </summary>
        protected override void CustomProcessSerializeError(Exception exception)
        {
            if (_log != null && _record != null)
            {
                string error = String.Format("Goods received note for purchase order {0} with customer order number {1} could not be exported because it contains an invalid character",
                    _record.OrderNumber, _record.Reference);

                _log.Error(error);
            }
        }
    }
}
