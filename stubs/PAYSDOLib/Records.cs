// Stands in for the record objects of the Sage 50 Payroll Data Objects COM library (PAYSDOLib): each is a
// cursor over rows of the company store (Index is 0-based, -1 before the first move or when nothing
// matched); employees hold their deductions and absences, which Employee.Update writes back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PAYSDOLib
{
    public abstract class Records
    {
        internal List<XElement> Rows;

        protected Records(IEnumerable<XElement> rows)
        {
            Rows = rows.ToList();
            Index = -1;
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public int Index { get; protected set; }

        protected XElement Current
        {
            get { return Rows[Index]; }
        }

        public void MoveFirst()
        {
            Index = Count > 0 ? 0 : -1;
        }

        public void MoveNext()
        {
            if (Index < Count - 1)
            {
                Index++;
            }
        }

        /// <summary>Adds a row after the last one and makes it current.</summary>
        protected void AddRow(XElement parent, XElement row)
        {
            parent.Add(row);
            Rows.Add(row);
            Index = Count - 1;
        }
    }

    public class Employee : Records
    {
        private readonly Store _store;
        private readonly XDocument _document;

        internal Employee(Store store) : this(store, store.Load("Employees"))
        {
        }

        private Employee(Store store, XDocument document) : base(document.Root.Elements("Employee"))
        {
            _store = store;
            _document = document;
        }

        public void MoveToReference(int reference)
        {
            Index = Rows.FindIndex(row => (int)row.Attribute("Reference") == reference);
        }

        public void GetDeduction(ref EmployeeDeduction deduction)
        {
            deduction = new EmployeeDeduction(Current);
        }

        public void GetAbsence(ref EmployeeAbsence absence)
        {
            absence = new EmployeeAbsence(Current);
        }

        /// <summary>Saves the employees, with the deductions and absences added or changed on them.</summary>
        public void Update()
        {
            _store.Save(_document);
        }
    }

    public class EmployeeDeduction : Records
    {
        private readonly XElement _employee;

        internal EmployeeDeduction(XElement employee) : base(employee.Elements("Deduction"))
        {
            _employee = employee;
        }

        public int Reference
        {
            get { return (int)Current.Attribute("Reference"); }
        }

        public double Hours
        {
            get { return (double?)Current.Attribute("Hours") ?? 0; }
            set { Current.SetAttributeValue("Hours", value); }
        }

        public double Rate
        {
            get { return (double?)Current.Attribute("Rate") ?? 0; }
            set { Current.SetAttributeValue("Rate", value); }
        }

        /// <summary>Links the employee to the company deduction of the reference.</summary>
        public void Add(int reference)
        {
            AddRow(_employee, new XElement("Deduction", new XAttribute("Reference", reference)));
        }
    }

    public class EmployeeAbsence : Records
    {
        private readonly XElement _employee;

        internal EmployeeAbsence(XElement employee) : base(employee.Elements("Absence"))
        {
            _employee = employee;
        }

        public DateTime AbsenceStartDate
        {
            get { return (DateTime)Current.Attribute("StartDate"); }
            set { Current.SetAttributeValue("StartDate", value); }
        }

        public DateTime AbsenceEndDate
        {
            get { return (DateTime)Current.Attribute("EndDate"); }
            set { Current.SetAttributeValue("EndDate", value); }
        }

        public eAbsenceCode AbsenceCode
        {
            get { return (eAbsenceCode)Enum.Parse(typeof(eAbsenceCode), (string)Current.Attribute("AbsenceCode")); }
            set { Current.SetAttributeValue("AbsenceCode", value); }
        }

        public eHalfDayType HalfDayType
        {
            get { return (eHalfDayType)Enum.Parse(typeof(eHalfDayType), (string)Current.Attribute("HalfDayType")); }
            set { Current.SetAttributeValue("HalfDayType", value); }
        }

        public string Comment
        {
            get { return (string)Current.Attribute("Comment"); }
            set { Current.SetAttributeValue("Comment", value); }
        }

        /// <summary>Adds a one-day absence on the date; the code is the general one until set.</summary>
        public void Add(DateTime date, eHalfDayType halfDayType)
        {
            AddRow(_employee, new XElement("Absence", new XAttribute("StartDate", date), new XAttribute("EndDate", date),
                new XAttribute("AbsenceCode", eAbsenceCode.SspGeneral), new XAttribute("HalfDayType", halfDayType)));
        }
    }

    public class Company
    {
        private readonly Store _store;

        internal Company(Store store)
        {
            _store = store;
        }

        public void GetPayment(ref Payment payment)
        {
            payment = new Payment(_store.Load("Payments").Root.Elements("Payment"));
        }

        public void GetDeduction(ref Deduction deduction)
        {
            deduction = new Deduction(_store.Load("Deductions").Root.Elements("Deduction"));
        }
    }

    /// <summary>A pay element or deduction of the company: its reference and description.</summary>
    public abstract class PayElement : Records
    {
        protected PayElement(IEnumerable<XElement> rows) : base(rows)
        {
        }

        public int Reference
        {
            get { return (int)Current.Attribute("Reference"); }
        }

        public string Description
        {
            get { return (string)Current.Attribute("Description"); }
        }
    }

    public class Payment : PayElement
    {
        internal Payment(IEnumerable<XElement> rows) : base(rows)
        {
        }
    }

    public class Deduction : PayElement
    {
        internal Deduction(IEnumerable<XElement> rows) : base(rows)
        {
        }
    }
}
