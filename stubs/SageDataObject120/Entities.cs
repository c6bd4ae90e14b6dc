// Stands in for the object model of the Sage 50 (UK) Data Objects COM library (SageDataObject120):
// Project, ProjectStatus, ProjectCostCode, Customer and Country objects with typed properties. Load
// takes a reference (text) or a record number; Update saves the object. They keep their values in the
// same company store tables as the data objects.
using System;
using System.Globalization;
using System.Linq;

namespace SageDataObject120
{
    public abstract class SDOEntity : SDOObject
    {
        /// <summary>Loads by reference (text) or by record number.</summary>
        public bool Load(ref object key)
        {
            if (key is int || key is long || key is short)
            {
                return Read(Convert.ToInt32(key));
            }
            Values[Key] = Convert.ToString(key, CultureInfo.InvariantCulture);
            return Find(false);
        }

        public override bool Update()
        {
            if (RecordNumber == 0)
            {
                AddNewKeeping();
            }
            else
            {
                Edit();
            }
            return base.Update();
        }

        /// <summary>Starts a new record that keeps the values already set.</summary>
        private void AddNewKeeping()
        {
            var values = Values.ToList();
            AddNew();
            foreach (var pair in values)
            {
                Values[pair.Key] = pair.Value;
            }
        }

        protected string Text(string field)
        {
            return Convert.ToString(Get(field), CultureInfo.InvariantCulture)?.Trim() ?? string.Empty;
        }

        protected DateTime Date(string field)
        {
            DateTime date;
            return DateTime.TryParse(Convert.ToString(Get(field), CultureInfo.InvariantCulture), out date) ? date : DateTime.MinValue;
        }

        /// <summary>A linked object of the given type, loaded by the reference kept in the field.</summary>
        protected T Linked<T>(string field) where T : SDOEntity, new()
        {
            var value = new T();
            value.Bind(Workspace);
            object key = Get(field) is string ? Text(field) : Get(field);
            if (key != null)
            {
                value.Load(ref key);
            }
            return value;
        }
    }

    /// <summary>A project; its PROJECT_ID is its record number, as the other tables refer to it.</summary>
    [Table("PROJECT", "REFERENCE")]
    public class Project : SDOEntity
    {
        public int ProjectID { get { return RecordNumber; } }

        public override bool Update()
        {
            if (!base.Update())
            {
                return false;
            }
            if (Get("PROJECT_ID") == null)
            {
                Set("PROJECT_ID", RecordNumber);
                return base.Update();
            }
            return true;
        }
        public string Reference { get { return Text("REFERENCE"); } set { Set("REFERENCE", value); } }
        public string Name { get { return Text("NAME"); } set { Set("NAME", value); } }
        public string Description { get { return Text("DESCRIPTION"); } set { Set("DESCRIPTION", value); } }
        public DateTime StartDate { get { return Date("START_DATE"); } set { Set("START_DATE", value); } }
        public DateTime EndDate { get { return Date("END_DATE"); } set { Set("END_DATE", value); } }
        public string Address1 { get { return Text("ADDRESS_1"); } set { Set("ADDRESS_1", value); } }
        public string Address2 { get { return Text("ADDRESS_2"); } set { Set("ADDRESS_2", value); } }
        public string Address3 { get { return Text("ADDRESS_3"); } set { Set("ADDRESS_3", value); } }
        public string Address4 { get { return Text("ADDRESS_4"); } set { Set("ADDRESS_4", value); } }
        public string Address5 { get { return Text("ADDRESS_5"); } set { Set("ADDRESS_5", value); } }
        public string Contact { get { return Text("CONTACT_NAME"); } set { Set("CONTACT_NAME", value); } }
        public string Telehpone { get { return Text("TELEPHONE"); } set { Set("TELEPHONE", value); } }
        public string Fax { get { return Text("FAX"); } set { Set("FAX", value); } }
        public string EMail { get { return Text("E_MAIL"); } set { Set("E_MAIL", value); } }
        public string OrderNumber { get { return Text("ORDER_NUMBER"); } set { Set("ORDER_NUMBER", value); } }
        public double PriceQuoted { get { return Convert.ToDouble(Get("PRICE_QUOTED") ?? 0.0); } set { Set("PRICE_QUOTED", value); } }
        public string Analysis1 { get { return Text("ANALYSIS_1"); } set { Set("ANALYSIS_1", value); } }
        public string Analysis2 { get { return Text("ANALYSIS_2"); } set { Set("ANALYSIS_2", value); } }
        public string Analysis3 { get { return Text("ANALYSIS_3"); } set { Set("ANALYSIS_3", value); } }
        public ProjectStatus Status { get { return Linked<ProjectStatus>("STATUS_ID"); } set { Set("STATUS_ID", value?.RecordNumber); } }
        public Customer Customer { get { return Linked<Customer>("CUSTOMER_REF"); } set { Set("CUSTOMER_REF", value?.Reference); } }
        public Country Country { get { return Linked<Country>("COUNTRY_CODE"); } set { Set("COUNTRY_CODE", value?.Code); } }
    }

    [Table("PROJECT_STATUS", "REFERENCE")]
    public class ProjectStatus : SDOEntity
    {
        public string Reference { get { return Text("REFERENCE"); } set { Set("REFERENCE", value); } }
        public bool Default { get { return Convert.ToInt32(Get("IS_DEFAULT") ?? 0) != 0; } set { Set("IS_DEFAULT", value ? 1 : 0); } }
    }

    [Table("PROJECT_STATUS", "REFERENCE")]
    public class ProjectStatuses : SDOEntity
    {
    }

    [Table("PROJECT_COST_CODE", "REFERENCE")]
    public class ProjectCostCode : SDOEntity
    {
        public int CostCodeID { get { return RecordNumber; } }
        public string Reference { get { return Text("REFERENCE"); } set { Set("REFERENCE", value); } }
    }

    [Table("DISPUTE_REASON", "NUMBER")]
    public class DisputedReason : SDOEntity
    {
        public string Name { get { return Text("NAME"); } set { Set("NAME", value); } }
    }

    [Table("SALES_LEDGER", "ACCOUNT_REF")]
    public class Customer : SDOEntity
    {
        public string Reference { get { return Text("ACCOUNT_REF"); } }
    }

    [Table("COUNTRY_CODE", "CODE")]
    public class Country : SDOEntity
    {
        public string Code { get { return Text("CODE"); } }
    }
}
