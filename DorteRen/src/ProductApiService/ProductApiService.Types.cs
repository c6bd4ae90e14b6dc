// The ProductApiService service reference's data types that its contract, client and the mapping helper name.
namespace DorteRen.ProductApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class Product
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ItemIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Category { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Subcategory { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Uom { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LongDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Inactive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Serialized { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Manufacturer { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Vendor { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorSku { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Class { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsPhaseProduct { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManufacturerPartNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PriceAttribute { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<Component> BundleComponents { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProductFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ItemIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Category { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SubCategory { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UOM { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Class { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> IsPhaseProduct { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> Inactive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LongDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> Serialized { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Manufacturer { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Vendor { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorSKU { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManufacturerPartNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProductQuantityOnHand
    {
        [DataMember(EmitDefaultValue=false)]
        public int ProductId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int WarehouseBinId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class Component
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SequenceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ParentId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? Quantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProductId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ItemId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HidePrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HideItemId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HideDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HideQuantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Warehouse { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Bin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ItemIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Inactive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Serialized { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ApiCredentials
    {
        [DataMember(EmitDefaultValue=false)]
        public string CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorLoginId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorPassword { get; set; }
    }

    [CollectionDataContract(Namespace="http://velriren.com", ItemName="string")]
    public class ArrayOfString : List<string>
    {
    }
}
