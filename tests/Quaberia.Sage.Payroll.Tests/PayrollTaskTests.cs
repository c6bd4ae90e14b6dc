using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Sage.Payroll.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using Company = WeltaFen.Objects.Company;

namespace Quaberia.Sage.Payroll.Tests
{
    public class PayrollTaskTests
    {
        readonly string _store, _folder;

        /// <summary>
        /// A payroll install found as the tasks find it (the App Paths key, the PaySDO files beside
        /// PAYROLL.EXE, regsvr32 on the path) and a company store: deductions 1 and 2, employees 1
        /// and 2, employee 1 with deduction 2 and a booked holiday on 4 March.
        /// </summary>
        public PayrollTaskTests()
        {
            WorkflowHost.InitDatabases();
            var install = WorkflowHost.NewFolder("payroll-install");
            foreach (var file in new[] { "PAYROLL.EXE", "PaySDO00.dll", "PaySDOUI00.dll" }) File.WriteAllText(Path.Combine(install, file), "");
            File.WriteAllText(Path.Combine(install, "regsvr32.exe"), "#!/bin/sh\n[ -f \"$2\" ]\n");
            Process.Start("chmod", "+x " + Path.Combine(install, "regsvr32.exe")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", install + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\PAYROLL.EXE", string.Empty, Path.Combine(install, "PAYROLL.EXE"));

            _store = WorkflowHost.NewFolder("payroll-company");
            _folder = WorkflowHost.NewFolder("payroll-files");
            new XElement("Company", new XElement("User", new XAttribute("Name", "MANAGER"), new XAttribute("Password", "secret"))).Save(Path.Combine(_store, "Company.xml"));
            new XElement("Deductions", Row(1, "Union Fees"), Row(2, "Pension")).Save(Path.Combine(_store, "Deductions.xml"));
            new XElement("Employees",
                new XElement("Employee", new XAttribute("Reference", 1),
                    new XElement("Deduction", new XAttribute("Reference", 2), new XAttribute("Hours", 1), new XAttribute("Rate", 5)),
                    new XElement("Absence", new XAttribute("StartDate", "2024-03-04T00:00:00"), new XAttribute("EndDate", "2024-03-04T00:00:00"), new XAttribute("AbsenceCode", "HolidayBooked"), new XAttribute("HalfDayType", "FullDay"))),
                new XElement("Employee", new XAttribute("Reference", 2))).Save(Path.Combine(_store, "Employees.xml"));
        }

        static XElement Row(int reference, string description) => new XElement("Deduction", new XAttribute("Reference", reference), new XAttribute("Description", description));

        XElement Employee(int reference) => XElement.Load(Path.Combine(_store, "Employees.xml")).Elements("Employee").Single(e => (int)e.Attribute("Reference") == reference);

