/*
 * Imports employee absences into Sage Payroll, one single-day absence per record. For each record
 * whose employee was found, ImportEmployeeRecord walks the employee's absence list looking for an
 * absence that starts on the record's date. A match is updated when the record's operation is an
 * update, a new absence is added when there is no match and the operation is an insert, and any
 * other combination is a validation error. UpdateAbsence writes the field values, mapping the
 * record's absence and day types onto the payroll enums, and the employee is saved only after a
 * successful change.
 */
using PAYSDOLib;
using System;
using System.Runtime.InteropServices;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.Payroll.Extensions;
using EmployeeAbsence = WeltaFen.Objects.EmployeeAbsence;

namespace Quaberia.Sage.Payroll
{
    [Serializable]
    [TaskAttribute(Consts.ImportEmployeeAbsences, Core.TaskCategory.Workflow)]
    [HelpLink(Consts.ImportEmployeeAbsencesHelp)]
    public class ImportEmployeeAbsences : BasePayrollEmployeeImportTask<EmployeeAbsence, EmployeeAbsenceCollection>
    {
        public ImportEmployeeAbsences() : base(Consts.ImportEmployeeAbsences)
        {
        }

        /// <summary>
        /// The single Company collection this task reads from the input and writes to the success
        /// and fail files.
        /// </summary>
        protected override EmployeeAbsenceCollection GetCollection(WeltaFen.Objects.Company company)
        {
            return company.EmployeeAbsences;
        }

        protected override void SetCollection(WeltaFen.Objects.Company company, EmployeeAbsenceCollection collection)
        {
            company.EmployeeAbsences = collection;
        }

