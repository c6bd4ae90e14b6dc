/*
 * Converts agreement records between the SDK's own model types and the agreement web service's
 * types, one method per type and direction. GetLocal methods read a service object and build a new
 * SDK object; GetApi methods read an SDK object and build a new service object. Every method
 * returns null for null input and copies matching properties one by one. Enum properties are
 * converted through GetEnumValue using the value's text form. The addition mappers pass their
 * nested product to the product mappers, and none of these methods reads or writes a field of the
 * class, so they can be called in any order.
 */
using DorteRen.AgreementApiService;

namespace DorteRen
{
    /// <summary>
    /// Helper class for doing conversions between SDK object types (models) and VelriRen API object types (DorteRen.AgreementApiService.XXXXXX)
    /// </summary>
    internal partial class MappingHelper
    {
        /// <summary>
        /// Builds a new SDK Agreement from a service Agreement. Plain values are assigned directly.
        /// Each nullable enum property is converted only when it has a value, so a null service
        /// enum leaves the SDK property as the new object's constructor set it. Nothing copies
        /// properties automatically, so a property added to either Agreement type needs its own
        /// line here or it is silently dropped.
        /// </summary>
        internal Agreement GetLocalAgreement(DorteRen.AgreementApiService.Agreement agreement)
        {
            // A null service agreement gives a null result, not an empty Agreement, so callers
            // must check the return value before using it.
            if (agreement == null)
            {
                return null;
            }
            // The target is always a fresh object; the incoming service agreement is only read and
            // never changed by this method.
            var result = new Agreement();
            result.Id = agreement.Id;
            result.AgreementTypeId = agreement.AgreementTypeId;
            result.AgreementName = agreement.AgreementName;
            result.ParentAgreementId = agreement.ParentAgreementId;
            result.CompanyId = agreement.CompanyId;
            result.ContactId = agreement.ContactId;
            result.CustomerPO = agreement.CustomerPO;
            result.LocationId = agreement.LocationId;
            result.DepartmentId = agreement.DepartmentId;
            result.RestrictLocationFlag = agreement.RestrictLocationFlag;
            result.RestrictDepartmentFlag = agreement.RestrictDepartmentFlag;
            result.StartDate = agreement.StartDate;
            result.EndDate = agreement.EndDate;
            result.NoEndingDateFlag = agreement.NoEndingDateFlag;
            result.OpportunityId = agreement.OpportunityId;
            result.CancelledFlag = agreement.CancelledFlag;
            result.DateCancelled = agreement.DateCancelled;
            result.ReasonCancelled = agreement.ReasonCancelled;
            result.SlaId = agreement.SlaId;
            result.SubContractCompanyId = agreement.SubContractCompanyId;
            result.SubContractContactId = agreement.SubContractContactId;
            result.WorkOrder = agreement.WorkOrder;
            result.InternalNotes = agreement.InternalNotes;
            // Nullable enums cross over by name, not by number. For example, a value whose member
            // is named Hours reaches GetEnumValue as the text "Hours", and the SDK
            // ApplicationUnits member of that name is requested. Renaming a member in either enum
            // changes what this line receives. A numeric value with no named member arrives as
            // digits, such as "7".
            if (agreement.ApplicationUnits.HasValue)
            {
                // The HasValue guard means GetEnumValue is only ever called with text from a real
                // value.
                result.ApplicationUnits = GetEnumValue<ApplicationUnits>(agreement.ApplicationUnits.ToString());
            }
            result.ApplicationLimit = agreement.ApplicationLimit;
            // ApplicationCycle uses the same name-based conversion, so its service and SDK members
            // must line up by name for the copy to carry across.
            if (agreement.ApplicationCycle.HasValue)
            {
                result.ApplicationCycle = GetEnumValue<ApplicationCycle>(agreement.ApplicationCycle.ToString());
            }
            // PeriodType is handled like the other enums; without a value, the SDK property is not
            // assigned at all.
            if (agreement.PeriodType.HasValue)
            {
                result.PeriodType = GetEnumValue<PeriodType>(agreement.PeriodType.ToString());
            }
            // These flags and limits are copied unchanged. For example, ApplicationUnlimitedFlag
            // and ApplicationLimit are both passed on as given, and this method does not weigh one
            // against the other.
            result.ApplicationUnlimitedFlag = agreement.ApplicationUnlimitedFlag;
            result.OneTimeFlag = agreement.OneTimeFlag;
            result.CoverAgreementTime = agreement.CoverAgreementTime;
            result.CoverAgreementProduct = agreement.CoverAgreementProduct;
            result.CoverAgreementExpense = agreement.CoverAgreementExpense;
            result.CoverSalesTax = agreement.CoverSalesTax;
            result.CarryOverUnused = agreement.CarryOverUnused;
            result.AllowOverrruns = agreement.AllowOverrruns;
            // ExpiredDays, Limit and ExpireWhenZero are copied as independent values; no expiry is
            // worked out here.
            result.ExpiredDays = agreement.ExpiredDays;
            result.Limit = agreement.Limit;
            result.ExpireWhenZero = agreement.ExpireWhenZero;
            result.ChargeToFirm = agreement.ChargeToFirm;
            // EmployeeCompRate and EmployeeCompNotExceed convert into two different SDK enums,
            // each through its own member names.
            if (agreement.EmployeeCompRate.HasValue)
            {
                result.EmployeeCompRate = GetEnumValue<EmployeeCompRate>(agreement.EmployeeCompRate.ToString());
            }
            if (agreement.EmployeeCompNotExceed.HasValue)
            {
                result.EmployeeCompNotExceed = GetEnumValue<EmployeeCompNotExceed>(agreement.EmployeeCompNotExceed.ToString());
            }
            // The compensation amounts are plain numeric copies and do not depend on the two enum
            // conversions above.
            result.CompHourlyRate = agreement.CompHourlyRate;
            result.CompLimitAmount = agreement.CompLimitAmount;
            result.BillCycleId = agreement.BillCycleId;
            result.BillOneTimeFlag = agreement.BillOneTimeFlag;
            result.BillTermsId = agreement.BillTermsId;
            // InvoicingCycle is the only billing field that needs enum conversion; the bill
            // identifiers and amounts around it are assigned directly.
            if (agreement.InvoicingCycle.HasValue)
            {
                result.InvoicingCycle = GetEnumValue<InvoicingCycle>(agreement.InvoicingCycle.ToString());
            }
            result.BillToCompanyId = agreement.BillToCompanyId;
            result.BillToAddressId = agreement.BillToAddressId;
            result.BillAmount = agreement.BillAmount;
            result.Taxable = agreement.Taxable;
            result.ProrateFirstBill = agreement.ProrateFirstBill;
            result.BillStartDate = agreement.BillStartDate;
            result.TaxCodeId = agreement.TaxCodeId;
            result.RestrictDownPayment = agreement.RestrictDownPayment;
            result.InvoiceDescription = agreement.InvoiceDescription;
            result.TopComment = agreement.TopComment;
            result.BottomComment = agreement.BottomComment;
            result.WorkRoleId = agreement.WorkRoleId;
            result.WorkTypeId = agreement.WorkTypeId;
            result.ProjectTypeId = agreement.ProjectTypeId;
            result.InvoiceTemplateId = agreement.InvoiceTemplateId;
            // BillTime, BillExpenses and BillProducts are three separate properties that all
            // convert into the one BillableOptions enum. A change to BillableOptions' member names
            // therefore affects all three lines at once.
            if (agreement.BillTime.HasValue)
            {
                result.BillTime = GetEnumValue<BillableOptions>(agreement.BillTime.ToString());
            }
            if (agreement.BillExpenses.HasValue)
            {
                result.BillExpenses = GetEnumValue<BillableOptions>(agreement.BillExpenses.ToString());
            }
            if (agreement.BillProducts.HasValue)
            {
                result.BillProducts = GetEnumValue<BillableOptions>(agreement.BillProducts.ToString());
            }
            // The three invoice values are copied directly and are not derived from the
            // BillableOptions settings just converted.
            result.BillableTimeInvoice = agreement.BillableTimeInvoice;
            result.BillableExpenseInvoice = agreement.BillableExpenseInvoice;
            result.BillableProductInvoice = agreement.BillableProductInvoice;
            // The audit values UpdatedBy and LastUpdate are passed through as the service supplied
            // them; this method does not restamp them.
            result.UpdatedBy = agreement.UpdatedBy;
            result.LastUpdate = agreement.LastUpdate;
            return result;
        }

