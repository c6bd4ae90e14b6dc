// The Purchasing service reference's data types that its contract, client and the mapping helper name.
namespace DorteRen.PurchasingApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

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

    [DataContract(Namespace="http://velriren.com")]
    [KnownType(typeof(DropShipAddress))]
    public partial class PurchasingCompanyAddress
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string POPhone { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhoneExt { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string StreetLine1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string StreetLine2 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Country { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string State { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Zip { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ContactReference
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FirstName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastName { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CompanyReference
    {
        [DataMember(EmitDefaultValue=false)]
        public int? Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Name { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProductDemand
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ItemIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ItemClass? ProductClass { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyReference VendorCompany { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorSKU { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Manufacturer { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManufacturerPartNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BusinessUnit { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipToWarehouse { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipToWarehouseBin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyReference ShipToCompany { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PurchasingCompanyAddress ShipToCompanyAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ContactReference ShipToContact { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int QuantityCommitted { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int QuantityAlreadyOrdered { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int QuantitySatisfiedByWarehouseStock { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int QuantityToOrder { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int MinimumStockLevelForItem { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ItemDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? UnitPrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? UnitCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ProductPrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ProductCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsBillable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsInvoiced { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsTaxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? IsDropShipped { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? IsSpecialOrdered { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipmentMethod { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TrackingNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InternalNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? CreatedOn { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? UpdatedOn { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ServiceTicketNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Project { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Opportunity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SalesOrderNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? InvoiceId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Agreement { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AgreementId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProductDemandReference
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int VerifyQuantityToOrder { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class PurchaseOrderFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? VendorCompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorCompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? VendorContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? VendorCompanyAddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorOrderNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorInvoiceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? IsDropShipped { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipToWarehouse { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ShipToCompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipToCompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ShipToCompanyAddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? PurchaseDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Total { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? FreightCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ShipDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TrackingNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipmentMethod { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShippingInstructions { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? IsClosed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateClosed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdateBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class PurchaseOrder
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyReference VendorCompany { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ContactReference VendorContact { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PurchasingCompanyAddress VendorCompanyAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsDropShipped { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipToWarehouse { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyReference ShipToCompany { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PurchasingCompanyAddress DropShipAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PoNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime PurchaseDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorOrderNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorInvoiceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingTerms { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal SubTotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal FreightCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Total { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BusinessUnit { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string EnteredBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShipmentMethod { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ShipDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TrackingNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShippingInstructions { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsClosed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateClosed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<PurchaseOrderLineItem> LineItems { get; set; }
    }

}
