/*
 * Links an employee to a creditor account within a company, with flags for which outlay kinds may
 * be entered. It has its own non-nullable long Id, so unset numbers read 0 and unset flags false,
 * never null.
 */
using Quaberia.SAAS.Workbook.Interfaces;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class EmployeeCreditor
    {
        public long Id { get; set; }
        public long EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public long CompanyId { get; set; }
        public string CompanyInitial { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public long AccountId { get; set; }
        public bool Blocked { get; set; }
        public bool UseExpenseEntry { get; set; }
        public bool UseMileage { get; set; }
        public bool UseSubsistenceAllowance { get; set; }
        public bool DisplayInPersonalOutlays { get; set; }
        public bool OnlyImportedExpenseEntry { get; set; }
    }
}
