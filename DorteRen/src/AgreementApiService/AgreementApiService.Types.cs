// The AgreementApiService service reference's data types that its contract, client and the mapping helper name;
// no code names the members of the
// enumerations but BillableOptions', so the others hold only None, as their local counterparts do.
namespace DorteRen.AgreementApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementWorkTypeExclusion
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> WorkTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> AddAllWorkTypes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> RemoveAllWorkTypes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementWorkRoleExclusion
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> WorkRoleId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> AddAllWorkRoles { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> RemoveAllWorkRoles { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementExclusionFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> WorkRoleId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> WorkTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementBoardDefaultFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int BoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> ServiceTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> DefaultFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementBoardDefault
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> BoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> ServiceTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> DefaultFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementAdditionFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> ProductId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> Quantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> LessIncluded { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> UnitPrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> UnitCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CancelledDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> BilledQuantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> ExtPrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> ExtCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> Margin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> PurchaseItemFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> SpecialOrderFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementAddition
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public AdditionsProduct AdditionsProduct { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Quantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? LessIncluded { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? UnitPrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? UnitCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? CancelledDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public BillCustomer? BillCustomer { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? TaxableFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String InvoiceDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? PurchaseItemFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? SpecialOrderFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? BilledQuantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UOM { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? ExtPrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? ExtCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Margin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AdditionsProduct
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ItemIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ProductTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? CategoryId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? SubcategoryId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? UomId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LongDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Inactive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Serialized { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? ApplyCostBySerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ManufacturerId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ManufacturerPartNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? VendorId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String VendorSku { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ProductClass? ProductClass { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PriceAttribute? PriceAttribute { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? MinimumStock { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementAdjustment
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? AdjustmentAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime LastUpdate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementWorkRole
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? WorkRoleId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public RateType? RateType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Rate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? LimitTo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndingDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime LastUpdate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementWorkType
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? WorkTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public RateType? RateType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Rate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndingDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public BillableOptions? BillTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursMin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursMax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime LastUpdate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementWorkTypeFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? WorkTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Rate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndingDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursMin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursMax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime LastUpdate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementWorkRoleFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? WorkRoleId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Rate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? LimitTo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndingDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime LastUpdate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementAdjustmentFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? AdjustmentAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EffectiveDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime LastUpdate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }
    }

    public enum BillableOptions
    {
        Billable,
        DoNotBill,
        NoCharge,
        NoDefault,
    }

    public enum PeriodType
    {
        None,
    }

    public enum InvoicingCycle
    {
        None,
    }

    public enum EmployeeCompRate
    {
        None,
    }

    public enum EmployeeCompNotExceed
    {
        None,
    }

    public enum ApplicationUnits
    {
        None,
    }

    public enum RateType
    {
        None,
    }

    public enum ProductClass
    {
        None,
    }

    public enum PriceAttribute
    {
        None,
    }

    public enum BillCustomer
    {
        None,
    }
}
