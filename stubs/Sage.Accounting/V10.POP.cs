// Stand-in for the Sage 200 SDK (Sage.Accounting): the purchase order lines and the matching of a purchase
// invoice to the goods received, as the v10 purchase invoice import calls them, written from its callers over
// the company store. An order's lines are its POPOrderReturnLine rows; the invoice items are the order lines
// of the supplier with received quantity not yet invoiced, each with the receipt lines (GRN lines) it can be
// matched to; posting the selected items writes the invoice and the invoiced quantities of the order and
// receipt lines.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public partial class PersistentPOPOrderReturnLine
	{
		/// <summary>The line's key.</summary>
		public DbKey POPOrderReturnLine => PrimaryKey;
	}
}

namespace Sage.Accounting.Details
{
	public partial class Lines
	{
		/// <summary>The lines of a document are rows of its own line table (an order's POPOrderReturnLine rows), when that class is a line.</summary>
		protected override Type ItemType
		{
			get
			{
				for (Type owner = Owner?.GetType(); owner != null && owner != typeof(PersistentObject); owner = owner.BaseType)
				{
					Type lineType = owner.Assembly.GetType(owner.FullName + "Line");
					if (lineType != null && typeof(Line).IsAssignableFrom(lineType))
						return lineType;
				}
				return typeof(Line);
			}
		}

		/// <summary>A line is of the kind its line type names ("StandardItem" is a POPStandardItemLine of an order), when that class is one of the document's lines.</summary>
		protected override Type ItemTypeOf(StoreRow row)
		{
			Type lineType = ItemType;
			object typeKey = Query.Value(row, "LineTypeID");
			LineType type = typeKey == null ? null : PersistentObject.Fetch<LineType>(Store, Convert.ToInt64(typeKey));
			if (type == null || Owner == null)
				return lineType;
			string prefix = Owner.GetType().Name.Substring(0, 3);
			Type kind = Owner.GetType().Assembly.GetType(Owner.GetType().Namespace + "." + prefix + type.Name.Replace(" ", "") + "Line");
			return kind != null && lineType.IsAssignableFrom(kind) ? kind : lineType;
		}
	}
}

namespace Sage.Accounting.POP
{
	/// <summary>
	/// An order's or line's analysis codes, as a trader's: the mappings kept for its table (rows of
	/// AnalysisCodeMapping naming it in EntityTable), each writing its value to the column the mapping names.
	/// </summary>
	public partial class POPOrderReturn : Sage.Accounting.Common.IAnalysisCodedEntity
	{
		public List<Sage.Accounting.Common.AnalysisCodeMapping> AnalysisCodeMappings => AnalysisCoding.MappingsOf(this);
		public void SetAnalysisValueByPropertyName(object propertyName, object value) => AnalysisCoding.SetValue(this, propertyName, value);
	}

	public partial class POPOrderReturnLine : Sage.Accounting.Common.IAnalysisCodedEntity
	{
		public List<Sage.Accounting.Common.AnalysisCodeMapping> AnalysisCodeMappings => AnalysisCoding.MappingsOf(this);
		public void SetAnalysisValueByPropertyName(object propertyName, object value) => AnalysisCoding.SetValue(this, propertyName, value);
	}

	internal static class AnalysisCoding
	{
		public static List<Sage.Accounting.Common.AnalysisCodeMapping> MappingsOf(PersistentObject entity)
		{
			string table = entity.TableName;
			return new Sage.Accounting.Common.AnalysisCodeMappings().Where(m => string.Equals(Convert.ToString(m.GetValue("EntityTable")), table, StringComparison.OrdinalIgnoreCase)).ToList();
		}

		/// <summary>Sets the column of a mapping of the entity (one that no mapping names is refused).</summary>
		public static void SetValue(PersistentObject entity, object propertyName, object value)
		{
			string column = Convert.ToString(propertyName);
			if (!MappingsOf(entity).Any(m => m.PropertyName == column))
				throw new ArgumentException("The " + entity.TableName + " has no analysis code " + column + ".");
			entity.Row[column] = value;
		}
	}

	public partial class POPMatchInvCredCoordinator
	{
		private readonly List<StoreRow> _itemRows = new List<StoreRow>();

