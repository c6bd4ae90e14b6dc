// Stand-in for the Act! CRM framework (Act.Framework): the users of the database and the lookups
// (criteria chains over a record kind's fields, evaluated against the stand-in database's records).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace Act.Framework.Users
{
    public partial class User
    {
        internal User(ActUserRecord record)
        {
            UserRecord = record;
        }

        internal ActUserRecord UserRecord { get; private set; }
        public Guid ID { get { return UserRecord.Id; } }
        public string Name { get { return UserRecord.Name; } }
        public string DisplayName { get { return UserRecord.DisplayName; } }
    }

    public partial class UserManager
    {
        private readonly ActFramework _framework;

        internal UserManager(ActFramework framework) { _framework = framework; }

        public User GetUser(Guid id)
        {
            ActUserRecord record = _framework.Database.FindUser(id);
            return record == null ? null : new User(record);
        }

        /// <summary>The user with the logon name, or else the display name.</summary>
        public User GetUser(string name)
        {
            ActUserRecord record = _framework.Database.FindUser(name)
                ?? _framework.Database.Users.FirstOrDefault(u => string.Equals(u.DisplayName, name, StringComparison.OrdinalIgnoreCase));
            return record == null ? null : new User(record);
        }

        public User[] ActiveUsers
        {
            get { return _framework.Database.Users.Select(u => new User(u)).ToArray(); }
        }
    }
}

namespace Act.Framework.Lookups
{
    /// <summary>How a criterion joins the next one in the chain.</summary>
    public enum LogicalOperator
    {
        None = 0,
        And = 1,
        Or = 2,
        Start = 3,
        End = 4
    }

    /// <summary>Comparison of a criterion; several names stand for the same comparison.</summary>
    public enum OperatorEnum
    {
        EqualTo = 0,
        Equal = 0,
        Equals = 0,
        OPR_EQ = 0,
        NotEqual = 1,
        GreaterThan = 2,
        Greater = 2,
        GreaterThanOrEqual = 3,
        GreaterThanOrEquals = 3,
        IsGreaterThanOrEqual = 3,
        biggerthanequal = 3,
        LessThan = 4,
        Less = 4,
        LessThanOrEqual = 5,
        LessThanOrEqualTo = 5,
        LessThanOrEquals = 5,
        LessThanEquals = 5,
        smallerthanequal = 5,
        Contains = 6,
        StartsWith = 7,
        EndsWith = 8
    }

    /// <summary>A field that criteria test, by real name TABLE.COLUMN.</summary>
    public partial class CriteriaColumn
    {
        public CriteriaColumn(string tableName, string columnName)
        {
            TableName = tableName.ToUpperInvariant();
            ColumnName = columnName.ToUpperInvariant();
        }

        public string TableName { get; private set; }
        public string ColumnName { get; private set; }
        public string RealName { get { return TableName + "." + ColumnName; } }
    }

    /// <summary>One condition of a lookup: column, comparison, value and how it joins the next condition.</summary>
    public partial class Criteria
    {
        public Criteria(LogicalOperator logicalOperator, int openParentheses, int closeParentheses, CriteriaColumn column, OperatorEnum op, object value)
        {
            LogicalOperator = logicalOperator;
            Column = column;
            Operator = op;
            Value = value;
        }

        public LogicalOperator LogicalOperator { get; set; }
        public CriteriaColumn Column { get; set; }
        public OperatorEnum Operator { get; set; }
        public object Value { get; set; }

