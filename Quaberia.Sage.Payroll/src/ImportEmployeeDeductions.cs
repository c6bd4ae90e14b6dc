/*
 * Imports employee deduction records into Sage payroll through the PAYSDOLib COM objects, as one
 * concrete import task. The generic base runs the import and calls GetCollection, SetCollection
 * and GetErrorMessageFormatString here. ImportEmployeeRecord is given a PAYSDOLib employee and one
 * record. It resolves the deduction, scans that employee's deductions for it, and adds or updates
 * the link depending on whether a match exists and on the record's operation. It saves only
 * through employee.Update. Every failure adds an Error to the record and logs it, so the record
 * lands in the fail collection.
 */
using PAYSDOLib;
using System;
using System.Runtime.InteropServices;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.Payroll.Extensions;
using EmployeeDeduction = WeltaFen.Objects.EmployeeDeduction;

namespace Quaberia.Sage.Payroll
{
    [Serializable]
    [TaskAttribute(Consts.ImportEmployeeDeductions, Core.TaskCategory.Workflow)]
    [HelpLink(Consts.ImportEmployeeDeductionsHelp)]
    public partial class ImportEmployeeDeductions : BasePayrollEmployeeImportTask<EmployeeDeduction, EmployeeDeductionCollection>
    {
        /// <summary>
        /// The task name passed up sets Name and the base's default output file names, which are
        /// lowercased with spaces turned to underscores.
        /// </summary>
        public ImportEmployeeDeductions() : base(Consts.ImportEmployeeDeductions)
        {
        }

        /// <summary>
        /// The base reads the records to import from the deserialized input company through this
        /// accessor.
        /// </summary>
        protected override EmployeeDeductionCollection GetCollection(WeltaFen.Objects.Company company)
        {
            return company.EmployeeDeductions;
        }

        /// <summary>
        /// The base calls this twice on a fresh company, once with the success records and once
        /// with the fail records, so each output file holds only this collection.
        /// </summary>
        protected override void SetCollection(WeltaFen.Objects.Company company, EmployeeDeductionCollection collection)
        {
            company.EmployeeDeductions = collection;
        }

