// Stands in for the Sage 50 US SDK's inventory items (Sage.Peachtree.API): one record kind with a class
// per item type, with price levels and custom fields named by the company's inventory defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Peachtree.API.Exceptions;

namespace Sage.Peachtree.API
{
    public class ItemPriceLevel
    {
        public short Level { get; set; }
        public string Name { get; set; } = string.Empty;
        public bool Enabled { get; set; } = true;
        public decimal UnitPrice { get; set; }
    }

    public class PriceLevelList : List<ItemPriceLevel>
    {
    }

    public class PriceLevelDefinition
    {
        public short Level { get; set; }
        public string Name { get; set; } = string.Empty;
        public bool Enabled { get; set; } = true;
    }

    public class PriceLevelDefinitionCollection : List<PriceLevelDefinition>
    {
    }

    public enum InventoryItemClass
    {
        NonStockItem = 1,
        StockItem = 2,
        DescriptionOnly = 3,
        AssemblyItem = 4,
        ServiceItem = 5,
        LaborItem = 6,
        ActivityItem = 7,
        ChargeItem = 8,
        MasterStockItem = 9,
        SubStockItem = 10,
        SerializedStockItem = 11,
        SerializedAssemblyItem = 12
    }

    public enum SalesTaxTypeEnum
    {
        Exempt,
        Taxable
    }

    public abstract class InventoryItem : Entity
    {
        internal override string Table { get { return "InventoryItem"; } }
        internal override string StoredId { get { return ID; } }
        internal override Type KeyType { get { return typeof(InventoryItem); } }

        public string ID { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string DescriptionForSales { get; set; } = string.Empty;
        public string DescriptionForPurchases { get; set; } = string.Empty;
        public string PartNumber { get; set; } = string.Empty;
        public string UPC { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public string StockingUnitOfMeasure { get; set; } = string.Empty;
        public bool IsInactive { get; set; }
        public bool SubjectToCommission { get; set; }
        public int SalesTaxType { get; set; } = 1;
        public decimal Weight { get; set; }
        public decimal LastUnitCost { get; set; }
        public string Note { get; set; } = string.Empty;
        public decimal MinimumStock { get; set; }
        public decimal ReorderQuantity { get; set; }
        public CostMethod CostingMethod { get; set; }
        public EntityReference<Account> SalesAccountReference { get; set; }
        public EntityReference<Account> InventoryAccountReference { get; set; }
        public EntityReference<Account> COGSAccountReference { get; set; }
        public EntityReference<Account> SalaryAccountReference { get; set; }
        public EntityReference<Vendor> VendorReference { get; set; }
        public EntityReference<Employee> BuyerReference { get; set; }
        public PriceLevelList PriceLevels { get; set; } = new PriceLevelList();
        public CustomFieldValueCollection CustomFieldValues { get; set; } = new CustomFieldValueCollection();

        /// <summary>The price of the first price level.</summary>
        [NotStored]
        public decimal SalesPrice
        {
            get { return PriceLevels.Count > 0 ? PriceLevels[0].UnitPrice : 0; }
            set { if (PriceLevels.Count > 0) PriceLevels[0].UnitPrice = value; }
        }

        /// <summary>The item's type, by its class.</summary>
        [NotStored]
        public InventoryItemClass Classification
        {
            get { return (InventoryItemClass)Enum.Parse(typeof(InventoryItemClass), GetType().Name == "DescriptionOnlyItem" ? "DescriptionOnly" : GetType().Name); }
        }

        /// <summary>Whether the item's sales tax type is a taxable one.</summary>
        [NotStored]
        public bool IsTaxable
        {
            get { return Company.Defaults.Receivables.SalesTaxTypeDefinitions.Any(t => t.Number == SalesTaxType && t.Taxable); }
        }

        /// <summary>The quantity the transactions up to that date leave on hand: bought in by purchase invoices, sold by sales invoices and receipts, returned by credit memos.</summary>
        public decimal QuantityOnHand(DateTime date)
        {
            if (!IsStocked) return 0;
            decimal quantity = 0;
            foreach (var transaction in Company.Factories.Of<Transaction>().All().Where(t => t.Date <= date))
            {
                int sign = transaction is PurchaseInvoice || transaction is CustomerCreditMemo ? 1 : transaction is SalesInvoice || transaction is Receipt ? -1 : 0;
                quantity += sign * transaction.AllLines.Where(l => l.InventoryItemReference != null && l.InventoryItemReference.Guid == Key.Guid).Sum(l => l.Quantity);
            }
            return quantity;
        }

        /// <summary>The quantity on hand less what open sales orders still have to ship.</summary>
        public decimal QuantityAvailable(DateTime date)
        {
            return QuantityOnHand(date) - Company.Factories.SalesOrderFactory.All().Where(o => !o.IsClosed && o.Date <= date)
                .SelectMany(o => o.SalesOrderLines).Where(l => l.InventoryItemReference != null && l.InventoryItemReference.Guid == Key.Guid).Sum(l => l.Quantity - l.QuantityShipped);
        }

        /// <summary>Items of this kind keep a quantity on hand.</summary>
        internal virtual bool IsStocked { get { return false; } }

        internal override void Initialize()
        {
            foreach (var definition in Company.Defaults.Inventory.PriceLevelDefinitions)
            {
                PriceLevels.Add(new ItemPriceLevel { Level = definition.Level, Name = definition.Name, Enabled = definition.Enabled });
            }
            foreach (var label in Company.Defaults.Inventory.CustomFieldLabels)
            {
                CustomFieldValues.Add(new CustomFieldValue { Key = label });
            }
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            Required(problems, "ID", ID, 20);
            Length(problems, "Description", Description, 30);
            if (!string.IsNullOrEmpty(ID) && Company.OpenStore().All(Table, Company).Cast<InventoryItem>().Any(e => e.Key.Guid != Key.Guid && string.Equals(e.ID, ID, StringComparison.OrdinalIgnoreCase)))
            {
                problems.Add(new ValidationProblem("ID", "The ID '" + ID + "' is already in use."));
            }
            Exists<Account>(problems, "SalesAccountReference", SalesAccountReference, false);
        }
    }

    public class StockItem : InventoryItem { internal override bool IsStocked { get { return true; } } }
    public class NonStockItem : InventoryItem { }
    public class DescriptionOnlyItem : InventoryItem { }
    public class AssemblyItem : InventoryItem { internal override bool IsStocked { get { return true; } } }
    public class ServiceItem : InventoryItem { }
    public class LaborItem : InventoryItem { }
    public class ActivityItem : InventoryItem { }
    public class ChargeItem : InventoryItem { }
    public class MasterStockItem : InventoryItem { }
    public class SubStockItem : InventoryItem
    {
        public string MasterItemID { get; set; } = string.Empty;
        internal override bool IsStocked { get { return true; } }
    }
    public class SerializedStockItem : InventoryItem { internal override bool IsStocked { get { return true; } } }
    public class SerializedAssemblyItem : InventoryItem { internal override bool IsStocked { get { return true; } } }
}
