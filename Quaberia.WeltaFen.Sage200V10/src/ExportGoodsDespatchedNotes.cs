/*
 * Exports despatch notes for sales orders, with an option to include the batch or serial numbers
 * that were despatched. Configure builds one select query over despatch receipts, their lines, the
 * order lines and orders of type 'Sales Order', and adds the traceable-item tables when
 * ExportTraceableItems is on. The rows come sorted by receipt number, then line ID, then traceable
 * item ID. ProcessRow, ProcessNote and ProcessTraceable then turn runs of adjacent rows into one
 * DespatchNote per receipt, one GoodsNote per line and one Batch per trace line. The record, note
 * and batch being filled are kept in fields between calls, so the grouping only works because of
 * that sort order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Common;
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
    [Serializable]
    [HelpLink("sage-200/export-despatch-notes.html")]
    public class ExportGoodsDespatchedNotes : BaseExportTask<DespatchNote>
    {
        [Category("Export Settings")]
        [DisplayName("Export Traceable Items")]
        [Description("By default batch/serial numbers are not exported, set to True to export this.")]
        public bool ExportTraceableItems { get; set; }

        /// <summary>
        /// These two names are used both as column names in the result set and as attribute titles
        /// on the batch, so renaming either changes both.
        /// </summary>
        private const string UseByAttribute = "UseByDate";
        private const string SellByAttribute = "SellByDate";
        /// <summary>
        /// Attribute title given to the AdditionalReference column, which is read under its own
        /// column name.
        /// </summary>
        private const string AlternativeRefAttribute = "AlternativeReference";

        /// <summary>
        /// GoodsNote that later rows for the same despatch line are added to; left out of
        /// serialization with the task's settings.
        /// </summary>
        [NonSerialized]
        private GoodsNote _note = null;

        /// <summary>
        /// Batch that later attribute rows are added to; ProcessRow clears it when a new receipt
        /// starts.
        /// </summary>
        [NonSerialized]
        private Batch _batch = null;

        public ExportGoodsDespatchedNotes() : base("DespatchNotes", "goods_despatch_notes", "SOPDespatchReceipt.SOPDespatchReceiptID")
        {
            Name = "Export Despatch Notes";
            // Configure reads this flag while building the query, so it must be set before
            // Configure runs for the traceable columns and joins to exist.
            ExportTraceableItems = false;
        }

        protected override void Configure()
        {
            this._selectQuery = new SelectQuery();
            this._selectQuery.Columns.Add("[SOPDespatchReceipt].[SOPDespatchReceiptID]");
            this._selectQuery.Columns.Add("[SOPDespatchReceipt].[DocumentNo] AS [DespatchNo]");
            this._selectQuery.Columns.Add("[SOPDespatchReceipt].[DateTimeCreated]");
            this._selectQuery.Columns.Add("[SOPDespatchReceiptLine].[SOPDespatchReceiptLineID]");
            this._selectQuery.Columns.Add("[SOPDespatchReceiptLine].[DateTimeCreated] AS [LineDateTimeCreated]");
            // Spaces are stripped from the type name, so 'Sales Order' comes out as 'SalesOrder';
            // the rows handled here never read this column.
            this._selectQuery.Columns.Add("REPLACE([SOPOrderReturnType].[SOPOrderReturnTypeName], ' ', '') AS [Type]");
            this._selectQuery.Columns.Add("[SOPOrderReturn].[DocumentNo] AS [OrderNumber]");
            this._selectQuery.Columns.Add("[SOPOrderReturn].[CustomerDocumentNo] AS [CustomerOrderNumber]");
            this._selectQuery.Columns.Add("[SOPDespatchReceiptLine].[DespatchReceiptDate] AS [DespatchDate]");
            this._selectQuery.Columns.Add("[SOPOrderReturnLine].[ItemCode] AS [Sku]");
            this._selectQuery.Columns.Add("[SOPDespatchReceiptLine].[DespatchReceiptQuantity] AS [Quantity]");

            // Each trace line and each batch attribute adds rows, so with this on one despatch
            // line can span several rows.
            if (ExportTraceableItems)
            {
                this._selectQuery.Columns.Add("[TraceableItem].[TraceableItemID]");
                this._selectQuery.Columns.Add("[TraceableItem].[TraceableTypeID]");
                this._selectQuery.Columns.Add("[TraceableItem].[IdentificationNo]");
                this._selectQuery.Columns.Add("[TraceSOPDespRcptLine].[TraceSOPDespRcptLineID]");
                this._selectQuery.Columns.Add("[TraceSOPDespRcptLine].[Quantity] AS [TraceableQuantity]");
                this._selectQuery.Columns.Add("[TraceableItem].[AdditionalReference]");
                this._selectQuery.Columns.Add("[TraceableItem].[SellByDate]");
                this._selectQuery.Columns.Add("[TraceableItem].[UseByDate]");
                this._selectQuery.Columns.Add("[STKTraceItemBatchAttribute].[Title] AS [TraceableAttributeTitle]");
                this._selectQuery.Columns.Add("[STKTraceItemBatchAttribute].[Value] AS [TraceableAttributeValue]");
            }

            // The OpLock columns are converted to bigint so ProcessNote can read them with GetLong
            // and compare them as numbers.
            this._selectQuery.Columns.Add("CONVERT(bigint, [SOPDespatchReceipt].[OpLock]) AS [OpLock]");
            this._selectQuery.Columns.Add("CONVERT(bigint, [SOPDespatchReceiptLine].[OpLock]) AS [LineOpLock]");

            this._selectQuery.Tables.Add("SOPDespatchReceipt");
            // Inner join, so a receipt with no lines produces no rows.
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "SOPDespatchReceiptLine", ToColumn = "SOPDespatchReceiptID", Comparison = ComparisonEnum.Equals, FromTable = "SOPDespatchReceipt", FromColumn = "SOPDespatchReceiptID" });
            // The order line and order are left joined, but the inner join on the type that
            // follows compares against the order's DocumentTypeID, so a row with no order matches
            // no type and is dropped.
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "SOPOrderReturnLine", ToColumn = "SOPOrderReturnLineID", Comparison = ComparisonEnum.Equals, FromTable = "SOPDespatchReceiptLine", FromColumn = "SOPOrderReturnLineID" });
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "SOPOrderReturn", ToColumn = "SOPOrderReturnID", Comparison = ComparisonEnum.Equals, FromTable = "SOPOrderReturnLine", FromColumn = "SOPOrderReturnID" });
            // The type-name test sits inside the join condition, so lines of orders of another
            // type are dropped.
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[SOPOrderReturnType]", ToColumn = "[SOPOrderReturnTypeID] AND [SOPOrderReturnType].[SOPOrderReturnTypeName] = 'Sales Order'", Comparison = ComparisonEnum.Equals, FromTable = "[SOPOrderReturn]", FromColumn = "[DocumentTypeID]" });

            if (ExportTraceableItems)
            {
                // These three are inner joins, so with ExportTraceableItems on, a despatch line
                // with no trace record is dropped from the export altogether. The attribute join
                // is a left join, so an item with no attributes still appears, with a NULL title.
                this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[TraceSOPDespRcptLine]", ToColumn = "[SOPDespatchReceiptLineID]", Comparison = ComparisonEnum.Equals, FromTable = "[SOPDespatchReceiptLine]", FromColumn = "[SOPDespatchReceiptLineID]" });
                this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[TraceableBinItem]", ToColumn = "[TraceableBinItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[TraceSOPDespRcptLine]", FromColumn = "[TraceableBinItemID]" });
                this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[TraceableItem]", ToColumn = "[TraceableItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[TraceableBinItem]", FromColumn = "[TraceableItemID]" });
                this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[STKTraceItemBatchAttribute]", ToColumn = "[TraceableItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[TraceableItem]", FromColumn = "[TraceableItemID]" });
            }

            // Each clause tests one of the two created times, header or line, against
            // ExportSettings.DateTimeCreated.
            this._newWhere = new List<WhereClause>
            {
                new WhereClause()
                {
                    Where = new List<Where>()
                    {
                        new Where() { FieldName = "[SOPDespatchReceipt].[DateTimeCreated]", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value= ExportSettings.DateTimeCreated }
                    }
                },
                new WhereClause()
                {
                    Where = new List<Where>()
                    {
                        new Where() { FieldName = "[SOPDespatchReceiptLine].[DateTimeCreated]", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value= ExportSettings.DateTimeCreated }
                    }
                }
            };

            // LiteralValue is true, so ExportSettings.OpLockQueryValue is written into the SQL as
            // it stands instead of being passed as a value.
            this._modifiedWhere = new List<WhereClause>
            {
                new WhereClause()
                {
                    Where = new List<Where>()
                    {
                        new Where() { FieldName = "[SOPDespatchReceipt].[OpLock]", Comparison = ComparisonEnum.NotEquals, LiteralValue = true, Value = ExportSettings.OpLockQueryValue }
                    }
                },
                new WhereClause()
                {
                    Where = new List<Where>()
                    {
                        new Where() { FieldName = "[SOPDespatchReceiptLine].[OpLock]", Comparison = ComparisonEnum.NotEquals, LiteralValue = true, Value = ExportSettings.OpLockQueryValue }
                    }
                }
            };

            // ProcessRow and ProcessNote compare each row only with the one before it. Rows for a
            // receipt must therefore be adjacent, and so must the rows for each line within it.
            // The traceable item ID is the last sort key when trace rows are present.
            this._selectQuery.OrderBy = new List<OrderBy>();

            this._selectQuery.OrderBy.Add(new OrderBy()
            {
                FieldName = "[SOPDespatchReceipt].[DocumentNo]",
                SortOrder = SortingEnum.Ascending
            });

            this._selectQuery.OrderBy.Add(new OrderBy()
            {
                FieldName = "[SOPDespatchReceiptLine].[SOPDespatchReceiptLineID]",
                SortOrder = SortingEnum.Ascending
            });

            if (ExportTraceableItems)
            {
               this._selectQuery.OrderBy.Add(new OrderBy()
                {
                    FieldName = "[TraceableItem].[TraceableItemID]",
                    SortOrder = SortingEnum.Ascending
                });
            }

            (this).RegisterConnectObjectCustomFieldTables<GoodsNote>("SOPDespatchReceiptLine", "SOPOrderReturnLine");
            (this).RegisterConnectObjectCustomFieldTables<DespatchNote>("SOPOrderReturn", "SOPDespatchReceipt");
        }       

        /// <summary>
        /// Called once per result row, in query order. A change of DespatchNo serializes the
        /// finished receipt and clears _batch before a new DespatchNote is started. For example,
        /// rows D1, D1, D2 build one note for D1, and the third row serializes it. The note's Id is
        /// the external ID of the sales order found by order number, not of the receipt.
        /// </summary>
        protected override void ProcessRow(System.Data.SqlClient.SqlDataReader row)
        {
            String documentNumber = row.GetString("DespatchNo");
            String orderNumber = row.GetString("OrderNumber");

            if (_record == null || (_record != null && _record.DocumentNumber != documentNumber) || _record == null)
            {
                if (_record != null)
                {
                    SerializeCurrentRecord();
                    _batch = null;
                }

                _record = new DespatchNote()
                {
                    Id = Truth.GetExternalId(new SalesOrder(), orderNumber, Parent.Id),
                    UniqueId = row.GetString("SOPDespatchReceiptID"),
                    OrderNumber = orderNumber,
                    CustomerOrderNumber = row.GetString("CustomerOrderNumber"),
                    DocumentNumber = documentNumber,
                    GoodsNotes = new GoodsNoteCollection()
                };

                _record.CustomFields = (base.GetCustomFieldCollectionForConnectObject(_record));
            }

            ProcessNote(row);
        }

        /// <summary>
        /// The watermarks are updated on every row before any grouping. For example, an OpLock of
        /// 500 and a LineOpLock of 720 pass 720, and the later of the two created times is passed.
        /// A new GoodsNote is added to the current receipt only when the line ID differs from the
        /// previous row's.
        /// </summary>
        private void ProcessNote(System.Data.SqlClient.SqlDataReader row)
        {
            long opLock = row.GetLong("OpLock");
            long lineOpLock = row.GetLong("LineOpLock");

            UpdateWorkingOpLock(Math.Max(opLock, lineOpLock));

            DateTime dateTimeCreated = row.GetDateTime("DateTimeCreated");
            DateTime lineDateTimeCreated = row.GetDateTime("LineDateTimeCreated");

            UpdateWorkingDateTimeCreated(dateTimeCreated > lineDateTimeCreated ? dateTimeCreated : lineDateTimeCreated);

            String uniqueId = row.GetString("SOPDespatchReceiptLineID");

            if (_note == null || (_note != null && _note.UniqueId != uniqueId) || _note == null)
            {
                _note = new GoodsNote()
                {
                    UniqueId = uniqueId,
                    Date = row.GetDateTime("DespatchDate"),
                    Type = GoodsNoteType.GoodsDespatchedNote,
                    Sku = row.GetString("Sku"),
                    Quantity = row.GetDouble("Quantity")
                };

                // The custom fields come from the tables registered for GoodsNote in Configure.
                _note.CustomFields = (base.GetCustomFieldCollectionForConnectObject(_note));

                _record.GoodsNotes.Add(_note);
            }

            if (ExportTraceableItems)
            {
                ProcessTraceable(row);
            }
        }

        /// <summary>
        /// Builds one Batch per distinct TraceSOPDespRcptLineID and adds it to _note, which
        /// ProcessNote has always set by this point. A TraceableTypeID of 1 becomes Batch and any
        /// other value becomes Serial. Sell-by and use-by dates are stored as text in round-trip
        /// ("o") format. Attribute rows for the same trace line fall through to
        /// ProcessTraceableAttribute, which adds them to the existing batch.
        /// </summary>
        private void ProcessTraceable(System.Data.SqlClient.SqlDataReader row)
        {
            if (!row.IsDBNull(row.GetOrdinal("TraceSOPDespRcptLineID")))
            {
                String uniqueId = row.GetString("TraceSOPDespRcptLineID");

                if (_batch == null || (_batch != null && _batch.UniqueId != uniqueId))
                {
                    _batch = new Batch()
                    {
                        UniqueId = uniqueId,
                        IdentificationNo = row.GetString("IdentificationNo"),
                        Quantity = row.GetDecimal("TraceableQuantity"),
                        Type = row.GetInt("TraceableTypeID") == 1 ? TraceableTypeEnum.Batch : TraceableTypeEnum.Serial
                    };

                    if (!row.IsDBNull(row.GetOrdinal("AdditionalReference")))
                        _batch.Attributes.Add(new Attribute(AlternativeRefAttribute, row.GetString("AdditionalReference")));

                    if (!row.IsDBNull(row.GetOrdinal(SellByAttribute)))
                        _batch.Attributes.Add(new Attribute(SellByAttribute, row.GetDateTime(SellByAttribute).ToString("o")));

                    if (!row.IsDBNull(row.GetOrdinal(UseByAttribute)))
                        _batch.Attributes.Add(new Attribute(UseByAttribute, row.GetDateTime(UseByAttribute).ToString("o")));

                    _note.Batches.BatchCollection.Add(_batch);
                }

                ProcessTraceableAttribute(row);
            }
        }

        /// <summary>
        /// Each attribute row adds its title and value to the current batch. A title the batch
        /// already holds is skipped, so the first value wins. That includes the three titles set in
        /// ProcessTraceable, so a batch attribute called 'SellByDate' is ignored when the sell-by
        /// date was present. A NULL title, from an item with no attributes, adds nothing.
        /// </summary>
        private void ProcessTraceableAttribute(System.Data.SqlClient.SqlDataReader row)
        {
            if (!row.IsDBNull(row.GetOrdinal("TraceableAttributeTitle")))
            {
                String attributeTitle = row.GetString("TraceableAttributeTitle");

                if (!_batch.Attributes.Contains(attributeTitle))
                {
                    _batch.Attributes.Add(new Attribute(attributeTitle, row.GetString("TraceableAttributeValue")));
                }
            }
        }

        /// <summary>
        /// Logs which order the failed record belongs to, using the record that was being
        /// serialized; nothing is logged when there is no log or no record, and the exception
        /// itself is not used.
        /// </summary>
        protected override void CustomProcessSerializeError(Exception exception)
        {
            if (_log != null && _record != null)
            {
                string error = String.Format("Goods despatched note for order {0} with customer order number {1} could not be exported because it contains an invalid character",
                    _record.OrderNumber, _record.CustomerOrderNumber);

                _log.Error(error);
            }
        }
    }
}
