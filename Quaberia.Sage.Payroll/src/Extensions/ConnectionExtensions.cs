/*
 * Extension methods on the payroll COM Connection that find one employee, payment or deduction
 * record and return the cursor object left on it, or null when nothing matches. Employees come
 * straight from the connection, while payment and deduction cursors are reached through the
 * Company object the connection hands back. Lookups by reference or by description scan forward
 * from the first record, and FetchPayment and FetchDeduction choose which of the two to run.
 */
using PAYSDOLib;

namespace Quaberia.Sage.Payroll.Extensions
{
    public static class ConnectionExtensions
    {
        #region Employee Methods

        /// <summary>
        /// Asks the connection to fill the ref argument with its employee cursor; the result is
        /// whatever the COM call leaves there, which may be null.
        /// </summary>
        private static Employee FetchEmployees(this Connection connection)
        {
            Employee employee = null;
            connection.GetEmployee(ref employee);

            return employee;
        }

        /// <summary>
        /// Moves the employee cursor to the given reference and returns it only if the move landed
        /// on a record; an Index of -1 afterwards is taken as no match and gives null.
        /// </summary>
        public static Employee FetchEmployeeByReference(this Connection connection, int employeeReference)
        {
            Employee result = null;
            var employee = connection.FetchEmployees();
            if (employee != null)
            {
                employee.MoveToReference(employeeReference);
                if (employee.Index != -1)
                {
                    result = employee;
                    employee = null;
                }
            }

            return result;
        }

        #endregion

        #region Payment Methods

        /// <summary>
        /// Payments are reached through the company rather than the connection, so this returns
        /// null when no company is handed back.
        /// </summary>
        private static Payment FetchPayments(this Connection connection)
        {
            Payment result = null;
            Company company = null;
            connection.GetCompany(ref company);
            if (company != null)
            {
                company.GetPayment(ref result);

                company = null;
            }
            return result;
        }

        /// <summary>
        /// The reference takes priority: with paymentReference 5 and paymentName "Bonus", only
        /// reference 5 is searched and the name is ignored even if that search fails; the name is
        /// used only when the reference is null.
        /// </summary>
        public static Payment FetchPayment(this Connection connection, int? paymentReference, string paymentName)
        {
            Payment result = null;
            if (paymentReference.HasValue)
            {
                result = connection.FetchPaymentByReference(paymentReference.Value);
            }
            else
            {
                result = connection.FetchPaymentByDescription(paymentName);
            }

            return result;
        }

        /// <summary>
        /// Returns the cursor itself, left on the matching record, so the caller reads its fields
        /// as the current row; an empty collection skips the scan and yields null.
        /// </summary>
        public static Payment FetchPaymentByReference(this Connection connection, int reference)
        {
            Payment result = null;
            var found = false;
            var payment = connection.FetchPayments();
            if (payment.Count > 0)
            {
                payment.MoveFirst();

                // Steps forward one record at a time and stops after checking the record whose
                // Index is Count - 1, so Index is treated as zero-based; with Count 3 the records
                // at 0, 1 and 2 are checked and a miss on 2 ends with null.
                while (!found)
                {
                    if (payment.Reference == reference)
                    {
                        found = true;
                        break;
                    }
                    else if (payment.Index == payment.Count - 1)
                    {
                        break; ;
                    }
                    else
                    {
                        payment.MoveNext();
                    }
                }
            }

            if (found)
            {
                result = payment;
            }

            return result;
        }

        /// <summary>
        /// Uses C# string equality, which is exact and case-sensitive, so "bonus" does not match
        /// "Bonus"; the first match wins and later duplicates are never reached.
        /// </summary>
        public static Payment FetchPaymentByDescription(this Connection connection, string description)
        {
            Payment result = null;
            var payment = connection.FetchPayments();
            if (payment != null && payment.Count > 0)
            {
                payment.MoveFirst();
                var found = false;

                while (!found)
                {
                    if (payment.Description == description)
                    {
                        found = true;
                        break;
                    }
                    else if (payment.Index == payment.Count - 1)
                    {
                        break; ;
                    }
                    else
                    {
                        payment.MoveNext();
                    }
                }

                if (found)
                {
                    result = payment;
                }
                payment = null;
            }

            return result;
        }

        #endregion

        #region Deduction Methods

        /// <summary>
        /// Same route as FetchPayments, through the company, but for the deduction cursor.
        /// </summary>
        private static Deduction FetchDeductions(this Connection connection)
        {
            Deduction result = null;
            Company company = null;
            connection.GetCompany(ref company);
            if (company != null)
            {
                company.GetDeduction(ref result);

                company = null;
            }
            return result;
        }

        /// <summary>
        /// Same precedence as FetchPayment: a non-null deductionReference is searched alone, and
        /// deductionName is used only when it is null.
        /// </summary>
        public static Deduction FetchDeduction(this Connection connection, int? deductionReference, string deductionName)
        {
            Deduction result = null;
            if (deductionReference.HasValue)
            {
                result = connection.FetchDeductionByReference(deductionReference.Value);
            }
            else
            {
                result = connection.FetchDeductionByDescription(deductionName);
            }

            return result;
        }

        /// <summary>
        /// Same forward scan as FetchPaymentByReference, returning the deduction cursor left on the
        /// first record whose Reference matches, or null.
        /// </summary>
        public static Deduction FetchDeductionByReference(this Connection connection, int reference)
        {
            Deduction result = null;
            var found = false;
            var deduction = connection.FetchDeductions();
            if (deduction.Count > 0)
            {
                deduction.MoveFirst();

                while (!found)
                {
                    if (deduction.Reference == reference)
                    {
                        found = true;
                        break;
                    }
                    else if (deduction.Index == deduction.Count - 1)
                    {
                        break; ;
                    }
                    else
                    {
                        deduction.MoveNext();
                    }
                }
            }

            if (found)
            {
                result = deduction;
            }

            return result;
        }

        /// <summary>
        /// Exact, case-sensitive match on Description; the first matching deduction is returned as
        /// the current record.
        /// </summary>
        public static Deduction FetchDeductionByDescription(this Connection connection, string description)
        {
            Deduction result = null;
            var deduction = connection.FetchDeductions();
            if (deduction != null && deduction.Count > 0)
            {
                deduction.MoveFirst();
                var found = false;

                while (!found)
                {
                    if (deduction.Description == description)
                    {
                        found = true;
                        break;
                    }
                    else if (deduction.Index == deduction.Count - 1)
                    {
                        break; ;
                    }
                    else
                    {
                        deduction.MoveNext();
                    }
                }

                if (found)
                {
                    result = deduction;
                }
                deduction = null;
            }

            return result;
        }

        #endregion
    }
}
