/*
 * Reads purchase return receipts from a Sage 200 database and builds ReturnNote objects, one per
 * return document number, each holding one GoodsNote per return line and, when
 * ExportTraceableItems is on, Batch entries for traced batch or serial numbers. Configure builds
 * the select query, the filters for new and modified rows, and the sort order. ProcessRow then
 * takes one result row at a time and passes it down through ProcessNote, ProcessTraceable and
 * ProcessTraceableAttribute. The fields _record, _note and _batch hold the objects currently being
 * filled, so rows must arrive grouped in the order Configure sets. While rows are read, the
 * largest OpLock and the latest creation time seen are reported through UpdateWorkingOpLock and
 * UpdateWorkingDateTimeCreated.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Attribute = WeltaFen.Objects.Attribute;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Task to export return notes.
    /// </summary>
    [Serializable]
    [Task("Export Return Notes", "Workflow")]
    [HelpLink("sage-200/export-purchase-return-notes.html")]
    public class ExportGoodsReturnedNotes : BaseExportTask<ReturnNote>
    {
        /// <summary>
        /// Goods note for the return line currently being filled; ProcessNote compares each row's
        /// line ID with it to decide whether to start a new one, and Configure clears it before
        /// each run.
        /// </summary>
        [NonSerialized]
        GoodsNote _note = null;
        /// <summary>
        /// Batch currently being filled for the current line; it is cleared whenever a new return
        /// note or line starts, so a traceable item ID seen under an earlier line is not merged
        /// into it.
        /// </summary>
        [NonSerialized] 
        Batch _batch = null;
        
        /// <summary>
        /// UseByDate and SellByDate serve both as result column names read in ProcessTraceable and
        /// as batch attribute keys; AlternativeReference is only a key, filled from the
        /// AdditionalReference column.
        /// </summary>
        const string UseByAttribute = "UseByDate";
        const string SellByAttribute = "SellByDate";
        const string AlternativeRefAttribute = "AlternativeReference";

        /// <summary>
        /// Read by Configure to add the traceable columns, joins and sort key, and by ProcessNote
        /// to decide whether to build batches; false unless set.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Traceable Items")]
        [Description("By default batch/serial numbers are not exported, set to True to export this.")]
        public bool ExportTraceableItems { get; set; }

        public ExportGoodsReturnedNotes() : base("ReturnNotes", "goods_returned_notes", "POPReceiptReturn.POPReceiptReturnID")
        {
            this.Name = "Export Return Notes";
            this.ExportTraceableItems = false;
        }

        /// <summary>
        /// The query is rebuilt on every Configure call, so a change to ExportTraceableItems takes
        /// effect; the where clauses read ExportSettings at this point.
        /// </summary>
        protected override void Configure()
        {
            this._note = null;
            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("[POPReceiptReturn].[POPReceiptReturnID]");
            _selectQuery.Columns.Add("[POPReceiptReturn].[DocumentNo] AS [ReturnNo]");
            _selectQuery.Columns.Add("[POPReceiptReturn].[DateTimeCreated]");
            _selectQuery.Columns.Add("[POPReceiptReturnLine].[POPReceiptReturnLineID]");
            _selectQuery.Columns.Add("[POPReceiptReturnLine].[DateTimeCreated] AS [LineDateTimeCreated]");
            _selectQuery.Columns.Add("REPLACE([POPOrderReturnType].[Name], ' ', '') AS [Type]"); // some Sage installations display the value oddly for this setting as " Purchase Return" which is not accepted by Quaberia, and removing spaces covers all variations
            _selectQuery.Columns.Add("[POPOrderReturn].[DocumentNo] AS [OrderNumber]");
            _selectQuery.Columns.Add("[POPOrderReturn].[SupplierDocumentNo] AS [SupplierOrderNumber]");
            _selectQuery.Columns.Add("[POPReceiptReturnLine].[ReceiptReturnDate] AS [ReturnDate]");
            _selectQuery.Columns.Add("[POPOrderReturnLine].[ItemCode] AS [Sku]");
            _selectQuery.Columns.Add("[POPReceiptReturnLine].[ReceiptReturnQuantity] AS [Quantity]");

            // The traceable joins give one row per traced item and attribute, so a single return
            // line can span several rows.
            if (this.ExportTraceableItems)
            {
                _selectQuery.Columns.Add("[TraceableItem].[TraceableItemID]");
                _selectQuery.Columns.Add("[TraceableItem].[TraceableTypeID]");
                _selectQuery.Columns.Add("[TraceableItem].[IdentificationNo]");
                _selectQuery.Columns.Add("[TracePOPRcptRtnLine].[Quantity] AS [TraceableQuantity]");
                _selectQuery.Columns.Add("[TraceableItem].[AdditionalReference]");
                _selectQuery.Columns.Add("[TraceableItem].[SellByDate]");
                _selectQuery.Columns.Add("[TraceableItem].[UseByDate]");
                _selectQuery.Columns.Add("[STKTraceItemBatchAttribute].[Title] AS [TraceableAttributeTitle]");
                _selectQuery.Columns.Add("[STKTraceItemBatchAttribute].[Value] AS [TraceableAttributeValue]");
            }
            // Row versions are converted to bigint so ProcessNote can read them with GetLong and
            // compare them as numbers.
            _selectQuery.Columns.Add("CONVERT(bigint, [POPReceiptReturn].[OpLock]) AS [OpLock]");
            _selectQuery.Columns.Add("CONVERT(bigint, [POPReceiptReturnLine].[OpLock]) AS [LineOpLock]");

            _selectQuery.Tables.Add("POPReceiptReturn");
            // Only the header-to-line join is inner, so every row is a return line; the order-side
            // joins are left joins and give null order and SKU columns when a line has no matching
            // order return line.
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.InnerJoin, ToTable = "POPReceiptReturnLine", ToColumn = "POPReceiptReturnID", Comparison = ComparisonEnum.Equals, FromTable = "POPReceiptReturn", FromColumn = "POPReceiptReturnID" });
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "POPOrderReturnLine", ToColumn = "POPOrderReturnLineID", Comparison = ComparisonEnum.Equals, FromTable = "POPReceiptReturnLine", FromColumn = "POPOrderReturnLineID" });
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "POPOrderReturn", ToColumn = "POPOrderReturnID", Comparison = ComparisonEnum.Equals, FromTable = "POPOrderReturnLine", FromColumn = "POPOrderReturnID" });
            // The extra condition is appended to the ON text, so only a return type named
            // 'Purchase Return' is joined; for any other type the Type column comes back null.
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[POPOrderReturnType]", ToColumn = "[POPOrderReturnTypeID] AND [POPOrderReturnType].[Name] = 'Purchase Return'", Comparison = ComparisonEnum.Equals, FromTable = "[POPOrderReturn]", FromColumn = "[DocumentTypeID]" });

            if (this.ExportTraceableItems)
            {
                // This join is inner, so with traceable export on, return lines without a
                // TracePOPRcptRtnLine row drop out of the result; the following left joins keep a
                // trace line even when it has no item or attributes.
                _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[TracePOPRcptRtnLine]", ToColumn = "[POPReceiptReturnLineID]", Comparison = ComparisonEnum.Equals, FromTable = "[POPReceiptReturnLine]", FromColumn = "[POPReceiptReturnLineID]" });
                _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[TraceableBinItem]", ToColumn = "[TraceableBinItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[TracePOPRcptRtnLine]", FromColumn = "[TraceableBinItemID]" });
                _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[TraceableItem]", ToColumn = "[TraceableItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[TraceableBinItem]", FromColumn = "[TraceableItemID]" });
                _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[STKTraceItemBatchAttribute]", ToColumn = "[TraceableItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[TraceableItem]", FromColumn = "[TraceableItemID]" });
            }

            // A row counts as new when either the return header or its line was created at or after
            // the stored DateTimeCreated, which is kept one second past the newest exported.
            this._newWhere = new System.Collections.Generic.List<WhereClause>
            {
                new WhereClause
                {
                    Where =
                    {
                        new Where { FieldName = "[POPReceiptReturn].[DateTimeCreated]", Comparison = ComparisonEnum.GreaterOrEquals, Value = base.ExportSettings.DateTimeCreated, LiteralValue = false }
                    }
                },
                new WhereClause
                {
                    Where =
                    {
                        new Where { FieldName = "[POPReceiptReturnLine].[DateTimeCreated]", Comparison = ComparisonEnum.GreaterOrEquals, Value = base.ExportSettings.DateTimeCreated, LiteralValue = false }
                    }
                }
            };

            // Modified rows are those whose header or line OpLock is above the stored
            // OpLockQueryValue, with either one qualifying as in the date filter.
            this._modifiedWhere = new System.Collections.Generic.List<WhereClause>
            {
                new WhereClause
                {
                    Where =
                    {
                        new Where { FieldName = "[POPReceiptReturn].[OpLock]", Comparison = ComparisonEnum.GreaterThan, Value = this.ExportSettings.OpLockQueryValue, LiteralValue = true }
                    }
                },
                new WhereClause
                {
                    Where =
                    {
                        new Where { FieldName = "[POPReceiptReturnLine].[OpLock]", Comparison = ComparisonEnum.GreaterThan, Value = this.ExportSettings.OpLockQueryValue, LiteralValue = true }
                    }
                }
            };

            // The sort order is needed for correct grouping, because the Process methods only
            // compare a row with the object they built last, so rows of one return, one line and
            // one traceable item must be adjacent. For example, if rows for return R1 were split
            // by a row for R2, R1 would be serialized as two separate records.
            _selectQuery.OrderBy = new System.Collections.Generic.List<OrderBy>();
            _selectQuery.OrderBy.Add(new OrderBy { FieldName = "[POPReceiptReturn].[DocumentNo]", SortOrder = SortingEnum.Ascending });
            _selectQuery.OrderBy.Add(new OrderBy { FieldName = "[POPReceiptReturnLine].[POPReceiptReturnLineID]", SortOrder = SortingEnum.Ascending });
            if (this.ExportTraceableItems)
            {
                _selectQuery.OrderBy.Add(new OrderBy { FieldName = "[TraceableItem].[TraceableItemID]", SortOrder = SortingEnum.Ascending });
            }

            // Links custom-field tables to each exported type so
            // GetCustomFieldCollectionForConnectObject can fill CustomFields for goods notes and
            // return notes.
            this.RegisterConnectObjectCustomFieldTables<GoodsNote>("POPReceiptReturnLine", "POPOrderReturnLine");
            this.RegisterConnectObjectCustomFieldTables<ReturnNote>("POPOrderReturn", "POPReceiptReturn"); // custom fields of return note are applied to POPOrderReturn
        }

        /// <summary>
        /// Groups consecutive rows by ReturnNo: a change closes the previous ReturnNote and starts
        /// a new one, and in either case the row then goes on to ProcessNote.
        /// </summary>
        protected override void ProcessRow(SqlDataReader row)
        {
            string returnNoteNo = row.GetString("ReturnNo");
            string orderNo = row.GetString("OrderNumber");
            
            if (this._record == null || this._record.DocumentNumber != returnNoteNo)
            {
                // The finished record is serialized before it is replaced, and the batch is
                // cleared so traceable item IDs do not carry across returns; after the final row
                // the last record is still held in _record.
                if (this._record != null)
                {
                    SerializeCurrentRecord();
                    this._batch = null;
                }
                // Id is resolved from the order number as a purchase order within the parent,
                // while UniqueId is the header's POPReceiptReturnID.
                this._record = new ReturnNote
                {
                    Id = Truth.GetExternalId(new PurchaseOrder(), orderNo, this.Parent.Id),
                    UniqueId = row.GetString("POPReceiptReturnID"),
                    OrderNumber = orderNo,
                    SupplierOrderNumber = row.GetString("SupplierOrderNumber"),
                    DocumentNumber = returnNoteNo,
                    GoodsNotes = new GoodsNoteCollection()
                };
                this._record.CustomFields = this.GetCustomFieldCollectionForConnectObject(this._record);
            }
            ProcessNote(row);
        }

        /// <summary>
        /// Handles the line part of a row: it records the newest OpLock and creation time for the
        /// next incremental run, adds a GoodsNote when the line ID changes, and then passes
        /// traceable data on.
        /// </summary>
        private void ProcessNote(SqlDataReader row)
        {
            var rowOpLock = row.GetLong("OpLock");
            var lineOpLock = row.GetLong("LineOpLock");

            this.UpdateWorkingOpLock(Math.Max(rowOpLock, lineOpLock));
            var dateTimeCreated = row.GetDateTime("DateTimeCreated");
            var lineDateTimeCreated = row.GetDateTime("LineDateTimeCreated");

            // Likewise the later of the header and line creation times is reported, matching the
            // two new-row clauses.
            this.UpdateWorkingDateTimeCreated(dateTimeCreated > lineDateTimeCreated ? dateTimeCreated : lineDateTimeCreated);

            string noteUniqueId = row.GetString("POPReceiptReturnLineID");
            // One GoodsNote is made per POPReceiptReturnLineID, and further rows for the same line
            // only add batches. Quantity is the line's returned quantity, not the traced quantity.
            if (this._note == null || this._note.UniqueId != noteUniqueId)
            {
                _note = new WeltaFen.Objects.GoodsNote
                {
                    UniqueId = noteUniqueId,
                    Date = row.GetDateTime("ReturnDate"),
                    Type = GoodsNoteType.GoodsReturnedNote,
                    Sku = row.GetString("Sku"),
                    Quantity = row.GetDouble("Quantity"),
                };

                _note.CustomFields = this.GetCustomFieldCollectionForConnectObject(_note);
                this._record.GoodsNotes.Add(_note);
                // Clearing the batch makes the next traceable row create a batch under this note,
                // even if its item ID matches the last batch of the previous line.
                this._batch = null;
            }

            if (this.ExportTraceableItems)
            {
                ProcessTraceable(row);
            }
        }

        /// <summary>
        /// Builds batches only from rows that have a traceable item; rows whose TraceableItemID is
        /// null because of the left joins add nothing.
        /// </summary>
        private void ProcessTraceable(SqlDataReader row)
        {
            if (!row.IsDBNull(row.GetOrdinal("TraceableItemID")))
            {
                string unqiueId = row.GetString("TraceableItemID");
                // Rows repeat once per batch attribute, so a batch is created only when the item
                // ID differs from the current one; TraceableTypeID 1 maps to Batch and any other
                // value maps to Serial.
                if (this._batch == null || this._batch.UniqueId != unqiueId)
                {
                    this._batch = new Batch
                    {
                        UniqueId = unqiueId,
                        IdentificationNo = row.GetString("IdentificationNo"),
                        Quantity = row.GetDecimal("TraceableQuantity"),
                        Type = row.GetInt("TraceableTypeID") == 1 ? TraceableTypeEnum.Batch : TraceableTypeEnum.Serial
                    };
                    if (!row.IsDBNull(row.GetOrdinal("AdditionalReference")))
                    {
                        this._batch.Attributes.Add(new Attribute(AlternativeRefAttribute, row.GetString("AdditionalReference")));
                    }
                    // Sell-by and use-by dates are stored as ISO 8601 round-trip strings using the
                    // "o" format.
                    if (!row.IsDBNull(row.GetOrdinal(SellByAttribute)))
                    {
                        this._batch.Attributes.Add(new Attribute(SellByAttribute, row.GetDateTime(SellByAttribute).ToString(format: "o")));
                    }
                    if (!row.IsDBNull(row.GetOrdinal(UseByAttribute)))
                    {
                        this._batch.Attributes.Add(new Attribute(UseByAttribute, row.GetDateTime(UseByAttribute).ToString(format: "o")));
                    }
                    // The batch is added to the current note once, when it is created; later rows
                    // for it only add attributes.
                    this._note.Batches.BatchCollection.Add(this._batch);
                }
                ProcessTraceableAttribute(row);
            }
        }

        /// <summary>
        /// Adds one title and value pair per row to the current batch. A title already present is
        /// skipped, so the first value read for a title is kept, and this includes titles equal to
        /// the fixed AlternativeReference, SellByDate or UseByDate keys.
        /// </summary>
        private void ProcessTraceableAttribute(SqlDataReader row)
        {
            if (!row.IsDBNull(row.GetOrdinal("TraceableAttributeTitle")))
            {
                string key = row.GetString("TraceableAttributeTitle");
                if (!this._batch.Attributes.Contains(key))
                {
                    this._batch.Attributes.Add(new Attribute(key, row.GetString("TraceableAttributeValue")));
                }
            }
        }

        /// <summary>
        /// Logs the order and supplier order numbers of the record that failed to serialize;
        /// nothing is logged if either the log or the current record is null.
        /// </summary>
        protected override void CustomProcessSerializeError(System.Exception exception)
        {
            if(this._log != null && this._record != null)
            {
                string message = $"Goods return note for purchase order {this._record.OrderNumber} with supplier order number {this._record.SupplierOrderNumber} could not be exported because it contains an invalid character";
                this._log.Error(message);
            }
        }
    }
}
