/*
 * Models an inventory item for XML exchange: identifiers, type, descriptions, category, tax
 * settings, price and quantities, account and vendor references, costing data, stock limits,
 * custom fields and price levels. The ShouldSerialize methods follow XmlSerializer's public bool
 * ShouldSerialize{Property}() convention. Each one lets its optional property be written only when
 * it holds a value, and leaves it out of the output otherwise. HasErrors adds the custom fields'
 * state to the base flag. GetHashCode sums hashes of the item's fields, mapping nulls to empty
 * strings, false or zero first.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Inventory : BaseObject
    {
        #region Properties
        public string Id { get; set; }
        public int? RecordNumber { get; set; }
        public string PartNumber { get; set; }
        public InventoryTypeEnum Type { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string Note { get; set; }
        public bool? IsInactive { get; set; }
        public bool? IsTaxable { get; set; }
        public int? SalesTaxType { get; set; }
        public decimal? SalePrice { get; set; }
        public decimal? QtyAvailable { get; set; }
        public decimal? QtyOnHand { get; set; }
        public BaseObjectList<CustomField> CustomFields { get; set; }
        public string DescriptionForSales { get; set; }
        public string DescriptionForPurchases { get; set; }
        public string BuyerReference { get; set; }
        public string COGSAccountReference { get; set; }
        public string Location { get; set; }
        public string StockingUnitOfMeasure { get; set; }
        public string SalaryAccountReference { get; set; }
        public string SalesAccountReference { get; set; }
        public bool? SubjectToCommission { get; set; }
        public string UPC { get; set; }
        public string VendorReference { get; set; }
        public decimal? Weight { get; set; }
        public InventoryCostingMethodEnum? CostingMethod { get; set; }
        public decimal? LastUnitCost { get; set; }
        public string InventoryAccountReference { get; set; }
        public decimal? MinimumStock { get; set; }
        public decimal? ReorderQuantity { get; set; }
        public string MasterItemID { get; set; }
        public DateTime? LastSavedAt { get; set; }
        public BaseObjectList<PriceLevel> PriceLevels { get; set; }
        #endregion

        /// <summary>
        /// Only CustomFields gets an empty list here. PriceLevels starts null, so code that reads
        /// it must check for null.
        /// </summary>
        public Inventory()
        {
            CustomFields = new BaseObjectList<CustomField>();
        }

        #region Serializer Methods

        /// <summary>
        ///     Does not serialize the field RecordNumber if the property value is null.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeRecordNumber()
        {
            return this.RecordNumber.HasValue;
        }

        /// <summary>
        /// The check is for null only. An empty string still passes and is written as an empty
        /// element.
        /// </summary>
        public bool ShouldSerializeDescriptionForPurchases()
        {
            return this.DescriptionForPurchases != null;
        }

        /// <summary>
        /// Like the other string checks in this region, a null reference omits the element, and any
        /// non-null value, even an empty one, keeps it.
        /// </summary>
        public bool ShouldSerializeBuyerReference()
        {
            return this.BuyerReference != null;
        }

        public bool ShouldSerializeCOGSAccountReference()
        {
            return this.COGSAccountReference != null;
        }

        public bool ShouldSerializeLocation()
        {
            return this.Location != null;
        }

        public bool ShouldSerializeSalaryAccountReference()
        {
            return this.SalaryAccountReference != null;
        }

        public bool ShouldSerializeSalesAccountReference()
        {
            return this.SalesAccountReference != null;
        }

        /// <summary>
        /// The check uses HasValue, so a stored false is still written and only an unset value is
        /// dropped.
        /// </summary>
        public bool ShouldSerializeSubjectToCommission()
        {
            return this.SubjectToCommission.HasValue;
        }

        public bool ShouldSerializeUPC()
        {
            return this.UPC != null;
        }

        public bool ShouldSerializeVendorReference()
        {
            return this.VendorReference != null;
        }
        /// <summary>
        /// A weight of 0 is still written; only an unset weight is skipped.
        /// </summary>
        public bool ShouldSerializeWeight()
        {
            return this.Weight.HasValue;
        }

        /// <summary>
        /// A set costing method is written even when it is the enum member numbered 0, and only
        /// null is omitted.
        /// </summary>
        public bool ShouldSerializeCostingMethod()
        {
            return this.CostingMethod.HasValue;
        }

        public bool ShouldSerializeInventoryAccountReference()
        {
           return this.InventoryAccountReference != null;
        }

        /// <summary>
        /// MinimumStock and ReorderQuantity follow the same rule, so a value of 0 is written and
        /// null is omitted.
        /// </summary>
        public bool ShouldSerializeMinimumStock()
        {
            return this.MinimumStock.HasValue;
        }

        public bool ShouldSerializeReorderQuantity()
        {
            return this.ReorderQuantity.HasValue;
        }

        /// <summary>
        /// An empty MasterItemID is still written, because only null suppresses it.
        /// </summary>
        public bool ShouldSerializeMasterItemID()
        {
            return this.MasterItemID != null;
        }
        #endregion
        #region Address Methods
        public override bool HasErrors
        {
            get
            {
                // A null CustomFields list is treated as having no errors, and the base flag is
                // checked first.
                return base.HasErrors ||
                    (this.CustomFields != null && this.CustomFields.HasErrors());
            }
        }

        public override int GetHashCode()
        {
            // Each term maps null to a neutral value before hashing. For example, a null Weight
            // becomes 0m and adds 0m.GetHashCode(), which is exactly what a Weight of 0 adds, and
            // an unset SalesTaxType likewise matches 0. CustomFields adds the list's own hash, or
            // 0 when the list is null.
            return base.GetHashCode() + (Id ?? string.Empty).GetHashCode()
                + (PartNumber ?? string.Empty).GetHashCode()
                + Type.GetHashCode()
                + (Description ?? string.Empty).GetHashCode()
                + (Category ?? string.Empty).GetHashCode()
                + (Note ?? string.Empty).GetHashCode()
                + (IsInactive ?? false).GetHashCode()
                + (IsTaxable ?? false).GetHashCode()
                + (SalesTaxType ?? 0).GetHashCode()
                + (CustomFields != null ? CustomFields.GetHashCode() : 0)
                + (DescriptionForSales ?? string.Empty).GetHashCode()
                + (DescriptionForPurchases ?? string.Empty).GetHashCode()
                + (BuyerReference ?? string.Empty).GetHashCode()
                + (COGSAccountReference ?? string.Empty).GetHashCode()
                + (Location ?? string.Empty).GetHashCode()
                + (SalaryAccountReference ?? string.Empty).GetHashCode()
                + (SalesAccountReference ?? string.Empty).GetHashCode()
                + (SubjectToCommission ?? false).GetHashCode()
                + (UPC ?? string.Empty).GetHashCode()
                + (VendorReference ?? string.Empty).GetHashCode()
                + (Weight ?? 0).GetHashCode()
                + (CostingMethod ?? 0).GetHashCode()
                + (InventoryAccountReference ?? string.Empty).GetHashCode()
                + (MinimumStock ?? 0).GetHashCode()
                + (ReorderQuantity ?? 0).GetHashCode()
                + (MasterItemID ?? string.Empty).GetHashCode();
        }
        #endregion
    }
}
