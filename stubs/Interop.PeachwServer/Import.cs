// Stands in for the COM importer of Sage 50 US (Interop.PeachwServer): reads a PAW XML file and adds or
// updates the records in the company's store, checking them as the accounts program does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Sage.Peachtree.API;

namespace Interop.PeachwServer
{
    public class Import : ImportExport
    {
        internal Import(Application application, PeachwIEObj type) : base(application, type)
        {
        }

        public void ClearImportFieldList() { Fields.Clear(); }
        public void AddToImportFieldList(short field) { Fields.Add(field); }
        public void SetFileIncludesHeadersFlag(short flag) { }

        /// <summary>Imports the file; the Guids of the records it added or updated come back in braces.</summary>
        public void ImportAndReturnGUIDs(out string[] guids)
        {
            if (Type != PeachwIEObj.peIEObjItems)
            {
                throw new COMException("Importing this object group is not supported.");
            }
            var result = new List<string>();
            using (var com = new ComCompany(Application.CompanyPath))
            {
                var company = com.Company;
                foreach (var element in XDocument.Load(FileName).Root.Elements("PAW_Item"))
                {
                    result.Add("{" + ItemImport.Save(company, element, Fields).ToString().ToUpper() + "}");
                }
            }
            guids = result.ToArray();
        }
    }

    /// <summary>Writes a PAW_Item element into an inventory item.</summary>
    internal static class ItemImport
    {
        private static readonly Type[] Classes =
        {
            typeof(NonStockItem), typeof(StockItem), typeof(DescriptionOnlyItem), typeof(AssemblyItem), typeof(ServiceItem), typeof(LaborItem),
            typeof(ActivityItem), typeof(ChargeItem), typeof(MasterStockItem), typeof(SubStockItem), typeof(SerializedStockItem), typeof(SerializedAssemblyItem)
        };

        internal static int ClassOf(InventoryItem item)
        {
            return Array.IndexOf(Classes, item.GetType());
        }

        private static string Text(XElement element, string name)
        {
            var child = element.Element(name);
            return child == null ? null : child.Value;
        }

        private static decimal? Number(XElement element, string name)
        {
            var text = Text(element, name);
            return string.IsNullOrEmpty(text) ? (decimal?)null : decimal.Parse(text.Replace(",", string.Empty), CultureInfo.InvariantCulture);
        }

        private static EntityReference<Account> Account(Company company, string id, string field)
        {
            if (string.IsNullOrEmpty(id)) return null;
            var list = company.Factories.AccountFactory.List();
            list.Load();
            var account = list.FirstOrDefault(a => string.Equals(a.ID, id, StringComparison.OrdinalIgnoreCase));
            if (account == null)
            {
                throw new COMException("Unable to import: the " + field + " '" + id + "' is not an account of the company.");
            }
            return (EntityReference<Account>)account.Key;
        }