        /// <summary>
        /// Fails with DeductionNotFound when the deduction can't be looked up by reference or name,
        /// before the employee's deductions are read.
        /// </summary>
        protected override bool ImportEmployeeRecord(PAYSDOLib.Employee employee, EmployeeDeduction recordToProcess)
        {
            bool success = false;
            // The deduction is looked up from both the record's reference and its name; a null
            // result leads to the DeductionNotFound branch at the end.
            PAYSDOLib.Deduction deduction = PayrollConnection.FetchDeduction(recordToProcess.DeductionReference, recordToProcess.DeductionName);
                
            if (deduction != null)
            {
                bool deductionFound = false;
                PAYSDOLib.EmployeeDeduction employeeDeduction = null;

                // GetDeduction fills employeeDeduction by reference with a cursor over the
                // employee's deductions, and later Add and UpdateDeduction act on that same
                // object.
                employee.GetDeduction(ref employeeDeduction);

                //Not rendundant check.  Sage documentation implies you need to call EmployeeDeduction.MoveFirst, 
                //but this causes issues if there are no rows in the collection.
                if (employeeDeduction.Count > 0)
                {
                    employeeDeduction.MoveFirst();

                    // The loop ends on a match or on the last row. Breaking on a match leaves the
                    // cursor on the matching row for UpdateDeduction. For example, with Count 3 it
                    // checks Index 0, 1 and 2 and stops once Index reaches 2.
                    while(deductionFound == false)
                    {
                        // Employee deductions are matched by the resolved deduction's reference,
                        // not by the reference or name in the record.
                        if (employeeDeduction.Reference == deduction.Reference)
                        {
                            deductionFound = true;
                            break;
                        }

                        // Index is compared with Count - 1, so this stop treats it as 0-based,
                        // unlike the absence loop's own 1-based counter.
                        if (employeeDeduction.Index >= employeeDeduction.Count - 1)
                        {
                            break;
                        }

                        employeeDeduction.MoveNext();
                    }
                }

                if (deductionFound == false)
                {
                    // Only an insert may create a missing link. Records with no operation arrive
                    // as updates, so by default they fail here rather than being added.
                    if (recordToProcess.IsInsert())
                    {
                        // Add creates the link to the deduction; UpdateDeduction then fills the
                        // values from the record.
                        employeeDeduction.Add(deduction.Reference);
                        UpdateDeduction(employeeDeduction, recordToProcess);

                        success = true;
                    }
                    else
                    {
                        // Errors added to the record are written out with it in the fail file.
                        recordToProcess.Errors.Add(
                            new WeltaFen.Objects.Error()
                            {
                                Name = Consts.Validation.Name,
                                Description = Consts.Validation.EmployeeNoDeductionNoInsert
                            });

                        _log.Error(string.Format(GetErrorMessageFormatString(recordToProcess), Consts.Validation.EmployeeNoDeductionNoInsert));
                    }
                }
                else
                {
                    // An existing link is changed only for an update, so an insert of a deduction
                    // the employee already has is rejected.
                    if (recordToProcess.IsUpdate())
                    {
                        UpdateDeduction(employeeDeduction, recordToProcess);
                        success = true;
                    }
                    else
                    {
                        recordToProcess.Errors.Add(
                           new WeltaFen.Objects.Error()
                           {
                               Name = Consts.Validation.Name,
                               Description = Consts.Validation.EmployeeDeductionNoUpdate
                           });

                        _log.Error(string.Format(GetErrorMessageFormatString(recordToProcess), Consts.Validation.EmployeeDeductionNoUpdate));
                    }
                }

                // Changes are saved only when a branch above succeeded, so a rejected record
                // leaves the employee unsaved.
                if (success)
                {
                    try
                    {
                        employee.Update();
                        success = true;
                    }
                    catch (COMException ex)
                    {
                        recordToProcess.Errors.Add(
                           new WeltaFen.Objects.Error()
                           {
                               Name = Consts.Error.NoConnection,
                               Description = ex.Message
                           });

                        _log.Error(ex);
                        // A COM failure while saving turns the result back to failure, so the
                        // record goes to the fail file despite the branch above.
                        success = false;
                    }
                }
            }
            else
            {
                recordToProcess.Errors.Add(
                    new WeltaFen.Objects.Error()
                    {
                        Name = Consts.Validation.Name,
                        Description = Consts.Validation.DeductionNotFound
                    });

                _log.Error(string.Format(GetErrorMessageFormatString(recordToProcess), Consts.Validation.DeductionNotFound));
            }

            // This is false on every error path and true only after a successful save.
            return success;
        }

        /// <summary>
        /// Returns a format string whose remaining placeholder takes the validation message. For
        /// example, deduction reference 7 and employee 12 give "Error importing deduction with
        /// reference 7 for employee with reference 12: {0}".
        /// </summary>
        protected override string GetErrorMessageFormatString(EmployeeDeduction record)
        {
            var employeeReference = record.EmployeeReference;

            string deductionTypeString = string.Empty;

            // The reference takes precedence over the name in the message when both are given.
            if(record.DeductionReference.HasValue)
            {
                deductionTypeString = string.Format(" deduction with reference {0}", record.DeductionReference.Value);
            }
            else if(!string.IsNullOrEmpty(record.DeductionName))
            {
                deductionTypeString = string.Format(" deduction with name '{0}'", record.DeductionName);
            }
            else
            {
                // This case has no leading space, unlike the others, giving "Error importing
                // deduction for ...".
                deductionTypeString = "deduction";
            }

            // The ": {0}" is appended after formatting so it stays a placeholder for the caller's
            // own string.Format.
            return string.Format(
                "Error importing {0} for employee with reference {1}",
                deductionTypeString,
                employeeReference) + ": {0}";
        }
    }
}
