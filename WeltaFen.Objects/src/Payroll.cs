using System;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Represents an object within payroll
    /// </summary>
    [Serializable]
    public abstract class BasePayrollObject : BaseObject
    {
        protected BasePayrollObject()
        {
            
        }
    }

    public class EmployeeAbsenceCollection : BaseCollection<EmployeeAbsence>
    {
        public EmployeeAbsenceCollection() : base()
        {
            
        }
    }

    /// <summary>
    /// Represents an employee absence
    /// </summary>
    [Serializable]
    public class EmployeeAbsence : EmployeeEntry
    {
        /// <summary>
        /// Nullable, so a missing absence type or day type stays separate from the enum defaults.
        /// Date is not nullable and defaults to DateTime.MinValue.
        /// </summary>
        public AbsenceTypeEnum? AbsenceType { get; set; }

        public DateTime Date { get; set; }

        public DayTypeEnum? DayType { get; set; }

        public string Comment { get; set; }

        public EmployeeAbsence()
        {

        }
    }

    public class EmployeeDeductionCollection : BaseCollection<EmployeeDeduction>
    {
        public EmployeeDeductionCollection()
            : base()
        {

        }
    }

    /// <summary>
    /// Represents an employee deduction
    /// </summary>
    [Serializable]
    public class EmployeeDeduction : EmployeePayrollEntry
    {
        /// <summary>
        /// The reference is nullable, so a missing reference stays separate from 0.
        /// </summary>
        public int? DeductionReference { get; set; }

        public string DeductionName { get; set; }

        public EmployeeDeduction() 
        {
            
        }

    }

    /// <summary>
    /// Represents an entry which contains an employee reference
    /// </summary>
    [Serializable]
    public abstract class EmployeeEntry : BasePayrollObject
    {
        /// <summary>
        /// The payroll reference of an employee
        /// </summary>
        public int? EmployeeReference { get; set; }

        /// <summary>
        /// The employee reference is nullable, so an entry can exist before it is linked to an
        /// employee.
        /// </summary>
        protected EmployeeEntry()
        {
            
        }
    }

    public class EmployeePaymentCollection : BaseCollection<EmployeePayment>
    {
        public EmployeePaymentCollection() : base()
        {
            
        }
    }

    /// <summary>
    /// Represents an employee payment
    /// </summary>
    [Serializable]
    public class EmployeePayment : EmployeePayrollEntry
    {
        public int? PaymentReference { get; set; }

        public string PaymentName { get; set; }

        public EmployeePayment() 
        {
            
        }

    }

    /// <summary>
    /// Represents an entry relating to payroll which is linked to an employee
    /// </summary>
    [Serializable]
    public abstract class EmployeePayrollEntry : EmployeeEntry
    {
        /// <summary>
        /// The quantity of hours
        /// </summary>
        public double? Hours { get; set; }

        /// <summary>
        /// Hours and Rate are nullable, so a missing value stays separate from zero.
        /// </summary>
        public double? Rate { get; set; }

        protected EmployeePayrollEntry()
        {
            
        }
    }
}
