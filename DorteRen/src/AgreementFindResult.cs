/*
 * Describes an agreement twice: Agreement, the full record, and AgreementFindResult, the shape of
 * a search hit. Both are property bags with no logic, and most members are nullable so that an
 * unset value stays distinct from zero or false. The two share most members by name and type,
 * which lets values move between them one property at a time. Each also has members the other
 * lacks, so a copy in either direction leaves some properties at their defaults. Only Id is
 * non-nullable in each class.
 */
using System;

namespace DorteRen
{
    /// <summary>
    /// Full agreement record. Besides ids and flags, it holds values typed as ApplicationUnits,
    /// ApplicationCycle, PeriodType, EmployeeCompRate, EmployeeCompNotExceed, InvoicingCycle and
    /// BillableOptions that the search result does not carry.
    /// </summary>
    public class Agreement
    {
        /// <summary>
        /// Id is a non-nullable Int32, so an object that was never given an id reads 0 rather than
        /// null.
        /// </summary>
        public Int32           Id {get;set;}
        public Int32?           AgreementTypeId {get;set;}
        public String      AgreementName {get;set;}
        public Int32?           ParentAgreementId {get;set;}
        public Int32?           CompanyId {get;set;}
        public Int32?           ContactId {get;set;}
        public String      CustomerPO {get;set;}
        public Int32?           LocationId {get;set;}
        public Int32?           DepartmentId {get;set;}
        /// <summary>
        /// Boolean? flags have three states; a test such as RestrictLocationFlag == true treats
        /// null the same as false, and GetValueOrDefault() does the same explicitly.
        /// </summary>
        public Boolean?          RestrictLocationFlag {get;set;}
        public Boolean?          RestrictDepartmentFlag {get;set;}
        /// <summary>
        /// StartDate, EndDate and NoEndingDateFlag are independent nullable members that no code
        /// here ties together, so any consistency between them must be kept by whoever fills the
        /// object.
        /// </summary>
        public DateTime?       StartDate {get;set;}
        public DateTime?       EndDate {get;set;}
        public Boolean?          NoEndingDateFlag {get;set;}
        public Int32?           OpportunityId {get;set;}
        public Boolean?          CancelledFlag {get;set;}
        public DateTime?       DateCancelled {get;set;}
        public String      ReasonCancelled {get;set;}
        public Int32?           SlaId {get;set;}
        public Int32?           SubContractCompanyId {get;set;}
        public Int32?           SubContractContactId {get;set;}
        public String      WorkOrder {get;set;}
        public String      InternalNotes {get;set;}
        /// <summary>
        /// ApplicationUnits, ApplicationCycle and PeriodType are present only in Agreement;
        /// AgreementFindResult has none of them.
        /// </summary>
        public ApplicationUnits? ApplicationUnits { get; set; }
        public Decimal?          ApplicationLimit {get;set;}
        public ApplicationCycle? ApplicationCycle { get; set; }
        public PeriodType? PeriodType { get; set; }
        public Boolean?          ApplicationUnlimitedFlag {get;set;}
        public Boolean?          OneTimeFlag {get;set;}
        public Boolean?          CoverAgreementTime {get;set;}
        public Boolean?          CoverAgreementProduct {get;set;}
        public Boolean?          CoverAgreementExpense {get;set;}
        public Boolean?          CoverSalesTax {get;set;}
        public Boolean?          CarryOverUnused {get;set;}
        public Boolean?          AllowOverrruns {get;set;}
        public Int32?           ExpiredDays {get;set;}
        public Int32?           Limit {get;set;}
        public Boolean?          ExpireWhenZero {get;set;}
        public Boolean?          ChargeToFirm {get;set;}
        public EmployeeCompRate? EmployeeCompRate { get; set; }
        public EmployeeCompNotExceed? EmployeeCompNotExceed { get; set; }
        public Decimal?          CompHourlyRate {get;set;}
        public Decimal?          CompLimitAmount {get;set;}
        public Int32?           BillCycleId {get;set;}
        public Boolean?          BillOneTimeFlag {get;set;}
        public Int32?           BillTermsId {get;set;}
        public InvoicingCycle? InvoicingCycle { get; set; }
        public Int32?           BillToCompanyId {get;set;}
        public Int32?           BillToAddressId {get;set;}
        /// <summary>
        /// Lifted arithmetic on these Decimal? values yields null if any operand is null; for
        /// example, BillAmount 100 times a null ProrateFirstBill gives null, not 0 or 100.
        /// </summary>
        public Decimal?          BillAmount {get;set;}
        public Boolean?          Taxable {get;set;}
        public Decimal?          ProrateFirstBill {get;set;}
        public DateTime?       BillStartDate {get;set;}
        public Int32?           TaxCodeId {get;set;}
        public Boolean?          RestrictDownPayment {get;set;}
        public String      InvoiceDescription {get;set;}
        public Boolean?          TopComment {get;set;}
        public Boolean?          BottomComment {get;set;}
        public Int32?           WorkRoleId {get;set;}
        public Int32?           WorkTypeId {get;set;}
        public Int32?           ProjectTypeId {get;set;}
        public Int32?           InvoiceTemplateId {get;set;}
        /// <summary>
        /// BillTime, BillExpenses and BillProducts share the BillableOptions type and exist only on
        /// Agreement. The Boolean? BillableTimeInvoice, BillableExpenseInvoice and
        /// BillableProductInvoice below are the members both classes carry.
        /// </summary>
        public BillableOptions? BillTime { get; set; }
        public BillableOptions? BillExpenses { get; set; }
        public BillableOptions? BillProducts { get; set; }
        public Boolean?          BillableTimeInvoice {get;set;}
        public Boolean?          BillableExpenseInvoice {get;set;}
        public Boolean?          BillableProductInvoice {get;set;}
        /// <summary>
        /// UpdatedBy is a string and LastUpdate is a nullable DateTime here, whereas the site,
        /// adjustment, work-role and work-type classes declare LastUpdate as non-nullable.
        /// </summary>
        public String      UpdatedBy{get;set;}
        public DateTime?       LastUpdate {get;set;}
    }

