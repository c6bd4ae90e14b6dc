// Stands in for the COM exporter of Sage 50 US (Interop.PeachwServer): writes the company's items as a PAW
// XML file, the fields of the export field list only, filtered by the filters set on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Sage.Peachtree.API;

namespace Interop.PeachwServer
{
    /// <summary>The exporter's interface, as the type library names it.</summary>
    public interface Export
    {
        void ClearExportFieldList();
        void AddToExportFieldList(short field);
        void SetIncludeHeadersFlag(short flag);
        void SetFileExistsOption(peachwExpFileExistsOpt option);
        void SetFileType(PeachwIEFileType type);
        void SetFilename(string fileName);
        void SetFilterValue(short field, PeachwIEFilterOperation operation, string from, string to);
        void Export();
    }

    public class ExporterClass : ImportExport, Export
    {
        private readonly List<Tuple<short, PeachwIEFilterOperation, string, string>> _filters = new List<Tuple<short, PeachwIEFilterOperation, string, string>>();
        private bool _append;

        internal ExporterClass(Application application, PeachwIEObj type) : base(application, type)
        {
        }

        public void ClearExportFieldList() { Fields.Clear(); }
        public void AddToExportFieldList(short field) { Fields.Add(field); }
        public void SetIncludeHeadersFlag(short flag) { }
        public void SetFileExistsOption(peachwExpFileExistsOpt option) { _append = option == peachwExpFileExistsOpt.PeachwExp_AppendExisting; }

        /// <summary>Filters the export on a filter field (for items: 0 ID, 1 description, 2 active, 3 class, 4 type).</summary>
        public void SetFilterValue(short field, PeachwIEFilterOperation operation, string from, string to)
        {
            _filters.Add(Tuple.Create(field, operation, from, to));
        }

        void Export.Export()
        {
            if (Type != PeachwIEObj.peIEObjItems)
            {
                throw new COMException("Exporting this object group is not supported.");
            }
            if (string.IsNullOrEmpty(FileName))
            {
                throw new COMException("No export file name has been set.");
            }
            if (_append && System.IO.File.Exists(FileName))
            {
                throw new COMException("Appending to an export file is not supported.");
            }
            using (var com = new ComCompany(Application.CompanyPath))
            using (var writer = new XmlTextWriter(FileName, Encoding.GetEncoding("Windows-1252")) { Formatting = Formatting.Indented })
            {
                var company = com.Company;
                var items = company.Factories.InventoryItemFactory.List();
                items.Load();
                writer.WriteStartDocument();
                writer.WriteStartElement("PAW_Items");
                writer.WriteAttributeString("xmlns", "paw", null, "urn:schemas-peachtree-com/paw8.02-datatypes");
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2000/10/XMLSchema-instance");
                foreach (var item in items.Where(i => _filters.All(f => Matches(i, f))))
                {
                    WriteItem(company, writer, item);
                }
                writer.WriteEndDocument();
            }
        }

        private static string FilterValue(InventoryItem item, short field)
        {
            switch (field)
            {
                case 0: return item.ID;
                case 1: return item.Description;
                case 2: return item.IsInactive ? "0" : "1";
                case 3: return ItemImport.ClassOf(item).ToString();
                case 4: return item.Category;
                default: throw new COMException("Unknown item filter field " + field + ".");
            }
        }