        internal bool Matches(ActRecord record)
        {
            object actual = Column.ColumnName == IdColumn(record.Kind) ? record.Id : record[Column.RealName];
            object wanted = Value;

            if (actual is DateTime)
            {
                // Dates are compared in UTC, as the criteria give them.
                DateTime stored = ((DateTime)actual).Kind == DateTimeKind.Utc ? (DateTime)actual : ((DateTime)actual).ToUniversalTime();
                DateTime other = wanted is DateTime ? ((DateTime)wanted).ToUniversalTime() : DateTime.SpecifyKind(DateTime.Parse(Convert.ToString(wanted, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture), DateTimeKind.Utc);
                return Compare(stored.CompareTo(other));
            }

            if (actual is decimal || actual is int || actual is double)
                return wanted != null && Compare(Convert.ToDecimal(actual).CompareTo(Convert.ToDecimal(wanted, CultureInfo.InvariantCulture)));

            string a = actual == null ? string.Empty : Convert.ToString(actual, CultureInfo.InvariantCulture);
            string w = wanted == null ? string.Empty : Convert.ToString(wanted, CultureInfo.InvariantCulture);
            switch (Operator)
            {
                case OperatorEnum.Contains: return a.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0;
                case OperatorEnum.StartsWith: return a.StartsWith(w, StringComparison.OrdinalIgnoreCase);
                case OperatorEnum.EndsWith: return a.EndsWith(w, StringComparison.OrdinalIgnoreCase);
                default: return Compare(string.Compare(a, w, StringComparison.OrdinalIgnoreCase));
            }
        }

        private bool Compare(int order)
        {
            switch (Operator)
            {
                case OperatorEnum.EqualTo: return order == 0;
                case OperatorEnum.NotEqual: return order != 0;
                case OperatorEnum.GreaterThan: return order > 0;
                case OperatorEnum.GreaterThanOrEqual: return order >= 0;
                case OperatorEnum.LessThan: return order < 0;
                case OperatorEnum.LessThanOrEqual: return order <= 0;
                default: return order == 0;
            }
        }

        private static string IdColumn(string kind)
        {
            ComponentModel.DBFieldDescriptor id = ActSchema.Descriptors(kind, null)[0];
            return id.ColumnName;
        }

        /// <summary>Evaluates a chain left to right: each criterion's operator joins it to the next.</summary>
        internal static bool Evaluate(Criteria[] chain, ActRecord record)
        {
            bool result = chain[0].Matches(record);
            for (int i = 1; i < chain.Length; i++)
            {
                bool next = chain[i].Matches(record);
                result = chain[i - 1].LogicalOperator == LogicalOperator.Or ? result || next : result && next;
            }
            return result;
        }
    }

    /// <summary>The records a lookup found.</summary>
    public partial class Lookup
    {
        private readonly ActFramework _framework;
        private readonly List<ActRecord> _records;

        internal Lookup(ActFramework framework, List<ActRecord> records)
        {
            _framework = framework;
            _records = records;
        }

        public int Count { get { return _records.Count; } }

        public ContactList GetContacts(SortCriteria[] sortCriteria) { return _framework.ListOf<ContactList, Contact>(_records).Sorted(sortCriteria); }
        public CompanyList GetCompanies(SortCriteria[] sortCriteria) { return _framework.ListOf<CompanyList, Company>(_records).Sorted(sortCriteria); }
        public GroupList GetGroups(SortCriteria[] sortCriteria) { return _framework.ListOf<GroupList, Group>(_records).Sorted(sortCriteria); }
        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria) { return _framework.ListOf<OpportunityList, Opportunity>(_records).Sorted(sortCriteria); }
    }

    public partial class LookupManager
    {
        private readonly ActFramework _framework;

        internal LookupManager(ActFramework framework) { _framework = framework; }

        public CriteriaColumn GetCriteriaColumn(string realName, bool isReal = true)
        {
            int dot = realName.IndexOf('.');
            if (dot < 0) throw new ArgumentException($"{realName} is not a TABLE.COLUMN name.");
            return GetCriteriaColumn(realName.Substring(0, dot), realName.Substring(dot + 1), isReal);
        }

        public CriteriaColumn GetCriteriaColumn(string tableName, string columnName, bool isReal)
        {
            return new CriteriaColumn(tableName, columnName);
        }

        /// <summary>Finds the records of a kind that meet the criteria chain (all records with no criteria).</summary>
        internal Lookup Find(string kind, Criteria[] criteria)
        {
            List<ActRecord> records = _framework.Database.Records(kind).Where(r => criteria == null || criteria.Length == 0 || Criteria.Evaluate(criteria, r)).ToList();
            return new Lookup(_framework, records);
        }

        public Lookup LookupContactsReplace(Criteria[] criteria, bool includePrivate, bool includeUsers) { return Find("contact", criteria); }
        public Lookup LookupCompaniesReplace(Criteria[] criteria) { return Find("company", criteria); }
        public Lookup LookupGroupsReplace(Criteria[] criteria) { return Find("group", criteria); }
        public Lookup LookupOpportunitiesReplace(Criteria[] criteria) { return Find("opportunity", criteria); }

        /// <summary>
        /// Reads a saved lookup file: &lt;Lookup&gt;&lt;Criteria logical="And" column="TBL_CONTACT.CITY"
        /// operator="EqualTo" value="..."/&gt;...&lt;/Lookup&gt;.
        /// </summary>
        public Criteria[] LoadLookupCriteria(string fileName)
        {
            return XDocument.Load(fileName).Root.Elements("Criteria").Select(e => new Criteria(
                (LogicalOperator)Enum.Parse(typeof(LogicalOperator), (string)e.Attribute("logical") ?? "None", true), 0, 0,
                GetCriteriaColumn((string)e.Attribute("column"), true),
                (OperatorEnum)Enum.Parse(typeof(OperatorEnum), (string)e.Attribute("operator") ?? "EqualTo", true),
                (string)e.Attribute("value"))).ToArray();
        }
    }
}
