// Stand-in for the Act! CRM framework (Act.Framework): the built-in fields of each record kind of
// the stand-in database (table, column, display name, value type), and the field descriptors
// through which the callers read and write them by real name ("TBL_CONTACT.FULLNAME") or display
// name. Custom fields defined in the database are added to a kind's descriptors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;

namespace Act.Framework
{
    /// <summary>The kinds of record of the stand-in database.</summary>
    public enum RecordType
    {
        Contact,
        Company,
        Group,
        Opportunity,
        Product,
        OpportunityProduct,
        Activity,
        Note,
        History
    }

    /// <summary>The built-in fields of each record kind.</summary>
    public static partial class ActSchema
    {
        private static readonly Dictionary<string, string> _tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "contact", "TBL_CONTACT" }, { "company", "TBL_COMPANY" }, { "group", "TBL_GROUP" },
            { "opportunity", "TBL_OPPORTUNITY" }, { "product", "TBL_PRODUCT" }, { "opportunityproduct", "TBL_OPPORTUNITY_PRODUCT" },
            { "activity", "TBL_ACTIVITY" }, { "note", "TBL_NOTE" }, { "history", "TBL_HISTORY" },
            { "process", "TBL_PROCESS" }, { "stage", "TBL_STAGE" }, { "resource", "TBL_RESOURCE" }
        };

        private const string S = "System.String", D = "System.DateTime", M = "System.Decimal", I = "System.Int32", B = "System.Boolean", G = "System.Guid";

        /// <summary>Column|Display name|type; the id and edit/create date columns come with every kind.</summary>
        private static readonly Dictionary<string, string[]> _fields = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "contact", new[] { "FULLNAME|Contact", "JOBTITLE|Title", "NAMEPREFIX|Name Prefix", "FIRSTNAME|First Name", "MIDDLENAME|Middle Name", "LASTNAME|Last Name",
                "NAMESUFFIX|Name Suffix", "SALUTATION|Salutation", "DEPARTMENT|Department", "BUSINESS_PHONE|Phone", "BUSINESS_SUFFIX|Phone Extension", "MOBILE_PHONE|Mobile Phone",
                "BUSINESS_EMAIL|E-mail", "FAX_PHONE|Fax Phone", "LASTRESULTS|Last Results", "BUSINESS_LINE1|Address 1", "BUSINESS_LINE2|Address 2", "BUSINESS_LINE3|Address 3",
                "BUSINESS_CITY|City", "BUSINESS_STATE|State", "BUSINESS_POSTALCODE|ZIP Code", "BUSINESS_COUNTRYNAME|Country", "PERSONAL_EMAIL|Personal E-mail",
                "CONTACTWEBADDRESS|Web Site", "HOME_LINE1|Home Address 1", "HOME_LINE2|Home Address 2", "HOME_LINE3|Home Address 3", "HOME_CITY|Home City",
                "HOME_STATE|Home State", "HOME_POSTALCODE|Home ZIP", "HOME_COUNTRYNAME|Home Country", "HOME_PHONE|Home Phone", "ALTERNATE_PHONE|Alt Phone",
                "PAGER_PHONE|Pager", "INSTANTMSGID|Messenger ID", "BIRTHDATE|Birth Date|" + D, "SPOUSENAME|Spouse", "COMPANYNAME|Company", "CATEGORY|ID/Status",
                "REFERREDBY|Referred By", "COMPANYID|Company ID|" + G, "RECORDMANAGERID|Record Manager ID|" + G } },
            { "company", new[] { "NAME|Company", "DIVISION|Division", "DESCRIPTION|Description", "INDUSTRY|Industry", "NUMEMPLOYEES|Number of Employees|" + I,
                "REFERREDBY|Referred By", "REGION|Region", "REVENUE|Revenue|" + M, "SICCODE|SIC Code", "TERRITORY|Territory", "TICKERSYMBOL|Ticker Symbol",
                "WEBADDRESS|Web Site", "CATEGORY|ID/Status", "BUSINESS_PHONE|Phone", "FAX_PHONE|Fax", "BUSINESS_LINE1|Address 1", "BUSINESS_LINE2|Address 2",
                "BUSINESS_LINE3|Address 3", "BUSINESS_CITY|City", "BUSINESS_STATE|State", "BUSINESS_POSTALCODE|ZIP Code", "BUSINESS_COUNTRYNAME|Country",
                "BILLING_LINE1|Billing Address 1", "BILLING_LINE2|Billing Address 2", "BILLING_CITY|Billing City", "BILLING_STATE|Billing State",
                "BILLING_POSTALCODE|Billing ZIP Code", "BILLING_COUNTRYNAME|Billing Country", "SHIPPING_LINE1|Shipping Address 1", "SHIPPING_LINE2|Shipping Address 2",
                "SHIPPING_CITY|Shipping City", "SHIPPING_STATE|Shipping State", "SHIPPING_POSTALCODE|Shipping ZIP Code", "SHIPPING_COUNTRYNAME|Shipping Country",
                "PARENTCOMPANYID|Parent Company ID|" + G, "RECORDMANAGERID|Record Manager ID|" + G } },
            { "group", new[] { "NAME|Group", "DESCRIPTION|Description", "BUSINESS_LINE1|Address 1", "BUSINESS_LINE2|Address 2", "BUSINESS_CITY|City",
                "BUSINESS_STATE|State", "BUSINESS_POSTALCODE|ZIP Code", "BUSINESS_COUNTRYNAME|Country", "PARENTGROUPID|Parent Group ID|" + G,
                "RECORDMANAGERID|Record Manager ID|" + G } },
            { "opportunity", new[] { "NAME|Opportunity Name", "STATUS|Status|" + I, "PROBABILITY|Probability|" + I, "OPENDATE|Open Date|" + D,
                "ESTIMATEDCLOSEDATE|Estimated Close Date|" + D, "ACTUALCLOSEDATE|Actual Close Date|" + D, "COMPETITOR|Competitor", "REASON|Reason",
                "STAGEID|Stage ID|" + G, "PROCESSID|Process ID|" + G, "TOTAL|Product Total|" + M, "RECORDMANAGERID|Record Manager ID|" + G,
                "MANAGEUSERID|Manager ID|" + G, "ISPRIVATE|Private|" + B } },
            { "product", new[] { "NAME|Name", "ITEMNUMBER|Item Number", "PRICE|Price|" + M, "COST|Cost|" + M } },
            { "opportunityproduct", new[] { "NAME|Name", "ITEMNUMBER|Item Number", "PRICE|Price|" + M, "COST|Cost|" + M, "QUANTITY|Quantity|" + M,
                "DISCOUNT|Discount|" + M, "DISCOUNTPRICE|Adjusted Price|" + M, "OPPORTUNITYID|Opportunity ID|" + G, "PRODUCTID|Product ID|" + G } },
            { "activity", new[] { "REGARDING|Regarding", "DETAILS|Details", "LOCATION|Location", "STARTTIME|Start Time|" + D, "ENDTIME|End Time|" + D,
                "ACTIVITYTYPE|Activity Type", "PRIORITY|Priority", "ISTIMELESS|Timeless|" + B, "ISCLEARED|Cleared|" + B, "ISALARMCLEARED|Alarm Cleared|" + B,
                "ISPRIVATE|Private|" + B, "ORGANIZEUSERID|Scheduled For ID|" + G, "CREATEUSERID|Scheduled By ID|" + G, "USEBANNER|Use Banner|" + B,
                "SENDASEMAIL|Send As E-mail|" + B, "BANNERCOLOR|Banner Color" } },
            { "note", new[] { "NOTETEXT|Regarding", "DISPLAYDATE|Date|" + D, "ISPRIVATE|Private|" + B, "ATTACHMENT|Attachment", "CREATEUSERID|Record Creator ID|" + G } },
            { "history", new[] { "REGARDING|Regarding", "DETAILS|Details", "HISTORYTYPE|Type", "RESULT|Result", "STARTTIME|Date|" + D, "ENDTIME|End Time|" + D,
                "ISPRIVATE|Private|" + B, "ATTACHMENT|Attachment", "CREATEUSERID|Record Creator ID|" + G } },
            { "process", new[] { "NAME|Name", "DESCRIPTION|Description" } },
            { "stage", new[] { "NAME|Name", "DESCRIPTION|Description", "PROCESSID|Process ID|" + G, "PROBABILITY|Probability|" + I } },
        };

        private static readonly Dictionary<string, string> _idColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "contact", "CONTACTID" }, { "company", "COMPANYID" }, { "group", "GROUPID" }, { "opportunity", "OPPORTUNITYID" }, { "product", "PRODUCTID" },
            { "opportunityproduct", "OPPORTUNITYPRODUCTID" }, { "activity", "ACTIVITYID" }, { "note", "NOTE_ID" }, { "history", "HISTORYID" },
            { "process", "PROCESSID" }, { "stage", "STAGEID" }
        };

        public static string TableOf(string kind) { return _tables[kind]; }

        public static string KindOf(RecordType recordType) { return recordType.ToString().ToLowerInvariant(); }

        /// <summary>The descriptors of a kind: the built-in fields, then the database's custom fields.</summary>
        public static DBFieldDescriptor[] Descriptors(string kind, ActDatabase database)
        {
            string table = TableOf(kind);
            List<DBFieldDescriptor> result = new List<DBFieldDescriptor>
            {
                // The id column has the record's id (not stored as a field); edit and create dates are stamped on save.
                new DBFieldDescriptor(table, _idColumns[kind], "ID", typeof(Guid), true),
                new DBFieldDescriptor(table, "EDITDATE", "Edit Date", typeof(DateTime), true),
                new DBFieldDescriptor(table, "CREATEDATE", "Create Date", typeof(DateTime), true)
            };
            // The id column of the record itself is read from its id; other "...ID" columns are plain fields.
            foreach (string spec in _fields[kind])
            {
                string[] parts = spec.Split('|');
                if (parts[0] == _idColumns[kind]) continue;
                result.Add(new DBFieldDescriptor(table, parts[0], parts[1], Type.GetType(parts.Length > 2 ? parts[2] : S), false));
            }
            if (database != null)
            {
                foreach (ActFieldDefinition field in database.CustomFields.Where(f => string.Equals(f.Kind, kind, StringComparison.OrdinalIgnoreCase)))
                    result.Add(new DBFieldDescriptor(field.Table, field.Column, field.DisplayName, field.Type, false) { IsCustomField = true });
            }
            return result.ToArray();
        }

        /// <summary>Converts a value to a field's type (text is read in the invariant culture).</summary>
        public static object ConvertTo(object value, Type type)
        {
            if (value == null) return null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            if (value is string && string.IsNullOrEmpty((string)value) && target != typeof(string)) return null;
            if (target == typeof(Guid)) return Guid.Parse(value.ToString());
            if (target.IsEnum) return value is string ? Enum.Parse(target, (string)value, true) : Enum.ToObject(target, value);
            if (target == typeof(DateTime) && value is string) return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}

