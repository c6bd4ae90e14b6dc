// Stand-in for the Sage 50 Canada SDK (SimplySDK): the sales and purchases journals, which enter an invoice, order or
// quote for a customer or vendor of the company line by line and post it with the program's checks (known traders,
// items, accounts, locations, projects and linked orders, unused numbers, enabled columns), moving the items'
// quantities and recording the invoice on the customer's account.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SimplySDK.Support;

namespace SimplySDK.Support
{
    /// <summary>
    /// Spreads a line's or the freight's amount over projects.
    /// </summary>
    public class ProjectAllocation
    {
        internal class Share { public string Project; public double? Percent; public double? Amount; }

        internal readonly SortedDictionary<int, Share> Shares = new SortedDictionary<int, Share>();
        internal bool Saved;

        private Share At(int number)
        {
            if (!Shares.TryGetValue(number, out var share))
                Shares[number] = share = new Share();
            return share;
        }

        public void SetProject(string project, int number)
        {
            Store.IdOf("tProject", "sName", project, "project");
            At(number).Project = project;
        }

        public void SetPercent(double percent, int number)
        {
            if (percent <= 0 || percent > 100)
                throw new ArgumentException("The percentage must be more than 0 and at most 100");
            At(number).Percent = percent;
        }

        public void SetAmount(double amount, int number) { At(number).Amount = amount; }

        public void Save()
        {
            if (Shares.Values.Any(s => s.Project == null))
                throw new InvalidOperationException("Every allocation needs a project");
            if (Shares.Values.Sum(s => s.Percent ?? 0) > 100.0001)
                throw new InvalidOperationException("More than 100% is allocated");
            Saved = true;
        }
    }

    /// <summary>
    /// The additional date and field of an invoice.
    /// </summary>
    public class AdditionalInfo
    {
        private readonly JournalBase _journal;
        private string _date, _comment;

        internal AdditionalInfo(JournalBase journal) { _journal = journal; }

        public void SetAdditionalDate(string date) { _date = Store.ParseDate(date); }
        public void SetAdditionalComment(string comment) { _comment = comment; }
        public void Save() { _journal.AdditionalDate = _date; _journal.AdditionalComment = _comment; }
    }

    /// <summary>
    /// What the sales and purchases journals share: the document being entered and its posting.
    /// </summary>
    public abstract class JournalBase
    {
        internal class Line
        {
            public long? ItemId; public string PartCode; public bool Service;
            public double? Quantity, Ordered, BackOrdered, BasePrice, Discount, Price, Amount;
            public string Unit, Description, TaxCode;
            public long? Account;
            public ProjectAllocation Allocation;
        }

        private readonly int _ledger;
        private readonly string _traderTable, _traderWhat, _oneTime;
        private short? _type;
        private string _trader;
        private string _number;
        private string _date = DateTime.Today.ToString("yyyy-MM-dd"), _shipDate, _location = "Primary", _project, _linked, _comment, _paidBy = "Pay Later", _attachment;
        private long? _depositAccount;
        private readonly string[] _address = new string[5], _shipTo = new string[6];
        private readonly SortedDictionary<int, Line> _lines = new SortedDictionary<int, Line>();
        private double _freight, _freightTax1, _freightTax2, _discountPercent;
        private string _freightTaxCode;
        private ProjectAllocation _freightAllocation;
        private int _discountDays, _netDays = 30;
        internal string AdditionalDate, AdditionalComment, Salesman;

        internal JournalBase(int ledger, string traderTable, string traderWhat, string oneTime)
        {
            _ledger = ledger;
            _traderTable = traderTable;
            _traderWhat = traderWhat;
            _oneTime = oneTime;
        }

        private bool IsSales => _ledger == 0;
        private short Type => _type ?? throw new InvalidOperationException("Select a transaction type first");

        /// <summary>0 invoice, 1 order, 2 quote.</summary>
        public void SelectTransType(short type)
        {
            if (type < 0 || type > 2)
                throw new ArgumentException("Unknown transaction type " + type);
            _type = type;
        }