        /// <summary>
        /// Builds a new service find result from an SDK find result in one object initializer.
        /// Every property is a plain copy: find results here carry no enum or nested object, so
        /// GetEnumValue is never involved. Alongside the agreement fields, this type also carries
        /// BoardId, BoardDefaultFlag and ServiceTypeId, which the Agreement mapping above does not
        /// set.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementFindResult GetApiAgreementFindResult(AgreementFindResult agreementFindResult, DorteRen.AgreementApiService.AgreementFindResult api2AgreementFindResult)
        {
            // Null in gives null out, so callers that map a list of results may get null entries
            // back.
            if (agreementFindResult == null)
            {
                return null;
            }
            // The property list matches GetLocalAgreementFindResult field for field and in the
            // same order. A property added to one direction must also be added to the other, or a
            // round trip will lose it.
            return new DorteRen.AgreementApiService.AgreementFindResult
                       {
Id = agreementFindResult.Id,
AgreementTypeId = agreementFindResult.AgreementTypeId,
AgreementName = agreementFindResult.AgreementName,
ParentAgreementId = agreementFindResult.ParentAgreementId,
CompanyId = agreementFindResult.CompanyId,
ContactId = agreementFindResult.ContactId,
CustomerPO = agreementFindResult.CustomerPO,
LocationId = agreementFindResult.LocationId,
DepartmentId = agreementFindResult.DepartmentId,
RestrictLocationFlag = agreementFindResult.RestrictLocationFlag,
RestrictDepartmentFlag = agreementFindResult.RestrictDepartmentFlag,
StartDate = agreementFindResult.StartDate,
EndDate = agreementFindResult.EndDate,
NoEndingDateFlag = agreementFindResult.NoEndingDateFlag,
OpportunityId = agreementFindResult.OpportunityId,
CancelledFlag = agreementFindResult.CancelledFlag,
DateCancelled = agreementFindResult.DateCancelled,
ReasonCancelled = agreementFindResult.ReasonCancelled,
SlaId = agreementFindResult.SlaId,
SubContractCompanyId = agreementFindResult.SubContractCompanyId,
SubContractContactId = agreementFindResult.SubContractContactId,
WorkOrder = agreementFindResult.WorkOrder,
InternalNotes = agreementFindResult.InternalNotes,
ApplicationLimit = agreementFindResult.ApplicationLimit,
ApplicationUnlimitedFlag = agreementFindResult.ApplicationUnlimitedFlag,
OneTimeFlag = agreementFindResult.OneTimeFlag,
CoverAgreementTime = agreementFindResult.CoverAgreementTime,
CoverAgreementProduct = agreementFindResult.CoverAgreementProduct,
CoverAgreementExpense = agreementFindResult.CoverAgreementExpense,
CoverSalesTax = agreementFindResult.CoverSalesTax,
CarryOverUnused = agreementFindResult.CarryOverUnused,
AllowOverrruns = agreementFindResult.AllowOverrruns,
ExpiredDays = agreementFindResult.ExpiredDays,
Limit = agreementFindResult.Limit,
ChargeToFirm = agreementFindResult.ChargeToFirm,
CompHourlyRate = agreementFindResult.CompHourlyRate,
CompLimitAmount = agreementFindResult.CompLimitAmount,
BillCycleId = agreementFindResult.BillCycleId,
BillOneTimeFlag = agreementFindResult.BillOneTimeFlag,
BillTermsId = agreementFindResult.BillTermsId,
BillToCompanyId = agreementFindResult.BillToCompanyId,
BillToAddressId = agreementFindResult.BillToAddressId,
BillAmount = agreementFindResult.BillAmount,
Taxable = agreementFindResult.Taxable,
ProrateFirstBill = agreementFindResult.ProrateFirstBill,
BillStartDate = agreementFindResult.BillStartDate,
TaxCodeId = agreementFindResult.TaxCodeId,
RestrictDownPayment = agreementFindResult.RestrictDownPayment,
InvoiceDescription = agreementFindResult.InvoiceDescription,
TopComment = agreementFindResult.TopComment,
BottomComment = agreementFindResult.BottomComment,
WorkRoleId = agreementFindResult.WorkRoleId,
WorkTypeId = agreementFindResult.WorkTypeId,
ProjectTypeId = agreementFindResult.ProjectTypeId,
InvoiceTemplateId = agreementFindResult.InvoiceTemplateId,
BillableTimeInvoice = agreementFindResult.BillableTimeInvoice,
BillableExpenseInvoice = agreementFindResult.BillableExpenseInvoice,
BillableProductInvoice = agreementFindResult.BillableProductInvoice,
BoardId = agreementFindResult.BoardId,
BoardDefaultFlag = agreementFindResult.BoardDefaultFlag,
ServiceTypeId = agreementFindResult.ServiceTypeId,
UpdatedBy = agreementFindResult.UpdatedBy,
LastUpdate = agreementFindResult.LastUpdate,
};
        }