        private static bool Matches(InventoryItem item, Tuple<short, PeachwIEFilterOperation, string, string> filter)
        {
            var value = FilterValue(item, filter.Item1) ?? string.Empty;
            var from = filter.Item3 ?? string.Empty;
            switch (filter.Item2)
            {
                case PeachwIEFilterOperation.PeachwIE_All: return true;
                case PeachwIEFilterOperation.PeachwIE_Equal: return from.Split(';').Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
                case PeachwIEFilterOperation.PeachwIE_NotEqualTo: return !from.Split(';').Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
                case PeachwIEFilterOperation.PeachwIE_Range: return string.Compare(value, from, StringComparison.OrdinalIgnoreCase) >= 0 && (string.IsNullOrEmpty(filter.Item4) || string.Compare(value, filter.Item4, StringComparison.OrdinalIgnoreCase) <= 0);
                case PeachwIEFilterOperation.PeachwIE_Mask: return Regex.IsMatch(value, "^" + Regex.Escape(from).Replace("\\?", ".").Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
                default: throw new COMException("Unknown filter operation.");
            }
        }

        private void Field(XmlWriter writer, short field, string name, object value)
        {
            if (!Fields.Contains(field) || value == null) return;
            string text;
            if (value is bool) text = (bool)value ? "TRUE" : "FALSE";
            else if (value is Guid) text = "{" + value.ToString().ToUpper() + "}";
            else text = Convert.ToString(value, CultureInfo.InvariantCulture);
            writer.WriteElementString(name, text);
        }

        private static string AccountId(Company company, EntityReference<Account> reference)
        {
            if (reference == null || reference.IsEmpty) return null;
            return company.Factories.AccountFactory.Load(reference).ID;
        }

        /// <summary>The quantities that open sales and purchase orders hold of the item.</summary>
        private static decimal OnOrder<T>(Company company, InventoryItem item) where T : Transaction
        {
            var list = new Sage.Peachtree.API.Collections.Generic.EntityList<Transaction>(company.Factories.Of<Transaction>());
            list.Load();
            return list.OfType<T>().Where(t => !(t is SalesOrder && ((SalesOrder)(object)t).IsClosed) && !(t is PurchaseOrder && ((PurchaseOrder)(object)t).IsClosed))
                .SelectMany(t => t.AllLines).Where(l => l.InventoryItemReference != null && l.InventoryItemReference.Guid == item.Key.Guid)
                .Sum(l => l.Quantity - (l is SalesOrderLine ? ((SalesOrderLine)l).QuantityShipped : l is PurchaseOrderLine ? ((PurchaseOrderLine)l).QuantityReceived : 0));
        }

        private void WriteItem(Company company, XmlWriter writer, InventoryItem item)
        {
            writer.WriteStartElement("PAW_Item");
            writer.WriteAttributeString("xsi", "type", null, "paw:item");
            Field(writer, 0, "ID", item.ID);
            Field(writer, 1, "Description", item.Description);
            Field(writer, 2, "Class", ItemImport.ClassOf(item));
            Field(writer, 3, "isInactive", item.IsInactive);
            Field(writer, 26, "Subject_to_Commission", item.SubjectToCommission);
            Field(writer, 4, "Description_for_Sales", item.DescriptionForSales);
            Field(writer, 6, "Description_for_Purchases", item.DescriptionForPurchases);
            writer.WriteStartElement("Sales_Prices");
            for (int i = 0; i < item.PriceLevels.Count; i++)
            {
                if (Fields.Contains((short)(7 + i)))
                {
                    writer.WriteStartElement("Sales_Price_Info");
                    writer.WriteAttributeString("Key", (i + 1).ToString());
                    writer.WriteElementString("Sales_Price", item.PriceLevels[i].UnitPrice.ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            // The file numbers tax types and costing methods from 0.
            Field(writer, 24, "Tax_Type", item.SalesTaxType - 1);
            Field(writer, 23, "Last_Unit_Cost", item.LastUnitCost);
            Field(writer, 22, "Costing_Method", item.CostingMethod == CostMethod.None ? (object)null : (int)item.CostingMethod - 1);
            Field(writer, 237, "Note", item.Note);
            Field(writer, 19, "GL_Sales_Account", AccountId(company, item.SalesAccountReference));
            Field(writer, 20, "GL_Inventory_Account", AccountId(company, item.InventoryAccountReference));
            Field(writer, 21, "GL_COGSSalary_Acct", AccountId(company, item.COGSAccountReference));
            Field(writer, 241, "UPC_SKU", item.UPC);
            Field(writer, 18, "Type", item.Category);
            Field(writer, 25, "Location", item.Location);
            Field(writer, 17, "Stocking_UM", item.StockingUnitOfMeasure);
            Field(writer, 242, "Weight", item.Weight);
            Field(writer, 27, "Minimum_Stock", item.MinimumStock);
            Field(writer, 28, "Reorder_Quantity", item.ReorderQuantity);
            if (item.VendorReference != null && !item.VendorReference.IsEmpty)
            {
                Field(writer, 29, "Vendor_ID", company.Factories.VendorFactory.Load(item.VendorReference).ID);
            }
            Field(writer, 240, "GUID", item.Key.Guid);
            writer.WriteStartElement("CustomFields");
            for (int i = 0; i < item.CustomFieldValues.Count && i < 5; i++)
            {
                if (Fields.Contains((short)(30 + i)))
                {
                    writer.WriteStartElement("CustomField");
                    writer.WriteStartElement("Value");
                    writer.WriteAttributeString("Index", (i + 1).ToString());
                    writer.WriteString(item.CustomFieldValues[i].Value);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            Field(writer, 329, "QuantityOnSO", OnOrder<SalesOrder>(company, item));
            Field(writer, 330, "QuantityOnPO", OnOrder<PurchaseOrder>(company, item));
            Field(writer, 238, "QuantityOnHand", item.QuantityOnHand(DateTime.Now));
            Field(writer, 239, "IsTaxable", company.Defaults.Receivables.SalesTaxTypeDefinitions.Any(t => t.Number == item.SalesTaxType && t.Taxable));
            Field(writer, 491, "Part_Number", item.PartNumber);
            writer.WriteEndElement();
        }
    }
}
