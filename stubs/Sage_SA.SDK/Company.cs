// Stand-in for the Sage 50 Canada SDK (SimplySDK): the SDK instance that opens a company file for one of its users,
// the ledgers and journals it hands out, SQL reads of the company's tables, and the company store itself (the company
// file is an SQLite database with the tables that the connector's queries read).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using Simply.Domain.Support;
using SimplySDK.InventoryModule;
using SimplySDK.PayableModule;
using SimplySDK.ReceivableModule;
using SimplySDK.Support;

namespace Simply.Domain.Support
{
    /// <summary>
    /// Answers the questions the accounts program asks while saving (the buttons are answer names such as YES or NO);
    /// null leaves the save undone.
    /// </summary>
    public interface IAlertImplementation
    {
        string Alert(string message, string[] buttons);
    }
}

namespace SimplySDK
{
    /// <summary>
    /// Thrown where the company's settings don't let a value be changed.
    /// </summary>
    public class SimplyNoAccessException : Exception
    {
        public SimplyNoAccessException(string message) : base(message) { }
    }

    public class SDKInstanceManager
    {
        public enum SDKResult
        {
            Success,
            Failed,
            DifferentDatabaseIsOpenError,
            InvalidConnectionManagerAuthentication,
            ErrorCommunicatingWithConnectionManager,
            FailedNoConnectionManagerExists,
            FailedNotEnoughPortsAvailable,
            FailedNotEnoughSimultaneousConnections,
            FailedWrongConnectionManagerVersion,
            CompanyFailedToOpenWithoutValidMappedPath,
            NetworkShareNotFound,
            FailedReadOnlyOrAccessViolation,
            FailedConnectingToRemoteDataAccessDatabase,
            CompanyFailedToOpenWithSuppliedSecuritySettings,
            ErrorClosingMySQLServer,
            ErrorInitializingMySQLServer,
            FailedInitializingMySQLServer,
            FailedMySQLServerClosedAfterInitialization,
            FailedMySQLServerConnectionTimeout,
            FailedNotRemoteDataAccessDatabase,
            FailedPathOrFileNameNotFound,
            FailedRequestDisallowedInRdaMode,
            UserFailedToLogOn,
            FailedSageIdAuthenticationRequired
        }

        public static SDKInstanceManager Instance { get; } = new SDKInstanceManager();

        private readonly HashSet<string> _openModules = new HashSet<string>();

        internal string CompanyFile { get; private set; }

        internal IAlertImplementation AlertImplementation { get; private set; }

        /// <summary>
        /// Opens the company file for the user; one company at a time.
        /// </summary>
        public bool OpenDatabase(string companyFile, string userName, string password, bool singleUser, string companyName, string applicationId, int version, out SDKResult result)
        {
            result = SDKResult.Success;
            if (CompanyFile != null)
                result = string.Equals(Path.GetFullPath(CompanyFile), Path.GetFullPath(companyFile), StringComparison.OrdinalIgnoreCase) ? SDKResult.Success : SDKResult.DifferentDatabaseIsOpenError;
            else if (!File.Exists(companyFile))
                result = SDKResult.FailedPathOrFileNameNotFound;
            else
            {
                CompanyFile = companyFile;
                try
                {
                    if (Store.Row("select 1 from tUser where sName = @p0 and sPassword = @p1", userName, password) == null)
                        result = SDKResult.UserFailedToLogOn;
                }
                catch (SQLiteException)
                {
                    result = SDKResult.Failed;
                }
                if (result != SDKResult.Success)
                    CompanyFile = null;
            }
            return result == SDKResult.Success;
        }

        public void CloseDatabase()
        {
            CompanyFile = null;
            _openModules.Clear();
        }

        public void SetAlertImplementation(IAlertImplementation alertImplementation)
        {
            AlertImplementation = alertImplementation;
        }

        private void Open(string module)
        {
            if (CompanyFile == null)
                throw new InvalidOperationException("No company is open");
            if (!_openModules.Add(module))
                throw new InvalidOperationException("The " + module + " is already open");
        }

        private void Close(string module)
        {
            _openModules.Remove(module);
        }

        public void OpenAccountLedger() { Open("account ledger"); }
        public bool IsAccountLedgerOpen() { return _openModules.Contains("account ledger"); }
        public void CloseAccountLedger() { Close("account ledger"); }

        public CustomerLedger OpenCustomerLedger() { Open("customer ledger"); return new CustomerLedger(); }
        public void CloseCustomerLedger() { Close("customer ledger"); }

        public VendorLedger OpenVendorLedger() { Open("vendor ledger"); return new VendorLedger(); }
        public void CloseVendorLedger() { Close("vendor ledger"); }

