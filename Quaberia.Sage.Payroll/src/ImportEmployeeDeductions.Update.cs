using EmployeeDeduction = WeltaFen.Objects.EmployeeDeduction;

namespace Quaberia.Sage.Payroll
{
    public partial class ImportEmployeeDeductions
    {
        /// <summary>
        /// Only the values given in the record are written, so a missing hours or rate leaves the
        /// stored value unchanged.
        /// </summary>
        private void UpdateDeduction(PAYSDOLib.EmployeeDeduction employeeDeduction, EmployeeDeduction recordToProcess)
        {
            if (recordToProcess.Hours.HasValue)
            {
                employeeDeduction.Hours = recordToProcess.Hours.Value;
            }

            if (recordToProcess.Rate.HasValue)
            {
                employeeDeduction.Rate = recordToProcess.Rate.Value;
            }
        }
    }
}