namespace Act.Framework.ComponentModel
{
    /// <summary>
    /// Describes one field of a record kind: its table and column (the real name TABLE.COLUMN), its
    /// display name and value type; reads and writes it on an entity of that kind.
    /// </summary>
    public partial class DBFieldDescriptor : PropertyDescriptor
    {
        private readonly Type _type;
        private readonly string _displayName;

        public DBFieldDescriptor(string tableName, string columnName, string displayName, Type type, bool isReadOnly)
            : base(tableName + "." + columnName, null)
        {
            TableName = tableName;
            ColumnName = columnName;
            _displayName = displayName;
            _type = type;
            IsReadOnlyField = isReadOnly;
        }

        public string TableName { get; private set; }
        public string ColumnName { get; private set; }
        public string RealName { get { return TableName + "." + ColumnName; } }
        public bool IsCustomField { get; set; }
        private bool IsReadOnlyField { get; set; }

        public override string DisplayName { get { return _displayName; } }
        public override Type ComponentType { get { return typeof(Entity); } }
        public override bool IsReadOnly { get { return IsReadOnlyField; } }
        public override Type PropertyType { get { return _type; } }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }

        public override object GetValue(object component)
        {
            Entity entity = (Entity)component;
            if (ColumnName.EndsWith("ID") && IsReadOnlyField) return entity.ID;
            return entity.Record[RealName];
        }

        public override void SetValue(object component, object value)
        {
            if (IsReadOnlyField)
                throw new InvalidOperationException($"The field {RealName} is read only.");

            Entity entity = (Entity)component;
            entity.Record[RealName] = ActSchema.ConvertTo(value, _type);
        }
    }
}