        public InventoryLedger OpenInventoryLedger() { Open("inventory ledger"); return new InventoryLedger(); }
        public void CloseInventoryLedger() { Close("inventory ledger"); }

        public SalesJournal OpenSalesJournal() { Open("sales journal"); return new SalesJournal(); }
        public void CloseSalesJournal() { Close("sales journal"); }

        public PurchasesJournal OpenPurchasesJournal() { Open("purchases journal"); return new PurchasesJournal(); }
        public void ClosePurchasesJournal() { Close("purchases journal"); }
    }
}

namespace SimplySDK.Support
{
    /// <summary>
    /// Runs SQL reads against the open company's tables.
    /// </summary>
    public class SDKDatabaseUtility
    {
        private DataSet _lastSelect;

        public object RunScalerQuery(string sql)
        {
            using (var connection = Store.Open())
            using (var command = new SQLiteCommand(sql, connection))
                return command.ExecuteScalar();
        }

        /// <summary>
        /// Runs the query and gives the number of rows; the rows are kept for GetDataSetFromLastSelectQuery.
        /// </summary>
        public int RunSelectQuery(string sql)
        {
            using (var connection = Store.Open())
            using (var adapter = new SQLiteDataAdapter(sql, connection))
            {
                _lastSelect = new DataSet();
                adapter.Fill(_lastSelect);
                return _lastSelect.Tables[0].Rows.Count;
            }
        }

        public DataSet GetDataSetFromLastSelectQuery()
        {
            return _lastSelect;
        }
    }