        /// <summary>
        /// Mirror of GetApiAgreementFindResult. It reads a service find result and returns a new
        /// SDK find result with the same plain values, including the board and service type fields.
        /// </summary>
        internal AgreementFindResult GetLocalAgreementFindResult(DorteRen.AgreementApiService.AgreementFindResult agreementFindResult)
        {
            // A null service result maps to null instead of an empty find result.
            if (agreementFindResult == null)
            {
                return null;
            }
            // Because there are no enums here, nothing in this initializer depends on member names
            // matching between the two assemblies of types.
            return new AgreementFindResult
                                {
Id = agreementFindResult.Id,
AgreementTypeId = agreementFindResult.AgreementTypeId,
AgreementName = agreementFindResult.AgreementName,
ParentAgreementId = agreementFindResult.ParentAgreementId,
CompanyId = agreementFindResult.CompanyId,
ContactId = agreementFindResult.ContactId,
CustomerPO = agreementFindResult.CustomerPO,
LocationId = agreementFindResult.LocationId,
DepartmentId = agreementFindResult.DepartmentId,
RestrictLocationFlag = agreementFindResult.RestrictLocationFlag,
RestrictDepartmentFlag = agreementFindResult.RestrictDepartmentFlag,
StartDate = agreementFindResult.StartDate,
EndDate = agreementFindResult.EndDate,
NoEndingDateFlag = agreementFindResult.NoEndingDateFlag,
OpportunityId = agreementFindResult.OpportunityId,
CancelledFlag = agreementFindResult.CancelledFlag,
DateCancelled = agreementFindResult.DateCancelled,
ReasonCancelled = agreementFindResult.ReasonCancelled,
SlaId = agreementFindResult.SlaId,
SubContractCompanyId = agreementFindResult.SubContractCompanyId,
SubContractContactId = agreementFindResult.SubContractContactId,
WorkOrder = agreementFindResult.WorkOrder,
InternalNotes = agreementFindResult.InternalNotes,
ApplicationLimit = agreementFindResult.ApplicationLimit,
ApplicationUnlimitedFlag = agreementFindResult.ApplicationUnlimitedFlag,
OneTimeFlag = agreementFindResult.OneTimeFlag,
CoverAgreementTime = agreementFindResult.CoverAgreementTime,
CoverAgreementProduct = agreementFindResult.CoverAgreementProduct,
CoverAgreementExpense = agreementFindResult.CoverAgreementExpense,
CoverSalesTax = agreementFindResult.CoverSalesTax,
CarryOverUnused = agreementFindResult.CarryOverUnused,
AllowOverrruns = agreementFindResult.AllowOverrruns,
ExpiredDays = agreementFindResult.ExpiredDays,
Limit = agreementFindResult.Limit,
ChargeToFirm = agreementFindResult.ChargeToFirm,
CompHourlyRate = agreementFindResult.CompHourlyRate,
CompLimitAmount = agreementFindResult.CompLimitAmount,
BillCycleId = agreementFindResult.BillCycleId,
BillOneTimeFlag = agreementFindResult.BillOneTimeFlag,
BillTermsId = agreementFindResult.BillTermsId,
BillToCompanyId = agreementFindResult.BillToCompanyId,
BillToAddressId = agreementFindResult.BillToAddressId,
BillAmount = agreementFindResult.BillAmount,
Taxable = agreementFindResult.Taxable,
ProrateFirstBill = agreementFindResult.ProrateFirstBill,
BillStartDate = agreementFindResult.BillStartDate,
TaxCodeId = agreementFindResult.TaxCodeId,
RestrictDownPayment = agreementFindResult.RestrictDownPayment,
InvoiceDescription = agreementFindResult.InvoiceDescription,
TopComment = agreementFindResult.TopComment,
BottomComment = agreementFindResult.BottomComment,
WorkRoleId = agreementFindResult.WorkRoleId,
WorkTypeId = agreementFindResult.WorkTypeId,
ProjectTypeId = agreementFindResult.ProjectTypeId,
InvoiceTemplateId = agreementFindResult.InvoiceTemplateId,
BillableTimeInvoice = agreementFindResult.BillableTimeInvoice,
BillableExpenseInvoice = agreementFindResult.BillableExpenseInvoice,
BillableProductInvoice = agreementFindResult.BillableProductInvoice,
BoardId = agreementFindResult.BoardId,
BoardDefaultFlag = agreementFindResult.BoardDefaultFlag,
ServiceTypeId = agreementFindResult.ServiceTypeId,
UpdatedBy = agreementFindResult.UpdatedBy,
LastUpdate = agreementFindResult.LastUpdate,
};
        }