        /// <summary>The task configured as a user would: a saved connection (the company file, a user, a password) and the three files.</summary>
        T Configure<T, TRecord, TCollection>(T task, Company input, string password = "secret")
            where T : BasePayrollImportTask<TRecord, TCollection> where TRecord : BasePayrollObject where TCollection : BaseCollection<TRecord>, new()
        {
            var connection = new SagePayrollCompany { DataPath = Path.Combine(_store, "Company.xml"), Username = "manager", Password = password, Title = "Payroll " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            task.ConnectionPointer = new ConnectionPointer<SagePayrollCompany>(connection);
            using (var stream = File.Create(Path.Combine(_folder, "input.xml"))) SerializeStreamHelper.Serialize(stream, input);
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(_folder, "input.xml"));
            task.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(_folder, "success.xml"));
            task.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(_folder, "fail.xml"));
            return task;
        }

        Company Output(string name)
        {
            using (var stream = File.OpenRead(Path.Combine(_folder, name))) return SerializeStreamHelper.Deserialize<Company>(stream);
        }

        [Fact]
        public void ImportEmployeeDeductionsAddsAndUpdatesDeductionsAndFailsUnknownEmployeesAndDeductions()
        {
            var input = new Company();
            input.EmployeeDeductions.Add(new EmployeeDeduction { EmployeeReference = 1, DeductionName = "Union Fees", Hours = 2, Rate = 10, RecordOperation = RecordOperationEnum.Insert });
            input.EmployeeDeductions.Add(new EmployeeDeduction { EmployeeReference = 2, DeductionReference = 1, Rate = 3, RecordOperation = RecordOperationEnum.Upsert });
            input.EmployeeDeductions.Add(new EmployeeDeduction { EmployeeReference = 1, DeductionReference = 2, Rate = 7.5, RecordOperation = RecordOperationEnum.Update });
            input.EmployeeDeductions.Add(new EmployeeDeduction { EmployeeReference = 9, DeductionReference = 1, RecordOperation = RecordOperationEnum.Insert });
            input.EmployeeDeductions.Add(new EmployeeDeduction { EmployeeReference = 2, DeductionName = "Parking", RecordOperation = RecordOperationEnum.Insert });
            var task = Configure<ImportEmployeeDeductions, EmployeeDeduction, EmployeeDeductionCollection>(new ImportEmployeeDeductions(), input);

            var run = WorkflowHost.SaveAndRun("payroll-deductions", null, task);

            var ran = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, ran.LastResult);
            Assert.Equal(new[] { 5, 3, 2 }, new[] { ran.InCount, ran.OutCount, ran.ErrorCount });
            Assert.Equal(new[] { "2:1:7.5", "1:2:10" }, Employee(1).Elements("Deduction").Select(d => d.Attribute("Reference").Value + ":" + d.Attribute("Hours").Value + ":" + d.Attribute("Rate").Value));
            Assert.Equal(new[] { "1:3" }, Employee(2).Elements("Deduction").Select(d => d.Attribute("Reference").Value + ":" + d.Attribute("Rate").Value));
            Assert.Equal(new int?[] { 1, 2, 1 }, Output("success.xml").EmployeeDeductions.Select(d => d.EmployeeReference));
            Assert.Equal(new[] { "Employee not found.", "Deduction not found." }, Output("fail.xml").EmployeeDeductions.Select(d => d.Errors.Cast<Error>().Single().Description));
            Assert.Contains(run.Log.Errors, e => e.EndsWith("deduction with name 'Parking' for employee with reference 2: Deduction not found."));
        }

        [Fact]
        public void ImportEmployeeAbsencesAddsNewDaysUpdatesUnsetOperationsAndFailsAnInsertOfABookedDayOrAMissingEmployee()
        {
            var input = new Company();
            input.EmployeeAbsences.Add(new EmployeeAbsence { EmployeeReference = 1, Date = new DateTime(2024, 3, 5, 9, 30, 0), AbsenceType = AbsenceTypeEnum.HolidayTaken, DayType = DayTypeEnum.Morning, Comment = "Dentist", RecordOperation = RecordOperationEnum.Insert });
            input.EmployeeAbsences.Add(new EmployeeAbsence { EmployeeReference = 2, Date = new DateTime(2024, 3, 6), RecordOperation = RecordOperationEnum.Insert });
            input.EmployeeAbsences.Add(new EmployeeAbsence { EmployeeReference = 1, Date = new DateTime(2024, 3, 4), AbsenceType = AbsenceTypeEnum.Medical });
            input.EmployeeAbsences.Add(new EmployeeAbsence { EmployeeReference = 1, Date = new DateTime(2024, 3, 4), RecordOperation = RecordOperationEnum.Insert });
            input.EmployeeAbsences.Add(new EmployeeAbsence { Date = new DateTime(2024, 3, 7), RecordOperation = RecordOperationEnum.Insert });
            var task = Configure<ImportEmployeeAbsences, EmployeeAbsence, EmployeeAbsenceCollection>(new ImportEmployeeAbsences(), input);

            var run = WorkflowHost.SaveAndRun("payroll-absences", null, task);

            var ran = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, ran.LastResult);
            Assert.Equal(new[] { 5, 3, 2 }, new[] { ran.InCount, ran.OutCount, ran.ErrorCount });
            Assert.Equal(new[] { "2024-03-04T00:00:00 Medical FullDay ", "2024-03-05T00:00:00 HolidayTaken Morning Dentist" },
                Employee(1).Elements("Absence").Select(a => string.Join(" ", new[] { "StartDate", "AbsenceCode", "HalfDayType", "Comment" }.Select(n => (string)a.Attribute(n)))));
            var added = Employee(2).Element("Absence");
            Assert.Equal("SspGeneral FullDay 2024-03-06T00:00:00", added.Attribute("AbsenceCode").Value + " " + added.Attribute("HalfDayType").Value + " " + added.Attribute("EndDate").Value);
            var success = Output("success.xml").EmployeeAbsences.Cast<EmployeeAbsence>().ToList();
            Assert.Equal(new[] { AbsenceTypeEnum.HolidayTaken, AbsenceTypeEnum.SSPGeneral, AbsenceTypeEnum.Medical }, success.Select(a => a.AbsenceType.Value).ToArray());
            Assert.Equal(RecordOperationEnum.Update, success[2].RecordOperation);
            Assert.Equal(new[] { Consts.Validation.EmployeeAbsenceNoUpdate, Consts.Validation.InvalidEmployeeReference }, Output("fail.xml").EmployeeAbsences.Select(a => a.Errors.Cast<Error>().Single().Description));
        }

        [Fact]
        public void AWrongPasswordFailsTheTaskAndTheConnectionTestAndLeavesTheStoreAsItWas()
        {
            var before = File.ReadAllText(Path.Combine(_store, "Employees.xml"));
            var input = new Company();
            input.EmployeeAbsences.Add(new EmployeeAbsence { EmployeeReference = 2, Date = new DateTime(2024, 3, 6), RecordOperation = RecordOperationEnum.Insert });
            input.EmployeeAbsences.Add(new EmployeeAbsence { EmployeeReference = 1, Date = new DateTime(2024, 3, 8), RecordOperation = RecordOperationEnum.Insert });
            var task = Configure<ImportEmployeeAbsences, EmployeeAbsence, EmployeeAbsenceCollection>(new ImportEmployeeAbsences(), input, "guess");

            var run = WorkflowHost.SaveAndRun("payroll-password", null, task);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("username or password is not valid"));
            Assert.Equal(before, File.ReadAllText(Path.Combine(_store, "Employees.xml")));
            var company = new SagePayrollCompany { DataPath = Path.Combine(_store, "Company.xml"), Username = "manager", Password = "guess" };
            Assert.False(company.TestConnection(out var message));
            Assert.StartsWith("Datapath, username or password invalid.", message);
            company.Password = "secret";
            Assert.True(company.TestConnection(out message));
        }
    }
}
