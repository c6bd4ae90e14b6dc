/*
 * Adds an employee lookup step in front of the per-record import for record types that carry an
 * employee reference. ImportRecord, which the base import loop calls for each record, looks up the
 * reference through the open PayrollConnection and hands the found employee to the subclass's
 * ImportEmployeeRecord. If the reference is missing or no employee matches it, ImportRecord adds a
 * validation error to the record, logs it and returns false, so the record goes to the fail file.
 */
using PAYSDOLib;
using System;
using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.Payroll.Extensions;

namespace Quaberia.Sage.Payroll
{
    public abstract class BasePayrollEmployeeImportTask<Type, CollectionType> : BasePayrollImportTask<Type, CollectionType>
        where Type : EmployeeEntry
        where CollectionType : BaseCollection<Type>, new()
    {
        /// <summary>
        /// Receives an employee already fetched by ImportRecord for the record's reference. Its
        /// return value decides whether the record is written to the success file or the fail file.
        /// </summary>
        protected abstract bool ImportEmployeeRecord(PAYSDOLib.Employee employee, Type recordToProcess);

        public BasePayrollEmployeeImportTask(string defaultTaskName) : base(defaultTaskName)
        {
        }

        protected override bool ImportRecord(Type recordToProcess)
        {
            bool success = false;

            // A null reference is rejected before any payroll call is made, and it gets a
            // different message from a reference that matches no employee.
            if (recordToProcess.EmployeeReference != null)
            {                
                PAYSDOLib.Employee employee = PayrollConnection.FetchEmployeeByReference(recordToProcess.EmployeeReference.Value);

                if (employee != null)
                {
                    success = ImportEmployeeRecord(employee, recordToProcess);
                }
                else
                {
                    recordToProcess.Errors.Add(
                        new WeltaFen.Objects.Error()
                        {
                            Name = Consts.Validation.Name,
                            Description = Consts.Validation.EmployeeNotFound
                        });

                    _log.Error(string.Format(GetErrorMessageFormatString(recordToProcess), Consts.Validation.EmployeeNotFound));
                }
            }
            else
            {
                recordToProcess.Errors.Add(
                    new WeltaFen.Objects.Error()
                    {
                        Name = Consts.Validation.Name,
                        Description = Consts.Validation.InvalidEmployeeReference
                    });

                _log.Error(string.Format(GetErrorMessageFormatString(recordToProcess), Consts.Validation.InvalidEmployeeReference));
            }

            return success;
        }
    }
}