        public void SelectAPARLedger(string name)
        {
            Type.ToString();
            Array.Clear(_address, 0, 5);
            Array.Clear(_shipTo, 0, 6);
            if (name != _oneTime)
            {
                var row = Store.Row("select * from " + _traderTable + " where sName = @p0", name);
                if (row == null)
                    throw new InvalidOperationException("The " + _traderWhat + " '" + name + "' does not exist");
                MailingAddress(row, _address, 0);
                _shipTo[0] = name;
                MailingAddress(row, _shipTo, 1);
            }
            _trader = name;
        }

        private static void MailingAddress(DataRow row, string[] lines, int first)
        {
            lines[first] = row["sStreet1"] as string;
            lines[first + 1] = row["sStreet2"] as string;
            lines[first + 2] = row["sCity"] as string;
            lines[first + 3] = ((row["sProvState"] as string) + " " + (row["sPostalZip"] as string)).Trim();
            lines[first + 4] = row["sCountry"] as string;
        }

        private string Trader => _trader ?? throw new InvalidOperationException("Select a " + _traderWhat + " first");

        private string NextNumber()
        {
            var max = Store.Row("select max(cast(sNum as integer)) from tJourDoc where nLedger = @p0 and nType = @p1", _ledger, Type)[0];
            return (max is DBNull ? (Type == 0 ? 1001 : 1) : Convert.ToInt64(max) + 1).ToString();
        }

        public string OrderQuoteNum
        {
            get { if (Type == 0) return null; return _number ?? (_number = NextNumber()); }
            set { if (Type == 0) throw new InvalidOperationException("An invoice has no order or quote number"); _number = value; }
        }

        public string InvoiceNumber
        {
            get { if (Type != 0) return null; return _number ?? (_number = NextNumber()); }
            set { if (Type != 0) throw new InvalidOperationException("Only an invoice has an invoice number"); _number = value; }
        }

        public void SetJournalDate(string date) { _date = Store.ParseDate(date); }
        public void SetShipDate(string date) { _shipDate = Store.ParseDate(date); }

        public void SelectLocation(string location)
        {
            Store.IdOf("tInvLoc", "sGrpCode", location, "location");
            _location = location;
        }

        public void SelectProject(string project)
        {
            Store.IdOf("tProject", "sName", project, "project");
            _project = project;
        }

        public bool IsAddressEnabled => true;
        public void SetAddressLine(string value, int line) { _address[line - 1] = value; }
        public string GetAddressLine(int line) => _address[line - 1];
        public void SetShipToAddressLine(string value, int line) { _shipTo[line - 1] = value; }
        public string GetShipToAddressLine(int line) => _shipTo[line - 1];

        private Line LineAt(int number)
        {
            if (!_lines.TryGetValue(number, out var line))
                _lines[number] = line = new Line();
            return line;
        }

        public void SetItemNumber(string partCode, int number)
        {
            var row = Store.Row("select * from tInvent where sPartCode = @p0", partCode);
            if (row == null)
                throw new InvalidOperationException("The item '" + partCode + "' does not exist");
            var line = LineAt(number);
            line.ItemId = Convert.ToInt64(row["lId"]);
            line.PartCode = partCode;
            line.Service = Convert.ToInt32(row["bService"]) == 1;
            line.Description = row["sName"] as string;
            line.Unit = (IsSales ? row["sSellUnit"] : row["sBuyUnit"]) as string;
            line.Account = (IsSales ? row["lAcNRev"] : line.Service ? row["lAcNExp"] : row["lAcNAsset"]) as long?;
            if (IsSales)
            {
                var price = Store.Row("select p.dPrice from tInvPrc p where p.lInventId = @p0 and p.lCurrncyId = 1 and p.lPrcListId = coalesce((select lPrcListId from tCustomr where sName = @p1), 1)", line.ItemId, Trader);
                line.BasePrice = price == null ? 0 : (double)price[0];
            }
            else
            {
                var cost = Store.Row("select dLastPPrce from tInvByLn where lInventId = @p0 and lInvLocId = (select lId from tInvLoc where sGrpCode = @p1)", line.ItemId, _location);
                line.Price = cost == null ? 0 : (double)cost[0];
            }
        }

