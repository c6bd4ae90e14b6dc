/*
 * Defines an expense entry record and a serialisable list type for batches of them. Expense
 * inherits the nullable Id and implements ITrackModifications. UpdateDate is its only non-nullable
 * value and defaults to DateTime.MinValue when unset. CompanyId and TaskId are strings while the
 * other ids are int?, and CurrencyId sits beside an embedded Currency object.
 */
using System;
using System.Collections.Generic;
using Quaberia.SAAS.Workbook.Interfaces;

namespace Quaberia.SAAS.Workbook.Objects
{
    [Serializable]
    public class Expenses : List<Expense> { }

    public class Expense : BaseWorkbookObject, ITrackModifications
	{
        public int? ResourceId { get; set; }
        public EmployeeCreditor[] EmployeeCreditors { get; set; }
        public int? ExpenseEntryTypeId { get; set; }
        public int? JobId { get; set; }
        public DateTime? VoucherDate { get; set; }
        public string VoucherNumber { get; set; }
        public int? VoucherCompanyId { get; set; }
        public string Description { get; set; }
        public int? CurrencyId { get; set; }
        public Currency Currency { get; set; }
        public Location[] Location { get; set; }
        public decimal? CurrencyAmount { get; set; }
        public decimal? Amount { get; set; }
        public string CompanyId { get; set; }
        public string TaskId { get; set; }
        public int? CreditorId { get; set; }
        public bool? IsApproved { get; set; }
        public int? ActivityId { get; set; }
        public int? ApprovalStatus { get; set; }
        public DateTime UpdateDate { get; set; }
    }
}