        /// <summary>
        /// Builds a new service AgreementAddition from an SDK addition. It copies the plain values,
        /// converts BillCustomer by name, and converts the nested product through
        /// GetApiAdditionsProduct. The result is a new object graph, and the SDK addition is left
        /// untouched.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementAddition GetApiAgreementAddition(AgreementAddition agreementAddition, DorteRen.AgreementApiService.AgreementAddition api2AgreementAddition)
        {
            // Null input returns null before any nested conversion is attempted.
            if (agreementAddition == null)
            {
                return null;
            }
            // The service object is created empty and filled one property at a time, so the order
            // of assignments below has no effect on the result.
            var result = new DorteRen.AgreementApiService.AgreementAddition();
            result.Id = agreementAddition.Id;
            result.AgreementId = agreementAddition.AgreementId;
            // This check works together with the null check inside GetApiAdditionsProduct. With
            // it, an absent product leaves result.AdditionsProduct unassigned rather than
            // explicitly set to null.
            if (agreementAddition.AdditionsProduct != null)
            {
                // The value stored is the object GetApiAdditionsProduct builds and returns itself,
                // with every product field converted, including its ProductClass and
                // PriceAttribute enums.
                result.AdditionsProduct = this.GetApiAdditionsProduct(agreementAddition.AdditionsProduct, new DorteRen.AgreementApiService.AdditionsProduct());
            }
            // Quantity, LessIncluded and the unit values are copied as given; ExtPrice, ExtCost
            // and Margin below are also copied rather than recalculated from them.
            result.Quantity = agreementAddition.Quantity;
            result.LessIncluded = agreementAddition.LessIncluded;
            result.UnitPrice = agreementAddition.UnitPrice;
            result.UnitCost = agreementAddition.UnitCost;
            result.EffectiveDate = agreementAddition.EffectiveDate;
            result.CancelledDate = agreementAddition.CancelledDate;
            // The service BillCustomer enum is written with its full name because, inside
            // namespace DorteRen, an unqualified BillCustomer resolves to the SDK enum first, as
            // GetLocalAgreementAddition relies on.
            if (agreementAddition.BillCustomer.HasValue)
            {
                result.BillCustomer = GetEnumValue<DorteRen.AgreementApiService.BillCustomer>(agreementAddition.BillCustomer.ToString());
            }
            result.TaxableFlag = agreementAddition.TaxableFlag;
            result.SerialNumber = agreementAddition.SerialNumber;
            result.InvoiceDescription = agreementAddition.InvoiceDescription;
            result.PurchaseItemFlag = agreementAddition.PurchaseItemFlag;
            result.SpecialOrderFlag = agreementAddition.SpecialOrderFlag;
            result.Description = agreementAddition.Description;
            result.BilledQuantity = agreementAddition.BilledQuantity;
            // UOM is copied as-is and is not linked here to the product's UomId.
            result.UOM = agreementAddition.UOM;
            result.ExtPrice = agreementAddition.ExtPrice;
            result.ExtCost = agreementAddition.ExtCost;
            result.Margin = agreementAddition.Margin;
            // The audit fields pass through unchanged, as in the other mappers.
            result.UpdatedBy = agreementAddition.UpdatedBy;
            result.LastUpdate = agreementAddition.LastUpdate;
            return result;
        }