        public bool IsQuantityColumnEnabled => Type == 0;
        public bool IsOrderColumnEnabled => Type != 0;
        public bool IsBackOrderColumnEnabled => Type == 1;

        public void SetQuantity(double quantity, int number) { if (!IsQuantityColumnEnabled) throw new SimplyNoAccessException("The quantity column is not enabled"); LineAt(number).Quantity = quantity; }
        public void SetOrdered(double ordered, int number) { if (!IsOrderColumnEnabled) throw new SimplyNoAccessException("The order column is not enabled"); LineAt(number).Ordered = ordered; }
        public void SetBackOrdered(double backOrdered, int number) { if (!IsBackOrderColumnEnabled) throw new SimplyNoAccessException("The back order column is not enabled"); LineAt(number).BackOrdered = backOrdered; }
        public void SetUnit(string unit, int number) { LineAt(number).Unit = unit; }
        public string GetUnit(int number) => LineAt(number).Unit;
        public void SetDescription(string description, int number) { LineAt(number).Description = description; }
        public string GetDescription(int number) => LineAt(number).Description;
        public void SetBasePrice(double price, int number) { LineAt(number).BasePrice = price; }
        public double GetBasePrice(int number) => LineAt(number).BasePrice ?? 0;
        public void SetLineDiscountPercentage(double percent, int number) { LineAt(number).Discount = percent; }
        public double GetDiscountPercentage(int number) => LineAt(number).Discount ?? 0;
        public void SetPrice(double price, int number) { LineAt(number).Price = price; }
        public double GetPrice(int number) { var line = LineAt(number); return line.Price ?? (line.BasePrice ?? 0) * (1 - (line.Discount ?? 0) / 100); }
        public void SetLineAmount(double amount, int number) { LineAt(number).Amount = amount; }
        public void SetTaxCodeString(string taxCode, int number) { LineAt(number).TaxCode = taxCode; }
        public string GetTaxCodeString(int number) => LineAt(number).TaxCode ?? "";
        public void SetLineAccount(string account, int number) { LineAt(number).Account = Store.AccountId(account); }
        public string GetAccount(int number) { var account = LineAt(number).Account; return account == null ? null : Store.AccountNumber(account); }

        private double Quantity(Line line) => (Type == 0 ? line.Quantity : line.Ordered) ?? 0;
        private double Amount(int number) { var line = LineAt(number); return line.Amount ?? Math.Round(Quantity(line) * GetPrice(number), 2); }

        public ProjectAllocation AllocateLine(int number) => LineAt(number).Allocation = new ProjectAllocation();
        public ProjectAllocation AllocateFreightAmount() => _freightAllocation = new ProjectAllocation();

        public void SetFreightAmount(double amount) { _freight = amount; }
        public void SetFreightTaxCode(string taxCode) { _freightTaxCode = taxCode; }
        public void SetFreightTax1Amount(double amount) { _freightTax1 = amount; }
        public void SetFreightTax2Amount(double amount) { _freightTax2 = amount; }

        public void SetTermDiscPercent(double percent) { _discountPercent = percent; }
        public double GetTermDiscPercent() => _discountPercent;
        public void SetTermDiscDay(int days) { _discountDays = days; }
        public int GetTermDiscDay() => _discountDays;
        public void SetTermDiscNetDay(int days) { _netDays = days; }
        public int GetTermDiscNetDay() => _netDays;

        public void SetComment(string comment) { _comment = comment; }

        /// <summary>Links an invoice to the open order or quote it fills.</summary>
        public void SetOrderQuoteNum(string number)
        {
            if (Type != 0)
                throw new InvalidOperationException("Only an invoice can fill an order or quote");
            if (Store.Row("select 1 from tJourDoc where nLedger = @p0 and nType > 0 and sNum = @p1 and sTrader = @p2 and bFilled = 0", _ledger, number, Trader) == null)
                throw new InvalidOperationException("No open order or quote '" + number + "' exists for the " + _traderWhat + " '" + Trader + "'");
            _linked = number;
        }