    /// <summary>
    /// Creates a company file as the accounts program's new-company setup does, with its user, home currency, the
    /// Regular and Preferred price lists and a primary inventory location.
    /// </summary>
    public static class Company
    {
        public static void Create(string companyFile, string userName, string password)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(companyFile)));
            SQLiteConnection.CreateFile(companyFile);
            using (var connection = new SQLiteConnection("Data Source=" + companyFile))
            {
                connection.Open();
                using (var command = new SQLiteCommand(@"
create table tUser (sName text, sPassword text);
create table tCompOth (nActNumLen smallint);
create table tAccount (lId integer primary key, sName text);
create table tCurrncy (lId integer primary key, sCurrCode text);
create table tPrcList (lId integer primary key, sDesc text);
create table tCustomr (lId integer primary key, sName text, sCntcName text, sStreet1 text, sStreet2 text, sCity text, sProvState text, sPostalZip text, sCountry text, sPhone1 text, sPhone2 text, sFax text, sEmail text, sWebSite text, lCurrncyId integer, lPrcListId integer, dtASDate date, tmASTime datetime);
create table tVendor (lId integer primary key, sName text, sCntcName text, sStreet1 text, sStreet2 text, sCity text, sProvState text, sPostalZip text, sCountry text, sPhone1 text, sPhone2 text, sFax text, sEmail text, sWebSite text, lCurrncyId integer, dtASDate date, tmASTime datetime);
create table tInvCate (lId integer primary key, sCatName text);
create table tInvent (lId integer primary key, sPartCode text, sName text, sNameF text, lInvCatId integer, bService tinyint, bInactive tinyint, sStockUnit text, sStockUntF text, sSellUnit text, sSellUnitF text, dSellRel double, sBuyUnit text, sBuyUnitF text, dBuyRel double, lAcNAsset integer, lAcNRev integer, lAcNExp integer, lAcNVar integer, dDutyPer double, dtASDate date, tmASTime datetime);
create table tInvLoc (lId integer primary key, sGrpCode text, sGrpDesc text);
create table tInvByLn (lInventId integer, lInvLocId integer, dInStock double, dCostStk double, dQtyOnOrd double, dQOnSalOrd double, dOrderPt double, dLastCost double, dLastPPrce double, dtASDate date, tmASTime datetime);
create table tInvPrc (lInventId integer, lPrcListId integer, lCurrncyId integer, bSpecified tinyint, dPrice double, dtASDate date, tmASTime datetime);
create table tTaxAuth (lId integer primary key, sName text);
create table tInvTxDt (lInvId integer, lTaxAuth integer, bExempt tinyint, dtASDate date, tmASTime datetime);
create table tProject (lId integer primary key, sName text);
create table tEmp (lId integer primary key, sName text);
create table tRcptHdr (lChqId integer primary key, sSource text, nJournal smallint, nPdType smallint, sChqNum text, sName text, sAddr1 text, sAddr2 text, sAddr3 text, sAddr4 text, sAddr5 text, dtDate date, dAmount double, lCurrId integer, sComment text, bReversed tinyint, dtASDate date, tmASTime datetime);
create table tCusTrDt (lCusTrId integer, lChqId integer, nTranType smallint, dtDate date, sSource text, dAmount double, dAmtOwg double, lBnkAcctId integer);
create table tJourDoc (lId integer primary key, nLedger smallint, nType smallint, sNum text, sTrader text, sLinkedNum text, dtDate date, dtShip date, sLocation text, sSalesman text, sProject text, sAddr1 text, sAddr2 text, sAddr3 text, sAddr4 text, sAddr5 text, sShipAddr1 text, sShipAddr2 text, sShipAddr3 text, sShipAddr4 text, sShipAddr5 text, sShipAddr6 text, dFreight double, sFrtTaxCode text, dFrtTax1 double, dFrtTax2 double, dDiscPer double, nDiscDay integer, nNetDay integer, sComment text, sPaidBy text, lDepAcct integer, sChqNum text, dPrePay double, dtAddDate date, sAddComment text, sAttach text, bAttachUrl tinyint, dTotal double, bFilled tinyint);
create table tJourLine (lDocId integer, nLine integer, sPartCode text, dQty double, dOrdered double, dBackOrd double, sUnit text, sDesc text, dBasePrc double, dDiscPer double, dPrice double, dAmount double, sTaxCode text, lAccount integer);
create table tProjAlloc (lDocId integer, nLine integer, sProject text, dPercent double, dAmount double);
insert into tCompOth values (4);
insert into tCurrncy (lId, sCurrCode) values (1, 'CAD');
insert into tPrcList (lId, sDesc) values (1, 'Regular'), (2, 'Preferred');
insert into tInvLoc (lId, sGrpCode, sGrpDesc) values (1, 'Primary', 'Primary location');", connection))
                    command.ExecuteNonQuery();
                using (var command = new SQLiteCommand("insert into tUser values (@p0, @p1)", connection))
                {
                    command.Parameters.AddWithValue("@p0", userName);
                    command.Parameters.AddWithValue("@p1", password);
                    command.ExecuteNonQuery();
                }
            }
        }
    }

    internal static class Store
    {
        internal static SQLiteConnection Open()
        {
            var file = SDKInstanceManager.Instance.CompanyFile;
            if (file == null)
                throw new InvalidOperationException("No company is open");
            var connection = new SQLiteConnection("Data Source=" + file);
            connection.Open();
            return connection;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string sql, object[] args)
        {
            var command = new SQLiteCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return command;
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

        internal static int Execute(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
                return command.ExecuteNonQuery();
        }

        internal static DataRow Row(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
            using (var adapter = new SQLiteDataAdapter(command))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table.Rows.Count > 0 ? table.Rows[0] : null;
            }
        }

        internal static long IdOf(string table, string codeColumn, string code, string what)
        {
            var row = Row("select lId from " + table + " where " + codeColumn + " = @p0", code);
            if (row == null)
                throw new InvalidOperationException("The " + what + " '" + code + "' does not exist");
            return Convert.ToInt64(row[0]);
        }

        /// <summary>
        /// An account number as entered (e.g. 1200) to the account's id, which pads it to eight digits.
        /// </summary>
        internal static long AccountId(string account)
        {
            long id;
            if (!long.TryParse(account.PadRight(8, '0'), out id) || account.Length > 8 || Row("select 1 from tAccount where lId = @p0", id) == null)
                throw new InvalidOperationException("The account '" + account + "' does not exist");
            return id;
        }

        internal static string AccountNumber(object id)
        {
            var length = Convert.ToInt32(Row("select nActNumLen from tCompOth")[0]);
            return id == null || id is DBNull ? null : id.ToString().Substring(0, length);
        }

        /// <summary>
        /// The date (yyyy-MM-dd) and time (on 1899-12-30) columns that stamp a change.
        /// </summary>
        internal static object[] Stamp()
        {
            var now = DateTime.Now;
            return new object[] { now.ToString("yyyy-MM-dd"), "1899-12-30 " + now.ToString("HH:mm:ss") };
        }

        /// <summary>
        /// Dates are entered as the program shows them (e.g. "Dec 13, 2026").
        /// </summary>
        internal static string ParseDate(string value)
        {
            DateTime date;
            if (!DateTime.TryParseExact(value, "MMM dd, yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                throw new FormatException("'" + value + "' is not a valid date");
            return date.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Asks the connector's alert handler; false when nothing answers with one of the continuing buttons.
        /// </summary>
        internal static bool Confirm(string message, params string[] continuing)
        {
            var handler = SDKInstanceManager.Instance.AlertImplementation;
            var answer = handler?.Alert(message, new[] { "YES", "NO" });
            return answer != null && Array.IndexOf(continuing, answer) >= 0;
        }
    }
}