        /// <summary>
        /// Builds a new SDK AgreementAddition from a service addition. It is the reverse of
        /// GetApiAgreementAddition, using GetLocalAdditionsProduct for the nested product and the
        /// SDK BillCustomer enum for BillCustomer.
        /// </summary>
        internal AgreementAddition GetLocalAgreementAddition(DorteRen.AgreementApiService.AgreementAddition agreementAddition)
        {
            // A null service addition returns null, so no nested product conversion is attempted.
            if (agreementAddition == null)
            {
                return null;
            }
            var result = new AgreementAddition();
            result.Id = agreementAddition.Id;
            result.AgreementId = agreementAddition.AgreementId;
            // If the service addition has no product, the SDK property is left as constructed. If
            // it has one, it is replaced by a newly built SDK product.
            if (agreementAddition.AdditionsProduct != null)
            {
                // GetLocalAdditionsProduct takes only the service object, unlike its GetApi
                // counterpart, and returns a new SDK product.
                result.AdditionsProduct = this.GetLocalAdditionsProduct(agreementAddition.AdditionsProduct);
            }
            result.Quantity = agreementAddition.Quantity;
            result.LessIncluded = agreementAddition.LessIncluded;
            result.UnitPrice = agreementAddition.UnitPrice;
            result.UnitCost = agreementAddition.UnitCost;
            result.EffectiveDate = agreementAddition.EffectiveDate;
            result.CancelledDate = agreementAddition.CancelledDate;
            // BillCustomer converts by member name. For example, a service member named Billable
            // would request the SDK member named Billable.
            if (agreementAddition.BillCustomer.HasValue)
            {
                // Unqualified BillCustomer here is the SDK enum, because the enclosing namespace's
                // own types win over the using directive at the top of the file.
                result.BillCustomer = GetEnumValue<BillCustomer>(agreementAddition.BillCustomer.ToString());
            }
            result.TaxableFlag = agreementAddition.TaxableFlag;
            result.SerialNumber = agreementAddition.SerialNumber;
            result.InvoiceDescription = agreementAddition.InvoiceDescription;
            result.PurchaseItemFlag = agreementAddition.PurchaseItemFlag;
            result.SpecialOrderFlag = agreementAddition.SpecialOrderFlag;
            result.Description = agreementAddition.Description;
            // BilledQuantity and the extended values come straight from the service; no totals are
            // recomputed when reading back.
            result.BilledQuantity = agreementAddition.BilledQuantity;
            result.UOM = agreementAddition.UOM;
            result.ExtPrice = agreementAddition.ExtPrice;
            result.ExtCost = agreementAddition.ExtCost;
            result.Margin = agreementAddition.Margin;
            result.UpdatedBy = agreementAddition.UpdatedBy;
            result.LastUpdate = agreementAddition.LastUpdate;
            return result;
        }

        /// <summary>
        /// Builds a new service AdditionsProduct from an SDK product. It copies identifiers,
        /// descriptions, prices, flags and vendor data, and converts ProductClass and
        /// PriceAttribute by name. GetApiAgreementAddition calls it for the nested product.
        /// </summary>
        internal DorteRen.AgreementApiService.AdditionsProduct GetApiAdditionsProduct(AdditionsProduct additionsProduct, DorteRen.AgreementApiService.AdditionsProduct api2AdditionsProduct)
        {
            // Returns null for a null product, which also covers direct callers that skip the null
            // check GetApiAgreementAddition performs.
            if (additionsProduct == null)
            {
                return null;
            }
            var result = new DorteRen.AgreementApiService.AdditionsProduct();
            result.Id = additionsProduct.Id;
            result.ItemIdentifier = additionsProduct.ItemIdentifier;
            result.Description = additionsProduct.Description;
            result.ProductTypeId = additionsProduct.ProductTypeId;
            result.CategoryId = additionsProduct.CategoryId;
            result.SubcategoryId = additionsProduct.SubcategoryId;
            result.UomId = additionsProduct.UomId;
            // Cost and Price are copied independently; nothing here checks one against the other
            // or against Taxable.
            result.Cost = additionsProduct.Cost;
            result.Price = additionsProduct.Price;
            result.Taxable = additionsProduct.Taxable;
            result.LongDescription = additionsProduct.LongDescription;
            result.Inactive = additionsProduct.Inactive;
            result.Serialized = additionsProduct.Serialized;
            result.ApplyCostBySerialNumber = additionsProduct.ApplyCostBySerialNumber;
            result.ManufacturerId = additionsProduct.ManufacturerId;
            result.ManufacturerPartNumber = additionsProduct.ManufacturerPartNumber;
            result.VendorId = additionsProduct.VendorId;
            result.VendorSku = additionsProduct.VendorSku;
            // Both enum types are fully qualified so that the service enums are chosen over the
            // SDK enums of the same simple name.
            if (additionsProduct.ProductClass.HasValue)
            {
                result.ProductClass = GetEnumValue<DorteRen.AgreementApiService.ProductClass>(additionsProduct.ProductClass.ToString());
            }
            if (additionsProduct.PriceAttribute.HasValue)
            {
                result.PriceAttribute = GetEnumValue<DorteRen.AgreementApiService.PriceAttribute>(additionsProduct.PriceAttribute.ToString());
            }
            // MinimumStock is the last plain value, so the returned product has every shown field
            // set except enums that had no value.
            result.MinimumStock = additionsProduct.MinimumStock;
            return result;
        }

