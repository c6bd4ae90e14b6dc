/*
 * Two plain data shapes with only auto-properties and no behavior: an agreement addition line and
 * the catalog product it carries, nested as a whole object rather than by id. Almost every field
 * is nullable, so a missing value reads as null instead of a zero or false default, and callers
 * must test HasValue before arithmetic or comparisons. Only the two Id properties are
 * non-nullable, and they default to 0 when unset.
 */
using System;

namespace DorteRen
{
    public class AgreementAddition
    {
        public Int32           Id {get;set;}
        public Int32?           AgreementId { get; set;}
        /// <summary>
        /// The product is held as a full AdditionsProduct object rather than an id, so it is null
        /// until assigned and must be checked before its members are read.
        /// </summary>
        public AdditionsProduct AdditionsProduct { get; set; }
        public Decimal?          Quantity {get;set;}
        public Decimal?          LessIncluded {get;set;}
        public Decimal?          UnitPrice {get;set;}
        public Decimal?          UnitCost {get;set;}
        public DateTime?       EffectiveDate {get;set;}
        public DateTime?        CancelledDate { get; set; }
        public BillCustomer? BillCustomer { get; set; }
        public Boolean?          TaxableFlag {get;set;}
        public String      SerialNumber {get;set;}
        public String      InvoiceDescription {get;set;}
        public Boolean?          PurchaseItemFlag {get;set;}
        public Boolean?          SpecialOrderFlag {get;set;}
        public String      Description {get;set;}
        public Decimal?          BilledQuantity { get; set; }
        public String      UOM {get;set;}
        public Decimal?          ExtPrice {get;set;}
        public Decimal?          ExtCost {get;set;}
        public Decimal?          Margin {get;set;}
        public String      UpdatedBy{get;set;}
        public DateTime?       LastUpdate {get;set;}
    }

    /// <summary>
    /// Only Id is non-nullable here; every other member reads null until it is set.
    /// </summary>
    public class AdditionsProduct
    {
        public Int32           Id {get;set;}
        public String      ItemIdentifier {get;set;}
        public string      Description {get;set;}
        public Int32?           ProductTypeId {get;set;}
        public Int32?           CategoryId {get;set;}
        public Int32?           SubcategoryId {get;set;}
        public Int32?           UomId {get;set;}
        public Decimal?          Cost {get;set;}
        public Decimal?          Price {get;set;}
        public Boolean?          Taxable {get;set;}
        public string      LongDescription {get;set;}
        public Boolean?          Inactive {get;set;}
        public Boolean?          Serialized {get;set;}
        public Boolean?          ApplyCostBySerialNumber {get;set;}
        public Int32?           ManufacturerId {get;set;}
        public String      ManufacturerPartNumber {get;set;}
        public Int32?           VendorId {get;set;}
        public String      VendorSku {get;set;}
        public ProductClass? ProductClass { get; set; }
        public PriceAttribute? PriceAttribute { get; set; }
        public Int32?            MinimumStock {get;set;}
    }
}