        private static readonly string[] PaidByTypes = { "Pay Later", "Cash", "Cheque", "Credit Card" };

        public void SelectPaidByType(string paidBy)
        {
            if (!PaidByTypes.Contains(paidBy))
                throw new InvalidOperationException("'" + paidBy + "' is not a payment method");
            _paidBy = paidBy;
        }

        public bool ShowPaidDepositAcct => _paidBy != "Pay Later";
        public void SelectPaidDepositAccount(string account) { _depositAccount = Store.AccountId(account); }
        public bool ShowChequeNumber => _paidBy == "Cheque";
        public string ChequeNumber { get; set; }
        public double PrePayAmount { get; set; }
        public AdditionalInfo DoAdditionalInfo() => new AdditionalInfo(this);
        public bool IsAttachmentURL { get; set; }
        public string AttachmentPath { get => _attachment; set => _attachment = value; }

        /// <summary>
        /// Checks the document and records it; false when a question asked while posting is not answered to continue.
        /// </summary>
        public bool Post()
        {
            Type.ToString();
            Trader.ToString();
            if (_lines.Count == 0)
                throw new InvalidOperationException("There are no lines to post");
            foreach (var entry in _lines)
            {
                var line = entry.Value;
                if (line.Account == null)
                    throw new InvalidOperationException("An account is required on line " + entry.Key);
                if (line.Allocation != null && !line.Allocation.Saved)
                    throw new InvalidOperationException("The project allocation of line " + entry.Key + " was not saved");
            }
            var number = Type == 0 ? InvoiceNumber : OrderQuoteNum;
            if (Store.Row("select 1 from tJourDoc where nLedger = @p0 and nType = @p1 and sNum = @p2" + (IsSales ? "" : " and sTrader = @p3"), _ledger, Type, number, Trader) != null)
                throw new InvalidOperationException("The number '" + number + "' has already been used");
            if (_paidBy != "Pay Later" && _depositAccount == null)
                throw new InvalidOperationException("Select the account the payment is deposited to");
            var locationId = Store.IdOf("tInvLoc", "sGrpCode", _location, "location");
            if (IsSales && Type == 0)
            {
                foreach (var line in _lines.Values.Where(l => l.ItemId != null && !l.Service))
                {
                    var inStock = (double)Store.Row("select dInStock from tInvByLn where lInventId = @p0 and lInvLocId = @p1", line.ItemId, locationId)[0];
                    if (Quantity(line) > inStock && !Store.Confirm("The quantity of '" + line.PartCode + "' sold (" + Quantity(line) + ") is more than is on hand (" + inStock + "). Do you want to continue?", "YES"))
                        return false;
                }
            }

            var total = Math.Round(_lines.Keys.Sum(Amount) + _freight + _freightTax1 + _freightTax2, 2);
            var args = new List<object> { _ledger, Type, number, _trader, _linked, _date, _shipDate, _location, Salesman, _project };
            args.AddRange(_address);
            args.AddRange(_shipTo);
            args.AddRange(new object[] { _freight, _freightTaxCode, _freightTax1, _freightTax2, _discountPercent, _discountDays, _netDays, _comment, _paidBy, _depositAccount, ChequeNumber, PrePayAmount, AdditionalDate, AdditionalComment, _attachment, IsAttachmentURL ? 1 : 0, total });
            var documentId = Store.Insert("insert into tJourDoc values (null, " + string.Join(", ", args.Select((a, i) => "@p" + i)) + ", 0)", args.ToArray());
            foreach (var entry in _lines)
            {
                var line = entry.Value;
                Store.Insert("insert into tJourLine values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
                    documentId, entry.Key, line.PartCode, line.Quantity, line.Ordered, line.BackOrdered ?? (Type == 1 ? line.Ordered : null), line.Unit, line.Description,
                    line.BasePrice, line.Discount, GetPrice(entry.Key), Amount(entry.Key), line.TaxCode, line.Account);
                Allocate(documentId, entry.Key, line.Allocation, Amount(entry.Key));
                if (line.ItemId != null && !line.Service)
                    MoveQuantities(line, locationId, Amount(entry.Key));
            }
            Allocate(documentId, 0, _freightAllocation, _freight);
            if (_linked != null)
            {
                var linked = Store.Row("select lId, nType from tJourDoc where nLedger = @p0 and nType > 0 and sNum = @p1 and sTrader = @p2", _ledger, _linked, _trader);
                Store.Execute("update tJourDoc set bFilled = 1 where lId = @p0", linked[0]);
                if (Convert.ToInt32(linked[1]) == 1)
                    Store.Execute("update tInvByLn set " + (IsSales ? "dQOnSalOrd = dQOnSalOrd" : "dQtyOnOrd = dQtyOnOrd") + " - coalesce((select sum(coalesce(l.dBackOrd, l.dOrdered)) from tJourLine l join tInvent i on i.sPartCode = l.sPartCode where l.lDocId = @p0 and i.lId = tInvByLn.lInventId), 0) where lInvLocId = @p1", linked[0], locationId);
            }
            if (IsSales && Type == 0 && _trader != _oneTime)
            {
                var transaction = Convert.ToInt64(Store.Row("select coalesce(max(lCusTrId), 0) + 1 from tCusTrDt")[0]);
                Store.Insert("insert into tCusTrDt values (@p0, 0, 0, @p1, @p2, @p3, @p4, null)", transaction, _date, number, total, _paidBy == "Pay Later" ? total : 0);
            }
            return true;
        }