        internal static Guid Save(Company company, XElement element, List<short> fields)
        {
            var id = Text(element, "ID");
            if (string.IsNullOrEmpty(id))
            {
                throw new COMException("Unable to import: an item has no ID.");
            }
            var list = company.Factories.InventoryItemFactory.List();
            list.Load();
            // An item is found by its GUID when the file gives one, else by its ID.
            var guid = Text(element, "GUID");
            var item = string.IsNullOrEmpty(guid) ? list.FirstOrDefault(i => string.Equals(i.ID, id, StringComparison.OrdinalIgnoreCase))
                : list.FirstOrDefault(i => i.Key.Guid == Guid.Parse(guid.Trim('{', '}')));
            if (item == null && !string.IsNullOrEmpty(guid))
            {
                throw new COMException("Unable to import: no item has the GUID " + guid + ".");
            }
            var itemClass = Text(element, "Class");
            if (item == null)
            {
                var type = string.IsNullOrEmpty(itemClass) ? typeof(StockItem) : Classes.ElementAtOrDefault(int.Parse(itemClass));
                if (type == null)
                {
                    throw new COMException("Unable to import: '" + itemClass + "' is not an item class.");
                }
                item = (InventoryItem)typeof(Sage.Peachtree.API.Factories.InventoryItemFactory).GetMethod("Create", Type.EmptyTypes).MakeGenericMethod(type).Invoke(company.Factories.InventoryItemFactory, null);
                item.ID = id;
            }
            else if (!string.IsNullOrEmpty(itemClass) && int.Parse(itemClass) != ClassOf(item))
            {
                throw new COMException("Unable to import: the class of the item '" + id + "' cannot be changed.");
            }

            item.Description = Text(element, "Description") ?? item.Description;
            item.DescriptionForSales = Text(element, "Description_for_Sales") ?? item.DescriptionForSales;
            item.DescriptionForPurchases = Text(element, "Description_for_Purchases") ?? item.DescriptionForPurchases;
            item.IsInactive = Text(element, "isInactive") == null ? item.IsInactive : Text(element, "isInactive").ToUpper() == "TRUE";
            item.SubjectToCommission = Text(element, "Subject_to_Commission") == null ? item.SubjectToCommission : Text(element, "Subject_to_Commission").ToUpper() == "TRUE";
            item.Category = Text(element, "Type") ?? item.Category;
            item.Location = Text(element, "Location") ?? item.Location;
            item.StockingUnitOfMeasure = Text(element, "Stocking_UM") ?? item.StockingUnitOfMeasure;
            item.UPC = Text(element, "UPC_SKU") ?? item.UPC;
            item.PartNumber = Text(element, "Part_Number") ?? item.PartNumber;
            item.Weight = Number(element, "Weight") ?? item.Weight;
            item.LastUnitCost = Number(element, "Last_Unit_Cost") ?? item.LastUnitCost;
            item.MinimumStock = Number(element, "Minimum_Stock") ?? item.MinimumStock;
            item.ReorderQuantity = Number(element, "Reorder_Quantity") ?? item.ReorderQuantity;
            item.Note = Text(element, "Note") ?? item.Note;
            // The file numbers tax types and costing methods from 0.
            item.SalesTaxType = Number(element, "Tax_Type").HasValue ? (int)Number(element, "Tax_Type").Value + 1 : item.SalesTaxType;
            if (Text(element, "Costing_Method") != null) item.CostingMethod = (CostMethod)(int.Parse(Text(element, "Costing_Method")) + 1);
            item.SalesAccountReference = Account(company, Text(element, "GL_Sales_Account"), "GL_Sales_Account") ?? item.SalesAccountReference;
            item.InventoryAccountReference = Account(company, Text(element, "GL_Inventory_Account"), "GL_Inventory_Account") ?? item.InventoryAccountReference;
            item.COGSAccountReference = Account(company, Text(element, "GL_COGSSalary_Acct"), "GL_COGSSalary_Acct") ?? item.COGSAccountReference;
            var vendorId = Text(element, "Vendor_ID");
            if (!string.IsNullOrEmpty(vendorId))
            {
                var vendors = company.Factories.VendorFactory.List();
                vendors.Load();
                var vendor = vendors.FirstOrDefault(v => string.Equals(v.ID, vendorId, StringComparison.OrdinalIgnoreCase));
                if (vendor == null)
                {
                    throw new COMException("Unable to import: the vendor '" + vendorId + "' does not exist.");
                }
                item.VendorReference = (EntityReference<Vendor>)vendor.Key;
            }
            var prices = element.Element("Sales_Prices");
            if (prices != null)
            {
                foreach (var info in prices.Elements("Sales_Price_Info"))
                {
                    int level = int.Parse((string)info.Attribute("Key"));
                    var price = Number(info, "Sales_Price");
                    if (price.HasValue && level >= 1 && level <= item.PriceLevels.Count)
                    {
                        item.PriceLevels[level - 1].UnitPrice = price.Value;
                    }
                }
            }
            var customFields = element.Element("CustomFields");
            if (customFields != null)
            {
                foreach (var value in customFields.Elements("CustomField").Select(c => c.Element("Value")).Where(v => v != null))
                {
                    int index = int.Parse((string)value.Attribute("Index"));
                    if (index >= 1 && index <= item.CustomFieldValues.Count)
                    {
                        item.CustomFieldValues[index - 1].Value = value.Value;
                    }
                }
            }
            item.Validate();
            item.Save();
            return item.Key.Guid;
        }
    }

    /// <summary>A session of the SDK on the company the application opened, for the importers and exporters.</summary>
    internal class ComCompany : IDisposable
    {
        private readonly PeachtreeSession _session;

        public Company Company { get; private set; }

        internal ComCompany(string path)
        {
            _session = new PeachtreeSession();
            _session.Begin("Interop.PeachwServer");
            Company = _session.OpenTrusted(path);
        }

        public void Dispose()
        {
            _session.End();
        }
    }
}
