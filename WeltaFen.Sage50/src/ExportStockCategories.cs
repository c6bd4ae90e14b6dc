/*
 * Exports stock categories as ProductGroup records. Configure selects the number and name from
 * STOCK_CAT, skipping unnamed categories and ordering by number. ProcessRow turns each row into
 * one record, serializing the previous record first. Every run is a full export.
 */
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace WeltaFen.Sage50
{
	[Serializable]
	[Task("Export Stock Categories", "Workflow")]
	[HelpLink("sage-50-uk/export-stock-categories.html")]
    public class ExportStockCategories : BaseExportTask<WeltaFen.Objects.ProductGroup>
	{
		public ExportStockCategories()
            : base("ProductGroups", "stock_categories", null)
        {	
            this.Name = "Export Stock Categories";
		}

		protected override void Configure()
		{
			this._modifiedWhere = new List<WhereClause>();

			this._selectQuery = new SelectQuery();

			this._selectQuery.Columns.Add("STOCK_CAT.NUMBER");
			this._selectQuery.Columns.Add("STOCK_CAT.NAME");

            this._selectQuery.Tables.Add("STOCK_CAT");

            // Rows whose NAME equals the empty string are left out.
            this._selectQuery.WhereClause.Add(new WhereClause());
            this._selectQuery.WhereClause[0].Where.Add(new Where()
            {
                FieldName = "STOCK_CAT.NAME",
                Comparison = ComparisonEnum.NotEquals,
                Value = string.Empty
            });

            this._selectQuery.OrderBy.Add(new OrderBy()
            {
                FieldName = "STOCK_CAT.NUMBER",
                SortOrder = SortingEnum.Ascending
            });

            RegisterConnectObjectCustomFieldTables<ProductGroup>(new string[] { "STOCK_CAT" });
            
			// Any other export type is switched to All, since no modified date or exported flag is
			// tracked.
			if (this.ExportSettings.ExportType != ExportTypeEnum.All)
			{
				this._log.Debug("The Export Stock Categories task only supports exporting all records");
				this.ExportSettings.ExportType = ExportTypeEnum.All;
			}
		}

		protected override void ProcessRow(OdbcDataReader row)
		{
			// Each row is its own record, so the previous record is serialized before it is
			// replaced.
			this.SerializeRecord();

			this._record = new ProductGroup();

			this._record.UniqueId = this.GetUniqueId(row);
			// NUMBER is read twice: as text for UniqueId and as an integer for Reference.
			this._record.Reference = row.GetInt("NUMBER");
			this._record.Name = row.GetString("NAME");

			this._record.CustomFields = this.GetCustomFieldCollectionForConnectObject(this._record);
		}

		protected override string GetUniqueId(OdbcDataReader row)
		{
			return row.GetString("NUMBER");
		}

		/// <summary>
		/// Minimum dates, every row counting as new and a MarkRecordAsExported that does nothing
		/// mean each run exports all named categories again.
		/// </summary>
		protected override DateTime GetModifiedDate(OdbcDataReader row)
		{
			return DateTime.MinValue;
		}

		protected override bool IsRecordNew(OdbcDataReader row)
		{
			return true;
		}
		protected override void MarkRecordAsExported()
		{
			
		}
	}
}
