/*
 * Holds the string constants shared by the payroll tasks: task names and help page paths used in
 * attributes, workflow variable keys, log and validation messages, and the labels and descriptions
 * of the file settings. They are const so they can be passed as attribute arguments, as
 * TaskAttribute, HelpLink, DisplayName and Description do.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.Sage.Payroll
{
    public class Consts
    {
        public const string LibraryName = "Sage Payroll";

        #region Tasks

        /// <summary>
        /// Each task name is also that task's default Name. Lower-cased with spaces turned into
        /// underscores, it becomes part of the default output file names.
        /// </summary>
        public const string ImportEmployeePayments = "Import Employee Payments";
        public const string ImportEmployeePaymentsHelp = "sage-50-payroll/import-employee-payments.html";

        public const string ImportEmployeeDeductions = "Import Employee Deductions";
        public const string ImportEmployeeDeductionsHelp = "sage-50-payroll/import-employee-deductions.html";

        public const string ImportEmployeeAbsences = "Import Employee Absences";
        public const string ImportEmployeeAbsencesHelp = "sage-50-payroll/import-employee-absences.html";

        #endregion

        #region Help Docs

        /// <summary>
        /// Relative help page path, in the same form as the per-task help constants.
        /// </summary>
        public const string ConnectionHelp = "sage-50-payroll/connection.html";

        #endregion

        /// <summary>
        /// Keys under which connection details are stored in and read from the parent workflow's
        /// variables.
        /// </summary>
        public class Variables
        {
            public const string DataPath = "SAGE.PAYROLL.DATAPATH";
            public const string Username = "SAGE.PAYROLL.USERNAME";
            public const string Password = "SAGE.PAYROLL.PASSWORD";
        }

        /// <summary>
        /// NoConnection is logged when Connect returns false. The absence import also uses it as
        /// the error Name when saving an employee raises a COM error.
        /// </summary>
        public class Error
        {
            public const string Name = "Error";
            public const string NoConnection = "No connection to Sage 50 Payroll.";
            public const string CompanyList = "Unable to list Sage 50 Payroll companies.";
            public const string InvalidDetails = "Datapath, username or password invalid.  Please check details.";
        }

        public class Validation
        {
            /// <summary>
            /// Used as the Name of each per-record validation error raised in the shown tasks, with
            /// one of the messages below as its Description.
            /// </summary>
            public const string Name = "Validation";
            public const string InvalidEmployeeReference = "Invalid employee reference.";
            public const string EmployeeNotFound = "Employee not found.";
            public const string PaymentNotFound = "Payment not found.";
            public const string OnlyUserDefinedPayElementsSupported = "Only user defined Pay Elements can be set.";
            public const string DeductionNotFound = "Deduction not found.";
            public const string EmployeeNoPaymentNoInsert = "Employee not associated with payment and the Record Operation specified was not a type of Insert.";
            public const string EmployeePaymentNoUpdate = "Record Operation specified was not a type of Update so none of the Employee payment values have been updated.";

            public const string EmployeeNoDeductionNoInsert = "Employee not associated with deduction and the Record Operation specified was not a type of Insert.";
            public const string EmployeeDeductionNoUpdate = "Record Operation specified was not a type of Update so none of the Employee deduction values have been updated.";

            /// <summary>
            /// In the absence import, the NoInsert message covers a record with no absence on its
            /// date whose operation is not an insert. The NoUpdate message covers a date that
            /// already has an absence where the operation is not an update.
            /// </summary>
            public const string EmployeeNoAbsenceNoInsert = "Employee not associated with a absence on the specified date and the Record Operation specified was not a type of Insert.";
            public const string EmployeeAbsenceNoUpdate = "Record Operation specified was not a type of Update so the Employee absence will not be updated.";
        }

        public class Setting
        {
            /// <summary>
            /// Each setting name is both the property's display name and the name passed to
            /// OpenRead or OpenWrite for that file.
            /// </summary>
            public const string InputFile = "Input File";
            public const string InputFileDescription = "The XML file containing the records to import into Sage Payroll.";
            public const string SuccessFile = "Success File";
            public const string SuccessFileDescription = "The file path to save records that were successfully imported into Sage Payroll to.";
            public const string FailFile = "Fail File";
            public const string FailFileDescription = "The file path to save records that could not be imported into Sage Payroll to.";
        }
    }
}