        /// <summary>
        /// Reverse of GetApiAdditionsProduct: it reads a service product and returns a new SDK
        /// product with the same plain values and name-converted enums.
        /// </summary>
        internal AdditionsProduct GetLocalAdditionsProduct(DorteRen.AgreementApiService.AdditionsProduct additionsProduct)
        {
            // Null in gives null out.
            if (additionsProduct == null)
            {
                return null;
            }
            var result = new AdditionsProduct();
            result.Id = additionsProduct.Id;
            result.ItemIdentifier = additionsProduct.ItemIdentifier;
            result.Description = additionsProduct.Description;
            result.ProductTypeId = additionsProduct.ProductTypeId;
            result.CategoryId = additionsProduct.CategoryId;
            result.SubcategoryId = additionsProduct.SubcategoryId;
            result.UomId = additionsProduct.UomId;
            result.Cost = additionsProduct.Cost;
            result.Price = additionsProduct.Price;
            result.Taxable = additionsProduct.Taxable;
            result.LongDescription = additionsProduct.LongDescription;
            result.Inactive = additionsProduct.Inactive;
            result.Serialized = additionsProduct.Serialized;
            result.ApplyCostBySerialNumber = additionsProduct.ApplyCostBySerialNumber;
            result.ManufacturerId = additionsProduct.ManufacturerId;
            result.ManufacturerPartNumber = additionsProduct.ManufacturerPartNumber;
            result.VendorId = additionsProduct.VendorId;
            result.VendorSku = additionsProduct.VendorSku;
            // Here the unqualified ProductClass and PriceAttribute resolve to the SDK enums. If
            // the service has no value, the SDK property keeps its constructed value.
            if (additionsProduct.ProductClass.HasValue)
            {
                result.ProductClass = GetEnumValue<ProductClass>(additionsProduct.ProductClass.ToString());
            }
            if (additionsProduct.PriceAttribute.HasValue)
            {
                result.PriceAttribute = GetEnumValue<PriceAttribute>(additionsProduct.PriceAttribute.ToString());
            }
            result.MinimumStock = additionsProduct.MinimumStock;
            return result;
        }

        /// <summary>
        /// Builds a new service AgreementAdditionFindResult from an SDK one by plain copying.
        /// Unlike AgreementAddition, this type refers to its product only by ProductId and has no
        /// BillCustomer, so no nested mapper or enum conversion is needed.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementAdditionFindResult GetApiAgreementAdditionFindResult(AgreementAdditionFindResult agreementAdditionFindResult, DorteRen.AgreementApiService.AgreementAdditionFindResult api2AgreementAdditionFindResult)
        {
            // A null find result maps to null.
            if (agreementAdditionFindResult == null)
            {
                return null;
            }
            // Taxable here corresponds to what AgreementAddition calls TaxableFlag; the two
            // addition shapes use different property names for it.
            return new DorteRen.AgreementApiService.AgreementAdditionFindResult
                       {
Id = agreementAdditionFindResult.Id,
AgreementId = agreementAdditionFindResult.AgreementId,
ProductId = agreementAdditionFindResult.ProductId,
Quantity = agreementAdditionFindResult.Quantity,
LessIncluded = agreementAdditionFindResult.LessIncluded,
UnitPrice = agreementAdditionFindResult.UnitPrice,
UnitCost = agreementAdditionFindResult.UnitCost,
EffectiveDate = agreementAdditionFindResult.EffectiveDate,
CancelledDate = agreementAdditionFindResult.CancelledDate,
Taxable = agreementAdditionFindResult.Taxable,
SerialNumber = agreementAdditionFindResult.SerialNumber,
InvoiceDescription = agreementAdditionFindResult.InvoiceDescription,
Description = agreementAdditionFindResult.Description,
BilledQuantity = agreementAdditionFindResult.BilledQuantity,
ExtPrice = agreementAdditionFindResult.ExtPrice,
ExtCost = agreementAdditionFindResult.ExtCost,
Margin = agreementAdditionFindResult.Margin,
PurchaseItemFlag = agreementAdditionFindResult.PurchaseItemFlag,
SpecialOrderFlag = agreementAdditionFindResult.SpecialOrderFlag,
UpdatedBy = agreementAdditionFindResult.UpdatedBy,
LastUpdate = agreementAdditionFindResult.LastUpdate,
};
        }

