// Stand-in for the Sage Evolution SDK (Pastel.Evolution): the company store, one SQLite file
// (company.db) in the company folder the connection names, and its lookup lists.
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Pastel.Evolution
{
    public static class DatabaseContext
    {
        internal static string ConnectionString { get; private set; }

        /// <summary>
        /// Opens the company in the folder; the folder must hold a company.
        /// </summary>
        public static void CreateConnection(string companyFolder)
        {
            string file = Path.Combine(companyFolder, "company.db");
            if (!File.Exists(file))
                throw new InvalidOperationException("No company database was found in '" + companyFolder + "'");
            ConnectionString = "Data Source=" + file;
        }

        /// <summary>
        /// Creates an empty company in the folder, as the accounts program's company setup does.
        /// </summary>
        public static void CreateCompany(string companyFolder)
        {
            Directory.CreateDirectory(companyFolder);
            ConnectionString = "Data Source=" + Path.Combine(companyFolder, "company.db");
            Store.Execute(@"
create table Client (DCLink integer primary key, Account text unique, Name text, Telephone text, Fax1 text, Fax2 text, EMail text, cWebPage text, PostPC text, On_Hold integer);
create table StkItem (StockLink integer primary key, Code text unique, Description_1 text, PriceExcl real);
create table Lookup (Kind text, idLookup integer primary key, Code text);
create table InvNum (AutoIndex integer primary key, OrderNum text, InvNumber text, AccountID integer, DocState integer, InvTotExcl real, InvTotTax real, InvTotIncl real);
create table _btblInvoiceLines (idInvoiceLines integer primary key, iInvoiceID integer, iStockCodeID integer, cDescription text, fQuantity real, fQtyToProcess real, fUnitPriceExcl real);
create table PostAR (Autoidx integer primary key, AccountLink integer, TrCode text, Id text, TxDate text, Reference text, Order_No text, Description text, Debit real, Credit real, Outstanding real);
create table Allocations (FromId integer, ToId integer, Amount real);");
        }
    }

    internal static class Store
    {
        internal static SQLiteConnection Open()
        {
            if (DatabaseContext.ConnectionString == null)
                throw new InvalidOperationException("No company is open");
            var connection = new SQLiteConnection(DatabaseContext.ConnectionString);
            connection.Open();
            return connection;
        }

        internal static int Execute(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
                return command.ExecuteNonQuery();
        }

        internal static long Insert(string sql, params object[] args)
        {
            using (var connection = Open())
            {
                using (var command = Command(connection, sql, args))
                    command.ExecuteNonQuery();
                return connection.LastInsertRowId;
            }
        }

        internal static DataTable Query(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
            using (var adapter = new SQLiteDataAdapter(command))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        internal static DataRow Row(string sql, params object[] args)
        {
            var table = Query(sql, args);
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string sql, object[] args)
        {
            var command = new SQLiteCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return command;
        }

        /// <summary>
        /// The id of a lookup of the kind with the code, or -1.
        /// </summary>
        internal static int FindLookup(string kind, string code)
        {
            var row = Row("select idLookup from Lookup where Kind = @p0 and Code = @p1", kind, code);
            return row == null ? -1 : Convert.ToInt32(row[0]);
        }

        internal static string CodeOf(int id)
        {
            return Row("select Code from Lookup where idLookup = @p0", id)?[0] as string;
        }

        internal static string LookupCode(string kind, string code)
        {
            if (FindLookup(kind, code) == -1)
                throw new InvalidOperationException("No " + kind + " with code '" + code + "' exists");
            return code;
        }
    }

    /// <summary>
    /// A code list of the company (areas, branches, currencies, projects, ...).
    /// </summary>
    public abstract class LookupEntity
    {
        public string Code { get; set; }
        public string Description { get; set; }

        protected LookupEntity() { }

        protected LookupEntity(string kind, string code)
        {
            Code = Store.LookupCode(kind, code);
        }

        /// <summary>
        /// Adds a code to a list of the company, as set up in the accounts program.
        /// </summary>
        public static int Add(string kind, string code)
        {
            return (int)Store.Insert("insert into Lookup (Kind, Code) values (@p0, @p1)", kind, code);
        }
    }

    public class Area : LookupEntity { public static int FindByCode(string code) => Store.FindLookup("Area", code); }
    public class Branch : LookupEntity
    {
        public Branch(string code) : base("Branch", code) { }
        public static int FindByCode(string code) => Store.FindLookup("Branch", code);
    }
    public class Bank : LookupEntity
    {
        public enum AccountType { Current, Savings, Transmission }
        public static int FindByName(string name) => Store.FindLookup("Bank", name);
    }
    public class Currency : LookupEntity
    {
        public Currency(string code) : base("Currency", code) { }
        public static int FindByCode(string code) => Store.FindLookup("Currency", code);
    }
    public class CustomerGroup : LookupEntity { public static int FindByCode(string code) => Store.FindLookup("CustomerGroup", code); }
    public class PriceList : LookupEntity
    {
        public PriceList(string name) : base("PriceList", name) { }
        public static int FindByName(string name) => Store.FindLookup("PriceList", name);
    }
    public class Project : LookupEntity { public static int FindByCode(string code) => Store.FindLookup("Project", code); }
    public class Prospect : LookupEntity { public static int FindByCompanyName(string name) => Store.FindLookup("Prospect", name); }
    public class SalesRepresentative : LookupEntity { public static int FindByCode(string code) => Store.FindLookup("SalesRepresentative", code); }
    public class Unit : LookupEntity { public static int FindByCode(string code) => Store.FindLookup("Unit", code); }
    public class SettlementTerms : LookupEntity
    {
        public SettlementTerms(string code) : base("SettlementTerms", code) { }
        public static int FindByCode(string code) => Store.FindLookup("SettlementTerms", code);
        public static SettlementTerms GetByCode(string code) => FindByCode(code) == -1 ? null : new SettlementTerms(code);
    }
    public class TaxRate : LookupEntity
    {
        public TaxRate(string code) : base("TaxRate", code) { }
        public static int FindByCode(string code) => Store.FindLookup("TaxRate", code);
        public static TaxRate GetByCode(string code) => FindByCode(code) == -1 ? null : new TaxRate(code);
    }
    public class GLAccount : LookupEntity
    {
        public GLAccount(string code) : base("GLAccount", code) { }
        public static GLAccount GetByCode(string code) => Store.FindLookup("GLAccount", code) == -1 ? null : new GLAccount(code);
    }
    public class Warehouse : LookupEntity
    {
        public Warehouse(string code) : base("Warehouse", code) { }
        public static Warehouse GetByCode(string code) => Store.FindLookup("Warehouse", code) == -1 ? null : new Warehouse(code);
    }
    public class Lot : LookupEntity { public Lot(string code) : base("Lot", code) { } }
    public class DeliveryMethod : LookupEntity { public DeliveryMethod(string code) : base("DeliveryMethod", code) { } }
    public class Priority : LookupEntity { public Priority(string code) : base("Priority", code) { } }
    public class OrderStatus : LookupEntity { public OrderStatus(string code) : base("OrderStatus", code) { } }
    public class DeliveryAddressCode : LookupEntity
    {
        public static int FindByCode(string code) => Store.FindLookup("DeliveryAddressCode", code);
        public void Save() { Add("DeliveryAddressCode", Code); }
    }

    public enum TaxMode { Exclusive, Inclusive }
    public enum DocumentState { Unprocessed, Quote, Template, Partial, Archived, Reserved }
    public enum DocumentType { SalesOrder, Invoice }
    public enum AccountAgeingMethod { Monthly, Days }
    public enum Module { AR, AP, GL, IN }
    public enum ModuleID { AR, AP, GL }

    public class Address
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string Line4 { get; set; }
        public string Line5 { get; set; }
        public string Line6 { get; set; }
        public string PostalCode { get; set; }
    }

    /// <summary>
    /// The user-defined fields of a record, by name.
    /// </summary>
    public class FieldCollection : System.Collections.Generic.Dictionary<string, object>
    {
    }
}