		/// <summary>
		/// The items that can be invoiced (or credited) for the supplier: a row of POPInvCredItem for each
		/// line of the supplier's orders (or returns) with received quantity not yet invoiced, kept while
		/// the coordinator is open.
		/// </summary>
		public void PopulateInvCredItems()
		{
			if (Supplier == null)
				throw new InvalidOperationException("The supplier to invoice has not been set.");
			CompanyStore store = CompanyStore.Active;
			POPLedger = POPLedger ?? new POPLedger();
			if (POPLedger.Setting == null)
				POPLedger.Setting = PersistentObject.Single<Sage.Accounting.SOP.SOPSetting>();
			RemoveItemRows();
			string supplierColumn = Supplier.KeyColumn;
			foreach (StoreRow order in store.Table("POPOrderReturn").Where(r => r.ContainsKey(supplierColumn) && Convert.ToInt64(r[supplierColumn] ?? 0L) == Supplier.KeyValue).ToList())
			{
				foreach (StoreRow line in store.Table("POPOrderReturnLine").Where(r => Convert.ToInt64(r["POPOrderReturnID"] ?? 0L) == Convert.ToInt64(order["POPOrderReturnID"])).ToList())
				{
					decimal received = Convert.ToDecimal(line.ContainsKey("ReceiptReturnQuantity") ? line["ReceiptReturnQuantity"] ?? 0m : 0m);
					decimal invoiced = Convert.ToDecimal(line.ContainsKey("InvoiceCreditQuantity") ? line["InvoiceCreditQuantity"] ?? 0m : 0m);
					if (received <= invoiced)
						continue;
					StoreRow item = new StoreRow
					{
						["DocumentNo"] = order.ContainsKey("DocumentNo") ? order["DocumentNo"] : null,
						["POPOrderReturnLineID"] = line["POPOrderReturnLineID"],
					};
					store.Insert("POPInvCredItem", item);
					_itemRows.Add(item);
				}
			}
			InvCredItems = new POPInvCredItems();
		}

		public void Dispose() => RemoveItemRows();

		private void RemoveItemRows()
		{
			if (_itemRows.Count == 0)
				return;
			foreach (StoreRow row in _itemRows)
				CompanyStore.Active.Table("POPInvCredItem").Remove(row);
			_itemRows.Clear();
			CompanyStore.Active.Save();
		}

		/// <summary>Writes the invoiced quantities of the selected items and of their selected receipt lines.</summary>
		private void PostInvoicedQuantities()
		{
			foreach (POPInvCredItem item in InvCredItems.Where(i => i.IsSelected))
			{
				POPOrderReturnLine line = item.POPOrderReturnLine;
				line.InvoiceCreditQuantity += item.LineUnitQuantity;
				line.Update();
				foreach (POPMatchInvCredGRNLine grn in item.GRNLines.Where(g => g.IsSelected))
				{
					POPReceiptReturnLine receipt = PersistentObject.Fetch<POPReceiptReturnLine>(grn.POPReceiptReturnLineID);
					receipt.InvoiceCreditQuantity += grn.LineUnitQuantity;
					receipt.Update();
				}
			}
		}
	}

	public partial class POPInvCredItem
	{
		private List<POPMatchInvCredGRNLine> _grnLines;

		/// <summary>The receipt lines of the item's order line that are not fully invoiced.</summary>
		public List<POPMatchInvCredGRNLine> GRNLines
		{
			get
			{
				if (_grnLines == null)
				{
					_grnLines = new List<POPMatchInvCredGRNLine>();
					foreach (StoreRow row in Store.Table("POPReceiptReturnLine").Where(r => Convert.ToInt64(r["POPOrderReturnLineID"] ?? 0L) == Convert.ToInt64(GetValue("POPOrderReturnLineID") ?? 0L)))
					{
						decimal open = Convert.ToDecimal(row["ReceiptReturnQuantity"] ?? 0m) - Convert.ToDecimal(row.ContainsKey("InvoiceCreditQuantity") ? row["InvoiceCreditQuantity"] ?? 0m : 0m);
						if (open > 0)
							_grnLines.Add(new POPMatchInvCredGRNLine { POPReceiptReturnLineID = Convert.ToInt64(row["POPReceiptReturnLineID"]) });
					}
				}
				return _grnLines;
			}
		}
	}
}