        /// <summary>
        /// Reverse of GetApiAgreementAdditionFindResult: it reads a service addition find result
        /// and returns a new SDK one with the same flat values.
        /// </summary>
        internal AgreementAdditionFindResult GetLocalAgreementAdditionFindResult(DorteRen.AgreementApiService.AgreementAdditionFindResult agreementAdditionFindResult)
        {
            // Returns null for null input, so no empty find result is invented.
            if (agreementAdditionFindResult == null)
            {
                return null;
            }
            // This property list matches the GetApi direction one for one, so both directions stay
            // in step when a field is added.
            return new AgreementAdditionFindResult
                                {
Id = agreementAdditionFindResult.Id,
AgreementId = agreementAdditionFindResult.AgreementId,
ProductId = agreementAdditionFindResult.ProductId,
Quantity = agreementAdditionFindResult.Quantity,
LessIncluded = agreementAdditionFindResult.LessIncluded,
UnitPrice = agreementAdditionFindResult.UnitPrice,
UnitCost = agreementAdditionFindResult.UnitCost,
EffectiveDate = agreementAdditionFindResult.EffectiveDate,
CancelledDate = agreementAdditionFindResult.CancelledDate,
Taxable = agreementAdditionFindResult.Taxable,
SerialNumber = agreementAdditionFindResult.SerialNumber,
InvoiceDescription = agreementAdditionFindResult.InvoiceDescription,
Description = agreementAdditionFindResult.Description,
BilledQuantity = agreementAdditionFindResult.BilledQuantity,
ExtPrice = agreementAdditionFindResult.ExtPrice,
ExtCost = agreementAdditionFindResult.ExtCost,
Margin = agreementAdditionFindResult.Margin,
PurchaseItemFlag = agreementAdditionFindResult.PurchaseItemFlag,
SpecialOrderFlag = agreementAdditionFindResult.SpecialOrderFlag,
UpdatedBy = agreementAdditionFindResult.UpdatedBy,
LastUpdate = agreementAdditionFindResult.LastUpdate,
};
        }

        /// <summary>
        /// Builds a new service work role exclusion from an SDK one by copying seven properties.
        /// AddAllWorkRoles and RemoveAllWorkRoles are copied as given; nothing here compares them
        /// or clears WorkRoleId when either one is set.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementWorkRoleExclusion GetApiAgreementWorkRoleExclusion(AgreementWorkRoleExclusion agreementWorkRoleExclusion, DorteRen.AgreementApiService.AgreementWorkRoleExclusion api2AgreementWorkRoleExclusion)
        {
            // Null input returns null.
            if (agreementWorkRoleExclusion == null)
            {
                return null;
            }
            // A fresh service object is always returned, never the SDK instance itself.
            return new DorteRen.AgreementApiService.AgreementWorkRoleExclusion
                       {
Id = agreementWorkRoleExclusion.Id,
AgreementId = agreementWorkRoleExclusion.AgreementId,
WorkRoleId = agreementWorkRoleExclusion.WorkRoleId,
AddAllWorkRoles = agreementWorkRoleExclusion.AddAllWorkRoles,
RemoveAllWorkRoles = agreementWorkRoleExclusion.RemoveAllWorkRoles,
UpdatedBy = agreementWorkRoleExclusion.UpdatedBy,
LastUpdate = agreementWorkRoleExclusion.LastUpdate,
};
        }

        /// <summary>
        /// Reverse of GetApiAgreementWorkRoleExclusion. It reads a service work role exclusion and
        /// returns a new SDK object with the same seven values.
        /// </summary>
        internal AgreementWorkRoleExclusion GetLocalAgreementWorkRoleExclusion(DorteRen.AgreementApiService.AgreementWorkRoleExclusion agreementWorkRoleExclusion)
        {
            // A null service exclusion maps to null.
            if (agreementWorkRoleExclusion == null)
            {
                return null;
            }
            return new AgreementWorkRoleExclusion
                                {
Id = agreementWorkRoleExclusion.Id,
AgreementId = agreementWorkRoleExclusion.AgreementId,
WorkRoleId = agreementWorkRoleExclusion.WorkRoleId,
AddAllWorkRoles = agreementWorkRoleExclusion.AddAllWorkRoles,
RemoveAllWorkRoles = agreementWorkRoleExclusion.RemoveAllWorkRoles,
UpdatedBy = agreementWorkRoleExclusion.UpdatedBy,
LastUpdate = agreementWorkRoleExclusion.LastUpdate,
};
        }

        /// <summary>
        /// Builds a new service work type exclusion from an SDK one. It has the same layout as the
        /// work role version, with WorkTypeId, AddAllWorkTypes and RemoveAllWorkTypes taking the
        /// role fields' places, all copied unchanged.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementWorkTypeExclusion GetApiAgreementWorkTypeExclusion(AgreementWorkTypeExclusion agreementWorkTypeExclusion, DorteRen.AgreementApiService.AgreementWorkTypeExclusion api2AgreementWorkTypeExclusion)
        {
            // Null input returns null.
            if (agreementWorkTypeExclusion == null)
            {
                return null;
            }
            return new DorteRen.AgreementApiService.AgreementWorkTypeExclusion
                       {
Id = agreementWorkTypeExclusion.Id,
AgreementId = agreementWorkTypeExclusion.AgreementId,
WorkTypeId = agreementWorkTypeExclusion.WorkTypeId,
AddAllWorkTypes = agreementWorkTypeExclusion.AddAllWorkTypes,
RemoveAllWorkTypes = agreementWorkTypeExclusion.RemoveAllWorkTypes,
UpdatedBy = agreementWorkTypeExclusion.UpdatedBy,
LastUpdate = agreementWorkTypeExclusion.LastUpdate,
};
        }