        private static void Allocate(long documentId, int number, ProjectAllocation allocation, double amount)
        {
            if (allocation == null)
                return;
            foreach (var share in allocation.Shares.Values)
                Store.Insert("insert into tProjAlloc values (@p0, @p1, @p2, @p3, @p4)", documentId, number, share.Project,
                    share.Percent ?? (amount == 0 ? 0 : share.Amount / amount * 100), share.Amount ?? Math.Round(amount * share.Percent.Value / 100, 2));
        }

        private void MoveQuantities(Line line, long locationId, double amount)
        {
            var stamp = Store.Stamp();
            string set;
            if (Type == 2)
                return;
            if (Type == 1)
                set = IsSales ? "dQOnSalOrd = dQOnSalOrd + @p0" : "dQtyOnOrd = dQtyOnOrd + @p0";
            else if (IsSales)
                set = "dCostStk = case when dInStock = 0 then 0 else dCostStk - dCostStk / dInStock * @p0 end, dInStock = dInStock - @p0, dLastCost = @p1";
            else
                set = "dInStock = dInStock + @p0, dCostStk = dCostStk + @p2, dLastPPrce = @p1";
            Store.Execute("update tInvByLn set " + set + ", dtASDate = @p3, tmASTime = @p4 where lInventId = @p5 and lInvLocId = @p6",
                (Type == 1 ? line.BackOrdered ?? line.Ordered ?? 0 : Quantity(line)), line.Price ?? (line.BasePrice ?? 0) * (1 - (line.Discount ?? 0) / 100), amount, stamp[0], stamp[1], line.ItemId, locationId);
        }
    }
}

namespace SimplySDK.ReceivableModule
{
    public class SalesJournal : JournalBase
    {
        internal SalesJournal() : base(0, "tCustomr", "customer", "<One-time customer>") { }

        public void SelectSalesman(string name)
        {
            Store.IdOf("tEmp", "sName", name, "salesperson");
            Salesman = name;
        }

        /// <summary>The customer's own addresses: its mailing address is the one ship-to address kept.</summary>
        public void SelectShiptoAddressName(string name)
        {
            if (!string.Equals(name, "Mailing Address", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The ship-to address '" + name + "' does not exist for the customer");
        }
    }
}

namespace SimplySDK.PayableModule
{
    public class PurchasesJournal : JournalBase
    {
        internal PurchasesJournal() : base(1, "tVendor", "vendor", "<One-time vendor>") { }
    }
}