        protected override bool ImportEmployeeRecord(PAYSDOLib.Employee employee, EmployeeAbsence recordToProcess)
        {
            bool success = false;

            var absenceFound = false;
            PAYSDOLib.EmployeeAbsence employeeAbsence = null;

            // Fills employeeAbsence with the employee's absence list, which is then walked as a
            // cursor; the same object is later used to add or edit the absence.
            employee.GetAbsence(ref employeeAbsence);

            // absenceIndex tracks the 1-based cursor position so the loop stops at the last entry.
            // With Count 3, positions 1, 2 and 3 are each compared once, and after a miss at
            // position 3 the check 3 >= 3 ends the loop.
            int absenceIndex = 1;
            if (employeeAbsence.Count > 0)
            {
                employeeAbsence.MoveFirst();

                while(absenceFound == false)
                {
                    // Only the date parts are compared, so times on either side are ignored. The
                    // first absence starting on that day wins, and on a match the cursor stays on
                    // it for UpdateAbsence.
                    if (recordToProcess.Date.Date == employeeAbsence.AbsenceStartDate.Date)
                    {
                        absenceFound = true;
                        break;
                    }

                    if (absenceIndex >= employeeAbsence.Count)
                    {
                        break;
                    }

                    employeeAbsence.MoveNext();
                    absenceIndex++;
                }
            }

            if (absenceFound == false)
            {
                // Records with no operation set were turned into updates by the base loop, so they
                // never take this insert branch.
                if (recordToProcess.IsInsert())
                {
                    // Missing types are defaulted on the record itself, so the defaults also
                    // appear in the success file.
                    if (!recordToProcess.AbsenceType.HasValue)
                    {
                        recordToProcess.AbsenceType = AbsenceTypeEnum.SSPGeneral;
                    }

                    if (!recordToProcess.DayType.HasValue)
                    {
                        recordToProcess.DayType = DayTypeEnum.FullDay;
                    }

                    // Adds the absence with its date and half-day type, then UpdateAbsence sets
                    // the remaining fields through the same object.
                    employeeAbsence.Add(recordToProcess.Date.Date, GetHalfDayTypeFromQuaberiaDayType(recordToProcess.DayType.Value));
                    UpdateAbsence(employeeAbsence, recordToProcess);

                    success = true;
                }
                else
                {
                    recordToProcess.Errors.Add(
                        new WeltaFen.Objects.Error()
                        {
                            Name = Consts.Validation.Name,
                            Description = Consts.Validation.EmployeeNoAbsenceNoInsert
                        });

                    _log.Error(string.Format(GetErrorMessageFormatString(recordToProcess), Consts.Validation.EmployeeNoAbsenceNoInsert));
                }
            }
            else
            {
                // An existing absence on that date is changed only for an update. An insert for a
                // date that already has an absence is rejected instead of adding a second one.
                if (recordToProcess.IsUpdate())
                {
                    UpdateAbsence(employeeAbsence, recordToProcess);
                    success = true;
                }
                else
                {
                    recordToProcess.Errors.Add(
                       new WeltaFen.Objects.Error()
                       {
                           Name = Consts.Validation.Name,
                           Description = Consts.Validation.EmployeeAbsenceNoUpdate
                       });

                    _log.Error(string.Format(GetErrorMessageFormatString(recordToProcess), Consts.Validation.EmployeeAbsenceNoUpdate));
                }
            }

            // employee.Update commits the changes only when a branch above succeeded, so a failed
            // record leaves the employee unsaved.
            if (success)
            {
                try
                {
                    employee.Update();
                    success = true;
                }
                catch (COMException ex)
                {
                    // A COM error while saving marks the record as failed, with the exception's
                    // message. Other exception types are not caught here; they end the whole run
                    // through the base task's catch.
                    recordToProcess.Errors.Add(
                       new WeltaFen.Objects.Error()
                       {
                           Name = Consts.Error.NoConnection,
                           Description = ex.Message
                       });

                    _log.Error(ex);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Returns a format string whose trailing {0} receives the error message. For example,
        /// reference 42 with no date gives "Error importing absence for employee with reference 42:
        /// {0}".
        /// </summary>
        protected override string GetErrorMessageFormatString(EmployeeAbsence record)
        {
            var employeeReference = record.EmployeeReference;

            string dateString = string.Empty;

            // An unset date (DateTime.MinValue) is left out of the message.
            if (record.Date != DateTime.MinValue)
            {
                dateString = string.Format(" on {0}", record.Date.ToString("dd-MM-yyyy"));
            }

            return string.Format(
                "Error importing absence for employee with reference {0}{1}",
                employeeReference,
                dateString) + ": {0}";
        }


        /// <summary>
        /// Maps each imported absence type to a payroll absence code; a value with no matching case
        /// falls back to SspGeneral.
        /// </summary>
        private eAbsenceCode GetAbsenceCodeFromQuaberiaAbsenceType(AbsenceTypeEnum absenceType)
        {
            switch (absenceType)
            {
                case AbsenceTypeEnum.SSPWaiting: //NSC Accident Ssp Waiting Day
                    return eAbsenceCode.SspWaitingDay;
                case AbsenceTypeEnum.SSPQualifyingDay:
                    return eAbsenceCode.SspQualifyingDay;
                case AbsenceTypeEnum.SSPNonQualifyingDay:
                    return eAbsenceCode.SspNonQualifyingDay;
                case AbsenceTypeEnum.SSPGeneral:
                    return eAbsenceCode.SspGeneral;
                case AbsenceTypeEnum.SSPWithheld:
                    return eAbsenceCode.SspWithheld;
                case AbsenceTypeEnum.HolidayTaken:
                    return eAbsenceCode.HolidayTaken;
                case AbsenceTypeEnum.HolidayBooked:
                    return eAbsenceCode.HolidayBooked;
                case AbsenceTypeEnum.Authorised:
                    return eAbsenceCode.Authorised;
                case AbsenceTypeEnum.Unauthorised:
                    return eAbsenceCode.Unauthorised;
                case AbsenceTypeEnum.Medical:
                    return eAbsenceCode.Medical;
                case AbsenceTypeEnum.Educational:
                    return eAbsenceCode.Educational;
                case AbsenceTypeEnum.Compassionate:
                    return eAbsenceCode.Compassionate;
                case AbsenceTypeEnum.Maternity:
                    return eAbsenceCode.Maternity;
                case AbsenceTypeEnum.Paternity:
                    return eAbsenceCode.Paternity;
                case AbsenceTypeEnum.Jury:
                    return eAbsenceCode.JuryService;
                case AbsenceTypeEnum.Suspension:
                    return eAbsenceCode.Suspension;
                case AbsenceTypeEnum.Punctuality:
                    return eAbsenceCode.Punctuality;
                case AbsenceTypeEnum.Custom1:
                    return eAbsenceCode.Custom1;
                case AbsenceTypeEnum.Custom2:
                    return eAbsenceCode.Custom2;
                case AbsenceTypeEnum.Custom3:
                    return eAbsenceCode.Custom3;
                case AbsenceTypeEnum.Custom4:
                    return eAbsenceCode.Custom4;
                case AbsenceTypeEnum.Custom5:
                    return eAbsenceCode.Custom5;
                case AbsenceTypeEnum.Custom6:
                    return eAbsenceCode.Custom6;
                case AbsenceTypeEnum.Custom7:
                    return eAbsenceCode.Custom7;
                case AbsenceTypeEnum.Custom8:
                    return eAbsenceCode.Custom8;
                case AbsenceTypeEnum.Custom9:
                    return eAbsenceCode.Custom9;
            }

            return eAbsenceCode.SspGeneral;
        }

        /// <summary>
        /// Morning and Afternoon map directly; every other value, FullDay included, gives a full
        /// day.
        /// </summary>
        private eHalfDayType GetHalfDayTypeFromQuaberiaDayType(DayTypeEnum dayType)
        {
            switch (dayType)
            {
                case DayTypeEnum.Morning:
                    return eHalfDayType.Morning;
                case DayTypeEnum.Afternoon:
                    return eHalfDayType.Afternoon;
            }

            return eHalfDayType.FullDay;
        }

        /// <summary>
        /// Writes the record's fields onto the absence the cursor currently points at. The start
        /// and end are both set to the record's date, so each imported absence covers one day.
        /// </summary>
        private void UpdateAbsence(PAYSDOLib.EmployeeAbsence employeeAbsence, EmployeeAbsence recordToProcess)
        {
            employeeAbsence.AbsenceStartDate = recordToProcess.Date.Date;
            employeeAbsence.AbsenceEndDate = recordToProcess.Date.Date; //Make the end date the same as the start date

            // Absence type, day type and comment are written only when supplied; otherwise the
            // absence keeps its existing values for them.
            if (recordToProcess.AbsenceType.HasValue)
            {
                employeeAbsence.AbsenceCode = GetAbsenceCodeFromQuaberiaAbsenceType(recordToProcess.AbsenceType.Value);
            }

            if (recordToProcess.DayType.HasValue)
            {
                employeeAbsence.HalfDayType = GetHalfDayTypeFromQuaberiaDayType(recordToProcess.DayType.Value);
            }

            if(recordToProcess.Comment != null)
            {
                employeeAbsence.Comment = recordToProcess.Comment;
            }
        }
    }
}