        /// <summary>
        /// Reverse of GetApiAgreementWorkTypeExclusion: it reads a service work type exclusion and
        /// returns a new SDK one with the same values.
        /// </summary>
        internal AgreementWorkTypeExclusion GetLocalAgreementWorkTypeExclusion(DorteRen.AgreementApiService.AgreementWorkTypeExclusion agreementWorkTypeExclusion)
        {
            // A null service exclusion maps to null.
            if (agreementWorkTypeExclusion == null)
            {
                return null;
            }
            return new AgreementWorkTypeExclusion
                                {
Id = agreementWorkTypeExclusion.Id,
AgreementId = agreementWorkTypeExclusion.AgreementId,
WorkTypeId = agreementWorkTypeExclusion.WorkTypeId,
AddAllWorkTypes = agreementWorkTypeExclusion.AddAllWorkTypes,
RemoveAllWorkTypes = agreementWorkTypeExclusion.RemoveAllWorkTypes,
UpdatedBy = agreementWorkTypeExclusion.UpdatedBy,
LastUpdate = agreementWorkTypeExclusion.LastUpdate,
};
        }

        /// <summary>
        /// Builds a new service exclusion find result from an SDK one. A single type carries both
        /// WorkRoleId and WorkTypeId, so one mapper covers role and type exclusions alike, and both
        /// identifiers are copied whichever kind the record is.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementExclusionFindResult GetApiAgreementExclusionFindResult(AgreementExclusionFindResult agreementExclusionFindResult, DorteRen.AgreementApiService.AgreementExclusionFindResult api2AgreementExclusionFindResult)
        {
            // Null input returns null.
            if (agreementExclusionFindResult == null)
            {
                return null;
            }
            return new DorteRen.AgreementApiService.AgreementExclusionFindResult
                       {
Id = agreementExclusionFindResult.Id,
AgreementId = agreementExclusionFindResult.AgreementId,
WorkRoleId = agreementExclusionFindResult.WorkRoleId,
WorkTypeId = agreementExclusionFindResult.WorkTypeId,
UpdatedBy = agreementExclusionFindResult.UpdatedBy,
LastUpdate = agreementExclusionFindResult.LastUpdate,
};
        }

        /// <summary>
        /// Reverse of GetApiAgreementExclusionFindResult, copying the same six values into a new
        /// SDK object.
        /// </summary>
        internal AgreementExclusionFindResult GetLocalAgreementExclusionFindResult(DorteRen.AgreementApiService.AgreementExclusionFindResult agreementExclusionFindResult)
        {
            // A null service result maps to null.
            if (agreementExclusionFindResult == null)
            {
                return null;
            }
            return new AgreementExclusionFindResult
                                {
Id = agreementExclusionFindResult.Id,
AgreementId = agreementExclusionFindResult.AgreementId,
WorkRoleId = agreementExclusionFindResult.WorkRoleId,
WorkTypeId = agreementExclusionFindResult.WorkTypeId,
UpdatedBy = agreementExclusionFindResult.UpdatedBy,
LastUpdate = agreementExclusionFindResult.LastUpdate,
};
        }

        /// <summary>
        /// Builds a new service board default from an SDK one. It copies the board, agreement and
        /// service type identifiers, DefaultFlag and the audit fields, and does not check whether
        /// another default already exists.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementBoardDefault GetApiAgreementBoardDefault(AgreementBoardDefault agreementBoardDefault, DorteRen.AgreementApiService.AgreementBoardDefault api2AgreementBoardDefault)
        {
            // Null input returns null.
            if (agreementBoardDefault == null)
            {
                return null;
            }
            return new DorteRen.AgreementApiService.AgreementBoardDefault
                       {
Id = agreementBoardDefault.Id,
BoardId = agreementBoardDefault.BoardId,
AgreementId = agreementBoardDefault.AgreementId,
ServiceTypeId = agreementBoardDefault.ServiceTypeId,
DefaultFlag = agreementBoardDefault.DefaultFlag,
UpdatedBy = agreementBoardDefault.UpdatedBy,
LastUpdate = agreementBoardDefault.LastUpdate,
};
        }

        /// <summary>
        /// Reverse of GetApiAgreementBoardDefault: it reads a service board default and returns a
        /// new SDK one with the same seven values.
        /// </summary>
        internal AgreementBoardDefault GetLocalAgreementBoardDefault(DorteRen.AgreementApiService.AgreementBoardDefault agreementBoardDefault)
        {
            // A null service board default maps to null, matching every other mapper here.
            if (agreementBoardDefault == null)
            {
                return null;
            }
            return new AgreementBoardDefault
                                {
Id = agreementBoardDefault.Id,
BoardId = agreementBoardDefault.BoardId,
AgreementId = agreementBoardDefault.AgreementId,
ServiceTypeId = agreementBoardDefault.ServiceTypeId,
DefaultFlag = agreementBoardDefault.DefaultFlag,
UpdatedBy = agreementBoardDefault.UpdatedBy,
LastUpdate = agreementBoardDefault.LastUpdate,
};
        }

    }
}