    /// <summary>
    /// Search-hit shape. It drops ApplicationUnits, ApplicationCycle, PeriodType, ExpireWhenZero,
    /// EmployeeCompRate, EmployeeCompNotExceed, InvoicingCycle, BillTime, BillExpenses and
    /// BillProducts from Agreement, and it adds BoardId, BoardDefaultFlag and ServiceTypeId, which
    /// Agreement does not have.
    /// </summary>
    public class AgreementFindResult
	{
        public Int32            Id {get;set;}
        public Int32?            AgreementTypeId { get; set; }
        public String       AgreementName {get;set;}
        public Int32?            ParentAgreementId { get; set; }
        public Int32?            CompanyId {get;set;}
        public Int32?            ContactId {get;set;}
        public String       CustomerPO {get;set;}
        public Int32?          LocationId {get;set;}
        public Int32?          DepartmentId {get;set;}
        public Boolean?          RestrictLocationFlag {get;set;}
        public Boolean?          RestrictDepartmentFlag {get;set;}
        public DateTime?       StartDate {get;set;}
        public DateTime?       EndDate {get;set;}
        public Boolean?          NoEndingDateFlag {get;set;}
        public Int32?           OpportunityId {get;set;}
        public Boolean?          CancelledFlag {get;set;}
        public DateTime?       DateCancelled {get;set;}
        public String      ReasonCancelled {get;set;}
        public Int32?           SlaId {get;set;}
        public Int32?            SubContractCompanyId { get; set; }
        public Int32?            SubContractContactId { get; set; }
        public String           WorkOrder {get;set;}
        public String            InternalNotes {get;set;}
        public Decimal?          ApplicationLimit {get;set;}
        public Boolean?          ApplicationUnlimitedFlag {get;set;}
        public Boolean?          OneTimeFlag {get;set;}
        public Boolean?          CoverAgreementTime {get;set;}
        public Boolean?          CoverAgreementProduct {get;set;}
        public Boolean?          CoverAgreementExpense {get;set;}
        public Boolean?          CoverSalesTax {get;set;}
        public Boolean?          CarryOverUnused {get;set;}
        public Boolean?          AllowOverrruns {get;set;}
        public Int32?            ExpiredDays {get;set;}
        /// <summary>
        /// Limit follows ExpiredDays as in Agreement, but ExpireWhenZero, which comes after it
        /// there, has no counterpart in this class.
        /// </summary>
        public Int32?            Limit {get;set;}
        public Boolean?          ChargeToFirm {get;set;}
        public Decimal?          CompHourlyRate {get;set;}
        public Decimal?          CompLimitAmount {get;set;}
        public Int32?            BillCycleId {get;set;}
        public Boolean?          BillOneTimeFlag {get;set;}
        public Int32?            BillTermsId {get;set;}
        public Int32?            BillToCompanyId {get;set;}
        public Int32?            BillToAddressId {get;set;}
        public Decimal?          BillAmount {get;set;}
        public Boolean?          Taxable {get;set;}
        public Decimal?          ProrateFirstBill {get;set;}
        public DateTime?       BillStartDate {get;set;}
        public Int32?            TaxCodeId {get;set;}
        public Boolean?          RestrictDownPayment {get;set;}
        public String            InvoiceDescription {get;set;}
        public Boolean?          TopComment {get;set;}
        public Boolean?          BottomComment {get;set;}
        public Int32?           WorkRoleId {get;set;}
        public Int32?           WorkTypeId {get;set;}
        public Int32?           ProjectTypeId {get;set;}
        public Int32?           InvoiceTemplateId {get;set;}
        public Boolean?          BillableTimeInvoice {get;set;}
        public Boolean?          BillableExpenseInvoice {get;set;}
        public Boolean?          BillableProductInvoice {get;set;}
        /// <summary>
        /// BoardId, BoardDefaultFlag and ServiceTypeId exist only here, so a result copied into an
        /// Agreement loses them.
        /// </summary>
        public Int32?            BoardId { get; set; }
        public Boolean?          BoardDefaultFlag { get; set; }
        public Int32?           ServiceTypeId { get; set; }
        public String       UpdatedBy{get;set;}
        public DateTime?       LastUpdate {get;set;}
	}
}
