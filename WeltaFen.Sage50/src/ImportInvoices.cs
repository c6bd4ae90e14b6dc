/*
 * Imports a batch of invoices into a Sage 50 company through the Sage Data Objects invoice-posting
 * API and sorts each one into a success or failure collection. RunSageImportInternal reads company
 * setup values once, then passes each invoice to AddInvoice while reporting progress. AddInvoice
 * validates the invoice, resolves or creates the customer account, settles the currency, fills the
 * posting header and lines, assigns a document number and saves, optionally posting to the ledger
 * afterwards. For company versions 14 to 17, applyNetValueDiscount then reopens the saved invoice
 * and spreads a net-value discount across its lines. The ledger type chosen per invoice is kept in
 * a field because the base class's document-number callbacks read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design; 

using SageDataObject120;

using Quaberia.Core.Attributes; 
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using WeltaFen.Objects;
using Quaberia.Core.Helpers;
using WeltaFen.Objects.Extensions;
using WeltaFen.Sage50.OptionProviders;
using Quaberia.Core.Extensions;
using Quaberia.Sage.Sage50.Objects;
using WeltaFen.Sage50.Helpers;

using InvoiceType = WeltaFen.Objects.InvoiceType;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// A failure on one invoice is recorded on that invoice and counted, and the loop moves on to
    /// the next; only setup checks at the start of a run abort the whole import.
    /// </summary>
    [Serializable]
    [Task("Import Invoices", "Workflow")]
    [HelpLink("sage-50-uk/import-invoices.html")]
    public class ImportInvoices : OrderBase<Invoice>
    {
        #region Variables

        /// <summary>
        /// Invoices that were saved, including ones saved but not auto-posted; handed to the
        /// success company at the start of each run.
        /// </summary>
        InvoiceCollection _successInvoices;
        /// <summary>
        /// Invoices rejected at any stage, including duplicates, validation failures and exceptions
        /// caught in AddInvoice.
        /// </summary>
        InvoiceCollection _failedInvoices;
        /// <summary>
        /// Currency table loaded once per run; used to resolve account references and to map ISO
        /// codes to currency numbers.
        /// </summary>
        CurrencyCollection _currencies;
        CourierHelper _courierHelper;
        /// <summary>
        /// True only when the CHARITY_ENABLED setup value is exactly "1"; passed through to line
        /// creation.
        /// </summary>
        bool _charityEnabled;
        ILog _log;
        /// <summary>
        /// Ledger type of the invoice currently being built; GetNextDocumentNumber and
        /// applyNetValueDiscount read it, so it must be set per invoice before numbering.
        /// </summary>
        LedgerType _currentLedgerType;
        /// <summary>
        /// OSS/IOSS tax codes, loaded lazily from the first invoice header built and then reused
        /// for every later invoice; nothing in this class clears it between runs.
        /// </summary>
        List<int> _ossIossTaxCodes;
         
        #endregion

        #region Task Settings
        /// <summary>
        /// Hidden legacy setting kept only so Upgrade can copy its stored value into
        /// UseManualDocumentNumber.
        /// </summary>
        [Browsable(false)]
        public bool UseManualInvoiceNumber
        {
            get; set;
        }

        [Category("Import Settings")]
        [DisplayName("Auto Transfer BOM Stock")]
        [Description("Automatically transfer stock on items with a Bill Of Materials product.")]
        public bool AutoTransferBOMStock { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Post Invoices")]
        [Description("Set to true to automatically post the imported invoices to the ledger")]
        public bool AutoPostInvoices { get; set; }

        /// <summary>
        /// Used when customer resolution yields no account reference; an empty value leaves the
        /// invoice without one, which then fails the sales-account check.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Default Account Reference")]
        [Description("Default account reference to use when importing invoices")]
        [Editor(typeof(DynamicOptionTypeEditor<CustomerAccountReferenceOptionProvider, Sage50Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultAccountReference { get; set; }

        [Category("Import Settings")]
        [DisplayName("Default Bank Account for Receipts")]
        [Description("Default Bank account to use if none specified")]
        [Editor(typeof(DynamicOptionTypeEditor<BankAccountOptionProvider, Sage50Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultBankAccount { get; set; }

        #endregion

        #region Task Methods
        /// <summary>
        /// The "invoices" key is handed to the base class; defaults are stock code S1 for unmatched
        /// lines and bank account 1200.
        /// </summary>
        public ImportInvoices() : base("invoices")
        {
            Name = "Import Invoices";
            AutoTransferBOMStock = false;
            AutoPostInvoices = false;

            DefaultProductCode = new QuaberiaObject("S1");
            DefaultBankAccount = new QuaberiaObject("1200");
        }

        /// <summary>
        /// Setup checks here throw and stop the run before any invoice is touched; per-invoice
        /// problems are handled inside AddInvoice instead.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _log = log;

            _successInvoices = new InvoiceCollection();
            _failedInvoices = new InvoiceCollection();

            // Pointing the result companies at these fresh collections means everything AddInvoice
            // adds during this run ends up in the output.
            _successCompany.Invoices = _successInvoices;
            _failCompany.Invoices = _failedInvoices;

            string error;
            // An invalid auto-generation pattern fails the whole run rather than each invoice
            // separately.
            if (!AutoGenerateAccountReferences.Validate(out error, '?'))
                throw new Exception(error);

            if (DefaultProductCode.HasValue)
            {
                // The fallback stock code must exist in the company; otherwise lines that need it
                // could not be created, so the run stops early.
                if (!ProductHelper.IsValidStock(Company.Workspace, (string)DefaultProductCode))
                    throw new Exception(string.Format("The default product code '{0}' is not valid.", DefaultProductCode));
            }

            _currencies = CurrencyHelper.GetCurrencies(Company.Workspace, Company.MajorVersion);

            // Decimal places for unit price and quantity, read once and passed to carriage and
            // line creation so amounts are rounded as the company expects.
            _pricePrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(Company.Workspace, "STOCK_UNITDP"));
            _qtyPrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(Company.Workspace, "STOCK_QTYDP"));

            // Any setup value other than "0" enables discount-by-unit-price, whereas charity mode
            // needs exactly "1".
            _discountByUnitPrice = GeneralHelper.GetSetupValue(Company.Workspace, "INVOICE_DISC_UNITPRICE") == "0" ? false : true;
            _charityEnabled = GeneralHelper.GetSetupValue(Company.Workspace, "CHARITY_ENABLED") == "1" ? true : false;
            _courierHelper = new CourierHelper();

            // Records the input count in InCount and keeps it as a float so the progress ratio is
            // not integer-divided; with zero invoices the loop never runs, so the zero is never
            // used as a divisor.
            var countF = float.Parse((InCount = _company.Invoices.Count).ToString());
            var current = 0;

            Initialise();

            try
            {
                foreach (Invoice invoice in _company.Invoices)
                {
                    // Cancellation returns from inside the try, so the finally block still resets
                    // the document-number state.
                    if (progress.Cancelled)
                        return;

                    AddInvoice(invoice);

                    current++;

                    // With 3 invoices, after the first the value is 1/3*100 = 33.33, which rounds
                    // to 33; after the second 66.67 becomes 67; after the third it reaches 100.
                    progress.Update(Convert.ToInt32((current / countF) * 100));
                }
            }
            finally
            {
                // Runs after completion, cancellation or an escaped exception, undoing the
                // last-number tracking that UpdateLastDocumentNumber did per saved invoice.
                ResetLastDocumentNumber();
            }
        }

        /// <summary>
        /// Base-class callback for numbering; asks Sage for the next number of the ledger type in
        /// _currentLedgerType, so credits and invoices are numbered from their own sequences.
        /// </summary>
        protected override int GetNextDocumentNumber()
        {
            var post = (InvoicePost)Company.Workspace.CreateObject("InvoicePost");
            post.Type = _currentLedgerType;
            return post.GetNextNumber();
        }

        /// <summary>
        /// Base-class callback used to check whether a requested or generated number is already
        /// taken by an existing invoice record.
        /// </summary>
        protected override bool RecordWithDocumentNumberExists(int documentNumber)
        {
            return InvoiceHelper.GetInvoiceRecordByInvoiceNumber(Company.Workspace, documentNumber) != null;
        }

        /// <summary>
        /// Setup field the base class uses for the last-used invoice number.
        /// </summary>
        protected override string GetLastDocumentNumberField()
        {
            return "LAST_INVOICE";
        }

        /// <summary>
        /// Every exit path either adds the invoice to exactly one result collection with counters
        /// updated, or returns early after doing so; the outer catch handles exceptions from
        /// anywhere after validation.
        /// </summary>
        private void AddInvoice(Invoice invoice)
        {
            // Running item identifier passed by reference into InvoiceHelper.AddItems, which may
            // advance it as lines are added.
            object itemId = -1;

            // Guarantees later Errors.Add calls, such as copied customer errors or auto-post
            // failures, have a collection to add to.
            if (invoice.Errors == null)
                invoice.Errors = new ErrorCollection();
            
            _log.Debug($"Processing Invoice: {invoice.Id}");

            var post = (InvoicePost)Company.Workspace.CreateObject("InvoicePost");
            InvoiceData header = null;
            SDOCollection items = null;

            // Label used in validation messages: "ID: 1001" when an Id exists, otherwise company
            // and total, such as "Acme £120".
            string id;
            if (!string.IsNullOrEmpty(invoice.Id))
                id = $"ID: {invoice.Id}";
            else
                id = $"{invoice.Company} £{invoice.ItemsTotal}";

            string duplicateInvoiceNumber;
            // A duplicate is given the number of the existing record and counted as a failure; no
            // error is logged here.
            if (IsDuplicateRecord(PreventDuplicates, invoice, out duplicateInvoiceNumber))
            {
                invoice.InvoiceNumber = duplicateInvoiceNumber;

                _failedInvoices.Add(invoice);
                ErrorCount++;

                return;
            }

            // Helper validation that runs before any Sage object is touched; all its errors are
            // logged, not just the first.
            var errors = InvoiceHelper.ValidateInvoice(Company.Workspace, invoice, id);
            if (errors.Count > 0)
            {
                foreach (var error in errors)
                    LogError(invoice, error);

                _failedInvoices.Add(invoice);
                ErrorCount++;

                return;
            }

            try
            {
                var customer = invoice.GetCustomer();
                // The chained assignment stores the resolved reference on both the customer and
                // the invoice; currency matching is relaxed when ConvertToAccountCurrency is on.
                invoice.AccountReference = customer.AccountReference = CustomerHelper.GetAccountReference(Company.Workspace, customer, Parent.Id,
                    MatchFields, !ConvertToAccountCurrency, _currencies, AutoGenerateAccountReferences, _log);

                if (string.IsNullOrEmpty(invoice.AccountReference))
                {
                    var value = DefaultAccountReference.GetObjectValue();
                    if (!string.IsNullOrEmpty(value))
                        invoice.AccountReference = value;
                }

                // Three outcomes: a valid account continues; an invalid one is created when
                // AutoCreateCustomer is set, with creation errors copied onto the invoice on
                // failure; otherwise the invoice fails with a message that depends on whether any
                // reference was found.
                var isValidSales = CustomerHelper.IsValidSales(Company.Workspace, invoice.AccountReference);
                if (!isValidSales && AutoCreateCustomer)
                {
                    if (!AddCustomer(_log, customer, _currencies))
                    {
                        foreach (Error err in customer.Errors)
                            invoice.Errors.Add(err);

                        _failedInvoices.Add(invoice);
                        ErrorCount++;

                        return;
                    }
                }
                else if (!isValidSales)
                {
                    if (!string.IsNullOrEmpty(customer.AccountReference))
                        LogError(invoice, "Account Reference", $"Invalid account reference '{customer.AccountReference}'");
                    else
                        LogError(invoice, "Account Reference", "No account reference was provided and it couldn't be auto generated. Please provide an account reference or amend the auto generation settings on the task");
                    _failedInvoices.Add(invoice);
                    ErrorCount++;

                    return;
                }

                // Currency number held on the customer account; compared against the company base
                // currency to decide CurrencyUsed.
                var foreignCurrency = CustomerHelper.GetCurrency(Company.Workspace, invoice.AccountReference);

                var baseCurrency = CurrencyHelper.GetBaseCurrency(Company.Workspace);

                // ISO code of the account's currency, looked up with the account currency number
                // plus one.
                var baseCurrencyIso = CurrencyHelper.CurrencyNumberToIso(Company.Workspace, foreignCurrency + 1);
                // No currency on the invoice: adopt the account currency, fill a missing rate from
                // the account currency, and flag foreign use only when the account is not in base
                // currency.
                if (string.IsNullOrEmpty(invoice.Currency))
                {
                    invoice.Currency = baseCurrencyIso;

                    if (!invoice.ForeignRate.HasValue)
                        invoice.ForeignRate = CurrencyHelper.GetExchangeRate(Company.Workspace, foreignCurrency);

                    if (foreignCurrency != baseCurrency)
                        invoice.CurrencyUsed = true;
                }
                else if (baseCurrencyIso == invoice.Currency)
                {
                    if (!invoice.ForeignRate.HasValue)
                        invoice.ForeignRate = CurrencyHelper.GetExchangeRate(Company.Workspace, foreignCurrency);

                    if (foreignCurrency != baseCurrency)
                        invoice.CurrencyUsed = true;
                }
                else if (ConvertToAccountCurrency)
                {
                    _log.Debug($"Converting Invoice to {baseCurrencyIso}: {invoice.Id}");

                    int currencyNumber;
                    if (!_currencies.FindNumberByCode(invoice.Currency, out currencyNumber))
                    {
                        LogError(invoice, "Import Error", $"Couldn't find a currency with code {invoice.Currency}");
                        _failedInvoices.Add(invoice);
                        ErrorCount++;

                        return;
                    }

                    // A rate supplied on the invoice wins over the company table rate for the
                    // invoice's own currency.
                    var proformaExchangeRate = invoice.ForeignRate ?? CurrencyHelper.GetExchangeRate(Company.Workspace, currencyNumber);
                    var foreignExchangeRate = CurrencyHelper.GetExchangeRate(Company.Workspace, foreignCurrency);

                    // Ratio of the two rates: an invoice rate of 1.2 against an account rate of
                    // 1.5 gives 0.8, so a payment of 100 becomes 100 / 0.8 = 125.
                    var calculatedExchangeRate = proformaExchangeRate / foreignExchangeRate;

                    // A zero or negative ratio leaves all amounts unconverted, though the currency
                    // and rate below are still switched to the account currency.
                    if (calculatedExchangeRate > 0)
                    {
                        foreach (Item item in invoice.InvoiceItems)
                            item.CalculateBasePrice(calculatedExchangeRate);

                        if (invoice.Carriage != null)
                            invoice.Carriage.CalculateBasePrice(calculatedExchangeRate);

                        if (invoice.PaymentAmount.HasValue)
                            invoice.PaymentAmount = invoice.PaymentAmount.Value / calculatedExchangeRate;

                        if(invoice.NetValueDiscount.HasValue)
                            invoice.NetValueDiscount = invoice.NetValueDiscount / calculatedExchangeRate;
                    }

                    invoice.Currency = baseCurrencyIso;
                    // The stored rate becomes the account currency's rate, since the amounts are
                    // now expressed in that currency.
                    invoice.ForeignRate = foreignExchangeRate;

                    if (foreignCurrency != baseCurrency)
                        invoice.CurrencyUsed = true;
                }
                else
                {
                    LogError(invoice, "Currency", "Currency is not valid.");
                    _failedInvoices.Add(invoice);
                    ErrorCount++;

                    return;
                }


                // When enabled, address details are taken from the sales ledger account,
                // overwriting both supplied addresses.
                if (ReadSalesLedgerData)
                    PopulateAddressesFromAccount(invoice.AccountReference, true, invoice.InvoiceAddress, invoice.InvoiceDeliveryAddress);

                header = (InvoiceData)post.Header;
                items = (SDOCollection)post.Items;
                // Clears any lines on the fresh posting object so only this invoice's lines are
                // added.
                items.Clear();

                // Get OSS/IOSS tax codes
                if (_ossIossTaxCodes == null)
                    _ossIossTaxCodes = GeneralHelper.GetOssIossTaxCodes(Company, header.Fields);

                // Credits and reverse-charge credits go to the product credit ledger; every other
                // type, including proformas and quotes, goes to the product invoice ledger.
                _currentLedgerType = (invoice.InvoiceType == InvoiceType.Credit || invoice.InvoiceType == InvoiceType.CreditRC) ? (LedgerType)SageDataObject120.InvoiceType.sdoProductCredit : (LedgerType)SageDataObject120.InvoiceType.sdoProductInvoice;

                //Ensure we are using the correct ledger type - needs to be done before setting document number which relies upon ledgertype value
                post.Type = _currentLedgerType;

                FieldHelper.SetField(header.Fields, "ORDER_NUMBER", invoice.OrderNumber);

                // A missing invoice date is filled with the current time and written back onto the
                // invoice object.
                if(!invoice.InvoiceDate.HasValue)
                    invoice.InvoiceDate = DateTime.Now;

                FieldHelper.SetField(header.Fields, "INVOICE_DATE", invoice.InvoiceDate);

                // Due date is only written on company version 23 or later.
                if (Company.MajorVersion >= 23)
                {
                    if (invoice.DueDate.HasValue)
                        FieldHelper.SetField(header.Fields, "PAYMENT_DUE_DATE", invoice.DueDate);
                }

                FieldHelper.SetField(header.Fields, "ACCOUNT_REF", invoice.AccountReference);

                FieldHelper.SetField(header.Fields, "NAME", invoice.InvoiceAddress.GetCompany());
                FieldHelper.SetField(header.Fields, "ADDRESS_1", invoice.InvoiceAddress.Address1);
                FieldHelper.SetField(header.Fields, "ADDRESS_2", invoice.InvoiceAddress.Address2);

                var address3 = invoice.InvoiceAddress.Address3;
                // Address3 and Town share one Sage field: "Flat 2" and "Leeds" give "Flat 2,
                // Leeds"; an empty Address3 gives just the town, and a missing town leaves
                // Address3 unchanged.
                if (address3 != null && address3 .Length > 0
                    && invoice.InvoiceAddress.Town != null && invoice.InvoiceAddress.Town.Length > 0)
                    address3 += ", ";
                address3 += invoice.InvoiceAddress.Town;

                FieldHelper.SetField(header.Fields, "ADDRESS_3", address3);
                FieldHelper.SetField(header.Fields, "ADDRESS_4", invoice.InvoiceAddress.County);
                FieldHelper.SetField(header.Fields, "ADDRESS_5", invoice.InvoiceAddress.Postcode);
                FieldHelper.SetField(header.Fields, "DELIVERY_NAME", invoice.InvoiceDeliveryAddress.GetCompany());
                FieldHelper.SetField(header.Fields, "DEL_ADDRESS_1", invoice.InvoiceDeliveryAddress.Address1);
                FieldHelper.SetField(header.Fields, "DEL_ADDRESS_2", invoice.InvoiceDeliveryAddress.Address2);

                var deliveryAddress3 = invoice.InvoiceDeliveryAddress.Address3;
                // Same joining rule as the invoice address, applied to the delivery address.
                if (deliveryAddress3 != null && deliveryAddress3.Length > 0
                    && invoice.InvoiceDeliveryAddress.Town != null && invoice.InvoiceDeliveryAddress.Town.Length > 0)
                    deliveryAddress3 += ", ";
                deliveryAddress3 += invoice.InvoiceDeliveryAddress.Town;

                FieldHelper.SetField(header.Fields, "DEL_ADDRESS_3", deliveryAddress3);
                FieldHelper.SetField(header.Fields, "DEL_ADDRESS_4", invoice.InvoiceDeliveryAddress.County);
                FieldHelper.SetField(header.Fields, "DEL_ADDRESS_5", invoice.InvoiceDeliveryAddress.Postcode);
                FieldHelper.SetField(header.Fields, "COUNTRY_CODE", GetCountryCode(invoice));
                FieldHelper.SetField(header.Fields, "CUST_TEL_NUMBER", invoice.InvoiceDeliveryAddress.Telephone);
                FieldHelper.SetField(header.Fields, "CONTACT_NAME", invoice.InvoiceDeliveryAddress.FullName);
                FieldHelper.SetField(header.Fields, "CUST_ORDER_NUMBER", invoice.CustomerOrderNumber);
                FieldHelper.SetField(header.Fields, "NOTES_1", invoice.Notes1);
                FieldHelper.SetField(header.Fields, "NOTES_2", invoice.Notes2);
                FieldHelper.SetField(header.Fields, "NOTES_3", invoice.Notes3);

                // The account currency number is written, not the invoice's original currency,
                // because after the branches above the two match.
                FieldHelper.SetField(header.Fields, "CURRENCY", foreignCurrency);
                FieldHelper.SetField(header.Fields, "FOREIGN_RATE", invoice.ForeignRate);
                FieldHelper.SetField(header.Fields, "CURRENCY_USED", invoice.CurrencyUsed);

                FieldHelper.SetField(header.Fields, "ITEMS_NET", invoice.ItemsNet);
                FieldHelper.SetField(header.Fields, "ITEMS_TAX", invoice.ItemsTax);

                FieldHelper.SetField(header.Fields, "INVOICE_TYPE_CODE", invoice.InvoiceType);

                // Proformas and quotes are created with an open quote status.
                if ((invoice.InvoiceType == InvoiceType.Proforma) || (invoice.InvoiceType == InvoiceType.Quote))
                    FieldHelper.SetField(header.Fields, "QUOTE_STATUS", 1); // open

                FieldHelper.SetField(header.Fields, "TAKEN_BY", invoice.TakenBy);

                FieldHelper.SetField(header.Fields, "CONSIGNMENT_REF", invoice.ConsignmentNo);

                // A courier that cannot be set only produces a warning; the invoice is still
                // saved.
                if (!_courierHelper.SetCourierField(Company.Workspace, header.Fields, "COURIER", invoice.Courier, invoice.CourierName, out string courierFailureReason))
                    Parent.Log.Warning($"Unable to set the courier on the invoice with ID '{invoice.Id}': {courierFailureReason}");

                FieldHelper.SetField(header.Fields, "SETTLEMENT_DUE_DAYS", invoice.SettlementDays);
                FieldHelper.SetField(header.Fields, "SETTLEMENT_DISC_RATE", invoice.SettlementDiscount);

                FieldHelper.SetField(header.Fields, "GLOBAL_NOM_CODE", invoice.GlobalNominalCode);
                FieldHelper.SetField(header.Fields, "GLOBAL_DEPT_NUMBER", invoice.GlobalDepartment);
                FieldHelper.SetField(header.Fields, "GLOBAL_DETAILS", invoice.GlobalDetails);
                FieldHelper.SetField(header.Fields, "GLOBAL_TAX_CODE", invoice.GlobalTaxCode);

                // Prepayment details need a bank account, a currency and a payment amount, and the
                // bank must accept the account currency; otherwise they are skipped with a warning
                // and the invoice continues.
                if (!string.IsNullOrEmpty(invoice.BankAccount) && !string.IsNullOrEmpty(invoice.Currency) && invoice.PaymentAmount.HasValue)
                {
                    if (BankHelper.IsValidBank(Company.Workspace, invoice.BankAccount, foreignCurrency))
                    {
                        FieldHelper.SetField(header.Fields, "PAYMENT_REF", invoice.PaymentRef);
                        FieldHelper.SetField(header.Fields, "BANK_CODE", invoice.BankAccount);

                        // Rounded to pennies away from zero, so 0.125 becomes 0.13 rather than the
                        // 0.12 banker's rounding would give.
                        FieldHelper.SetField(header.Fields, "AMOUNT_PREPAID", Math.Round(invoice.PaymentAmount.Value, 2, MidpointRounding.AwayFromZero));

                        FieldHelper.SetField(header.Fields, "PAYMENT_TYPE", invoice.PaymentType);
                    }
                    else
                    {
                        _log.Warning($"Invoice does not have a valid bank account, skipping payment details: {invoice.Id}");
                    }
                }

                // Carriage is added to the header with the same tax-inclusive rule as the item
                // lines.
                if (invoice.Carriage != null)
                    InvoiceHelper.AddCarriage(Name, _log, Company.Workspace, header, invoice, VatSettings, PricesIncludeTax || (invoice.VatInclusive ?? false), _discountByUnitPrice,  _pricePrecision, _qtyPrecision);

                int tmpDiscountType = 0;
                double tmpDiscount = 0.0;
                string tmpPStat = string.Empty;

                // Reads the customer's discount rate and type from the sales record; if the
                // account is not found both stay zero and the status string stays empty.
                var salesRecord = (SalesRecord)Company.Workspace.CreateObject("SalesRecord");
                object field = "ACCOUNT_REF";
                salesRecord.Fields.Item(ref field).Value = invoice.AccountReference;
                if (salesRecord.Find(false))
                {
                    tmpDiscount = FieldHelper.GetDouble(salesRecord.Fields, "DISCOUNT_RATE");
                    tmpDiscountType = FieldHelper.GetInt(salesRecord.Fields, "DISCOUNT_TYPE");

                    if (tmpDiscountType > 1)
                        tmpPStat = ((char)(tmpDiscountType + 63)).ToString();
                }

                // Only versions before 18 take the customer discount on the header; the rate and
                // status string are passed to line creation for all versions.
                if (Company.MajorVersion < 18)
                {
                    FieldHelper.SetField(header.Fields, "DISCOUNT_TYPE", tmpDiscountType);
                    FieldHelper.SetField(header.Fields, "CUST_DISC_RATE", tmpDiscount);
                }

                // The returned line count is kept to explain a failed save caused by an invoice
                // with no lines.
                var itemCount = InvoiceHelper.AddItems(Name, _log, Company.Engine, Company.Workspace, items, invoice, ref itemId, (string)DefaultProductCode, AutoCreateProducts, VatSettings, PricesIncludeTax || (invoice.VatInclusive ?? false), _discountByUnitPrice, Company.MajorVersion, Company.MinorVersion, tmpDiscount, tmpPStat,  _pricePrecision, _qtyPrecision, AutoTransferBOMStock, _charityEnabled);

                if (Company.MajorVersion >= 18) // The Following methods will ONLY run if the softwareversion is >= 18
                {
                    // An amount takes priority over a percentage; each is recomputed through
                    // GeneralHelper from the items net (and tax for amounts), and with neither
                    // present both are set to zero.
                    if (invoice.NetValueDiscount != null)
                    {
                        invoice.NetValueDiscount = GeneralHelper.GetNetValueDiscount(ValueHelper.ToDouble(invoice.NetValueDiscount), invoice.ItemsNet ?? 0, invoice.ItemsTax ?? 0, PricesIncludeTax || (invoice.VatInclusive ?? false));
                        invoice.NetValueDiscountPercent = GeneralHelper.GetNetValueDiscountPercentage(invoice.ItemsNet ?? 0, invoice.NetValueDiscount.Value);
                    }
                    else
                    {
                        if (invoice.NetValueDiscountPercent != null)
                        {
                            invoice.NetValueDiscountPercent = ValueHelper.ToDouble(invoice.NetValueDiscountPercent);
                            invoice.NetValueDiscount = GeneralHelper.GetNetValueDiscount(invoice.ItemsNet ?? 0, invoice.NetValueDiscountPercent.Value);
                        }
                        else
                        {
                            invoice.NetValueDiscount = 0.0;
                            invoice.NetValueDiscountPercent = 0.0;
                        }
                    }

                    // Throwing here sends the invoice to the outer catch, where it is logged and
                    // counted as a failure.
                    if(invoice.NetValueDiscount > invoice.ItemsNet || invoice.NetValueDiscountPercent > 100)
                        throw new Exception("You cannot enter a discount greater than the invoice net value");

                    if (invoice.NetValueDiscount > 0)
                    {
                        FieldHelper.SetField(header.Fields, "BASE_NETVALUE_DISCOUNT", (double)invoice.NetValueDiscount);

                        // With a positive rate the base-currency discount is the amount divided by
                        // the rate, so 50 at a rate of 1.25 becomes 40; otherwise the unconverted
                        // amount stays.
                        if((invoice.ForeignRate ?? 0) > 0)
                            FieldHelper.SetField(header.Fields, "BASE_NETVALUE_DISCOUNT", (double)invoice.NetValueDiscount / invoice.ForeignRate);

                        FieldHelper.SetField(header.Fields, "NETVALUE_DISCOUNT", (double)invoice.NetValueDiscount);
                        FieldHelper.SetField(header.Fields, "NETVALUE_DISCOUNT_PERCENT", (double)invoice.NetValueDiscountPercent);
                        FieldHelper.SetField(header.Fields, "NETVALUE_DESCRIPTION", invoice.NetValueDiscountDescription);
                        FieldHelper.SetField(header.Fields, "DISCOUNT_COMMENT1", invoice.NetValueDiscountComment1);
                        FieldHelper.SetField(header.Fields, "DISCOUNT_COMMENT2", invoice.NetValueDiscountComment2);
                    }
                }

                // Analysis fields exist only on version 22 and later.
                if (Company.MajorVersion >= 22)
                {
                    FieldHelper.SetField(header.Fields, "ANALYSIS_1", invoice.Custom1);
                    FieldHelper.SetField(header.Fields, "ANALYSIS_2", invoice.Custom2);
                    FieldHelper.SetField(header.Fields, "ANALYSIS_3", invoice.Custom3);
                }

                string invalidTaxCodes, validationFailureReason;
                // A failed OSS/IOSS tax-code check throws into the outer catch, so the invoice
                // fails with that reason.
                if (!GeneralHelper.ValidateTaxCodesForOssIoss(invoice.OssReportType, invoice.OssCountryOfVat, invoice.TaxCodes, _ossIossTaxCodes, true, out invalidTaxCodes, out validationFailureReason))
                    throw new Exception(validationFailureReason);
                else
                {
                    // If no OSS/IOSS report type/country was provided, leave the "header.Fields.Item("OSS_COUNTRY_OF_VAT").Value" blank so Sage infers the value
                    if (invoice.OssReportType != null && invoice.OssReportType != OssReportTypeEnum.UseSalesAddress)
                    {
                        // On success the supplied OSS country of VAT is written to the header.
                        FieldHelper.SetField(header.Fields, "OSS_COUNTRY_OF_VAT", invoice.OssCountryOfVat);
                        FieldHelper.SetField(header.Fields, "OSS_REPORTING_TYPE", (short)invoice.OssReportType);
                    }

                    string documentNumber, failureReason;
                    // Document numbering runs only after _currentLedgerType and post.Type are set;
                    // an empty result leaves INVOICE_NUMBER untouched on the header.
                    if (!GenerateDocumentNumber(invoice.InvoiceNumber, "invoice", out documentNumber, out failureReason))
                    {
                        LogError(invoice, "Invoice Number", failureReason);
                        _failedInvoices.Add(invoice);
                        ErrorCount++;

                        return;
                    }
                    else if (!string.IsNullOrEmpty(documentNumber))
                        FieldHelper.SetField(header.Fields, "INVOICE_NUMBER", documentNumber);

                    // Custom fields are written last, just before the save.
                    FieldHelper.SetCustomFields(header.Fields, invoice.CustomFields);

                    // A failed save combines the empty-lines message with the SDO error text when
                    // both exist; with lines present and no SDO error the message is empty.
                    if (!post.Update())
                    {
                        var errorMessage = string.Empty;

                        if(itemCount == 0)
                            errorMessage = "No items have been provided. An Invoice must have at least one item";

                        if (!string.IsNullOrEmpty(errorMessage) && SdoError != null)
                            errorMessage = $"{errorMessage}: {SdoError.Text}";
                        else if (SdoError != null)
                            errorMessage = SdoError.Text;

                        LogError(invoice, "Import Error", errorMessage);

                        _failedInvoices.Add(invoice);
                        ErrorCount++;
                    }
                    else
                    {
                        // The number is read back from the header after the save, so it is correct
                        // whether it was supplied or generated.
                        var invoiceNumber = FieldHelper.GetInt(header.Fields, "INVOICE_NUMBER");
                        invoice.InvoiceNumber = invoiceNumber.ToString();
                        UpdateLastDocumentNumber(invoiceNumber);

                        // Non-short-circuit operators are used; nullable comparisons against zero
                        // are false when the value is null. The post-save discount pass runs only
                        // for versions 14 to 17 with a positive amount or percentage.
                        var isApplyNetValueDiscount = Company.MajorVersion > 13 & Company.MajorVersion < 18 & (invoice.NetValueDiscount != null | invoice.NetValueDiscountPercent != null);
                        var isSetNetValueDiscount = invoice.NetValueDiscount > 0 | invoice.NetValueDiscountPercent > 0;

                        if (isApplyNetValueDiscount & isSetNetValueDiscount)
                        {
                            applyNetValueDiscount(Company.Workspace, invoice, Convert.ToInt32(invoice.InvoiceNumber));
                        }

                        _successInvoices.Add(invoice);
                        OutCount++;

                        // Records the link between the Sage invoice number and the source Id for
                        // this task, and, when a customer Id was supplied, the same for the
                        // account reference.
                        Quaberia.Core.RunTime.Truth.InsertRecord(invoice, invoice.InvoiceNumber, invoice.Id, Parent.Id);

                        if (!string.IsNullOrEmpty(invoice.CustomerId))
                            Quaberia.Core.RunTime.Truth.InsertRecord(typeof(WeltaFen.Objects.Customer).FullName, invoice.AccountReference, invoice.CustomerId, Parent.Id);

                        // Starts unposted; if auto-posting fails the invoice stays in the success
                        // collection with an error attached and PostedFlag false.
                        invoice.PostedFlag = false;

                        if (AutoPostInvoices)
                        {
                            if(!InvoiceHelper.PostInvoice(Company.Workspace, FieldHelper.GetInt(header.Fields, "INVOICE_NUMBER"), Company.MajorVersion, out failureReason))
                            {
                                Parent.Log.Error(failureReason);
                                invoice.Errors.Add(new Error("Auto Post Invoice", failureReason));
                            }
                            else
                            {
                                invoice.PostedFlag = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(invoice, ex);
                _failedInvoices.Add(invoice);
                ErrorCount++;
            }
        }

        /// <summary>
        /// Reopens an already saved invoice, copies its header and lines into a new posting object
        /// with the net-value discount spread across the lines, saves that, then rewrites the
        /// discount and net totals on the invoice record.
        /// </summary>
        private void applyNetValueDiscount(WorkSpace ws, Invoice invoice, int invoiceNo)
        {
            InvoiceRecord iRecord;
            InvoiceItem iItems;
            InvoiceItem iNewItems;
            InvoicePost iPost;

            int iCount = 0, tCount = 0;

            double tNetValue = 0;
            double tTaxValue = 0;

            iRecord = (InvoiceRecord)ws.CreateObject("InvoiceRecord");
            iPost = (InvoicePost)ws.CreateObject("InvoicePost");
            iItems = (InvoiceItem)ws.CreateObject("InvoiceItem");
            StockRecord record = (StockRecord)ws.CreateObject("StockRecord");

            double tNETDisc;
            InvoiceData head = null;
            SDOCollection items = null;
            object id = -1;

            head = (InvoiceData)iPost.Header;
            items = (SDOCollection)iPost.Items;

            double NetValueDiscount = 0;
            double NetValueDiscountPercent = 0;

            FieldHelper.SetField(iRecord.Fields, "INVOICE_NUMBER", invoiceNo);
            // If the saved invoice cannot be found nothing happens and no error is raised.
            if (iRecord.Find(false))
            {
                // Same priority as in AddInvoice: an amount wins over a percentage, each derived
                // from the invoice's items net.
                if(invoice.NetValueDiscount != null)
                {
                    NetValueDiscount = Convert.ToDouble(invoice.NetValueDiscount);
                    NetValueDiscountPercent = GeneralHelper.GetNetValueDiscountPercentage(ValueHelper.ToDouble(invoice.ItemsNet), NetValueDiscount);
                }
                else
                {
                    NetValueDiscountPercent = Convert.ToDouble(invoice.NetValueDiscountPercent);
                    NetValueDiscount = GeneralHelper.GetNetValueDiscount(ValueHelper.ToDouble(invoice.ItemsNet), NetValueDiscountPercent);
                }

                iPost.Type = _currentLedgerType;
                var tmpExRate = FieldHelper.GetDouble(iRecord.Fields, "FOREIGN_RATE");

                // Copies every header field of the saved record onto the new posting header before
                // any discount values change.
                foreach (Field field in iRecord.Fields)
                {
                    FieldHelper.SetField(head.Fields, field.Name, FieldHelper.GetObject(iRecord.Fields, field.Name));
                }

                FieldHelper.SetField(iRecord.Fields, "BASE_NETVALUE_DISCOUNT", (double)NetValueDiscount);
                if (tmpExRate > 0)
                    FieldHelper.SetField(iRecord.Fields, "BASE_NETVALUE_DISCOUNT", (double)NetValueDiscount / tmpExRate);

                FieldHelper.SetField(iRecord.Fields, "NETVALUE_DISCOUNT", (double)NetValueDiscount);
                FieldHelper.SetField(iRecord.Fields, "NETVALUE_DISCOUNT_PERCENT", (double)NetValueDiscountPercent);
                FieldHelper.SetField(iRecord.Fields, "NETVALUE_DESCRIPTION", invoice.NetValueDiscountDescription);
                FieldHelper.SetField(iRecord.Fields, "DISCOUNT_COMMENT1", invoice.NetValueDiscountComment1);
                FieldHelper.SetField(iRecord.Fields, "DISCOUNT_COMMENT2", invoice.NetValueDiscountComment2);

                // The discount is read back from the record after being written, so the allocation
                // below uses the value held in the record.
                var fItemsNet = FieldHelper.GetDouble(iRecord.Fields, "ITEMS_NET");
                var fNetValueDiscount = FieldHelper.GetDouble(iRecord.Fields, "NETVALUE_DISCOUNT");

                var ItemsNet = fItemsNet - fNetValueDiscount;
                FieldHelper.SetField(iRecord.Fields, "ITEMS_NET", (double)fItemsNet);

                var fBaseTotsNet = FieldHelper.GetDouble(iRecord.Fields, "BASE_TOT_NET");
                var fBaseNetValDisc = FieldHelper.GetDouble(iRecord.Fields, "BASE_NETVALUE_DISCOUNT");

                // Base net total is reduced by the base discount just written, then divided by the
                // record's rate when that rate is positive.
                var baseTotsNet = fBaseTotsNet - fBaseNetValDisc;
                if (tmpExRate > 0) baseTotsNet = baseTotsNet / tmpExRate;

                FieldHelper.SetField(iRecord.Fields, "BASE_TOT_NET", (double)baseTotsNet);

                //Lets now attack the items//
                iItems = (InvoiceItem)iRecord.Link;
                // The line count lets the loop recognise the last line, which receives the
                // rounding remainder.
                iCount = iItems.Count;

                iItems.MoveFirst();

                do
                {
                    tCount++;
                    iNewItems = (InvoiceItem)items.Add(ref id);

                    foreach (Field field in iItems.Fields)
                    {
                        FieldHelper.SetField(iNewItems.Fields, field.Name, FieldHelper.GetObject(iItems.Fields, field.Name));
                    }

                    var lineNet = FieldHelper.GetDouble(iItems.Fields, "NET_AMOUNT");
                    var itemsNetAmount = FieldHelper.GetDouble(iRecord.Fields, "ITEMS_NET");

                    // Discount is allocated by share of net: with a discount of 10 and lines of 30
                    // and 70 out of 100, the first line gets 3.00 and tax at 20% on 27.00 is 5.40.
                    var PC = lineNet / itemsNetAmount * 100;
                    tNETDisc = Math.Round((fNetValueDiscount * PC) / 100, 2);

                    FieldHelper.SetField(iNewItems.Fields, "NETVALUE_DISCOUNT", tNETDisc);
                    FieldHelper.SetField(iNewItems.Fields, "BASE_NETVALUE_DISCOUNT", tNETDisc);

                    var lineVATRate = FieldHelper.GetDouble(iItems.Fields, "TAX_RATE");
                    var LineVatAmount = Math.Round((lineNet - tNETDisc) * (lineVATRate / 100), 2);

                    FieldHelper.SetField(iNewItems.Fields, "TAX_AMOUNT", LineVatAmount);
                    FieldHelper.SetField(iNewItems.Fields, "BASE_TAX_AMOUNT", LineVatAmount / tmpExRate);

                    //Lets handle squaring off any remaining pennies//

                    if (tCount == iCount)
                    {
                        tNETDisc = fNetValueDiscount - tNetValue;
                        LineVatAmount = Math.Round((lineNet - tNETDisc) * (lineVATRate / 100), 2);

                        FieldHelper.SetField(iNewItems.Fields, "NETVALUE_DISCOUNT", tNETDisc);
                        FieldHelper.SetField(iNewItems.Fields, "BASE_NETVALUE_DISCOUNT", tNETDisc / tmpExRate);

                        FieldHelper.SetField(iNewItems.Fields, "TAX_AMOUNT", LineVatAmount);
                        FieldHelper.SetField(iNewItems.Fields, "BASE_TAX_AMOUNT", LineVatAmount / tmpExRate);
                    }

                    // Running totals of allocated discount and tax; the discount total is what the
                    // last line subtracts from.
                    tNetValue += tNETDisc;
                    tTaxValue += LineVatAmount;

                    // Each line is written against the record number of the original line it was
                    // copied from.
                    iNewItems.Write(iItems.RecordNumber);
                }
                while (iItems.MoveNext());

                iNewItems = null;

                // A failed save throws to AddInvoice's catch, so the invoice is moved to the
                // failed list even though its first save succeeded.
                if (!iPost.Update())
                    throw new Exception(String.Format("Error applying the NetValue Discount to Invoice No: {0}, the Invoice was not updated", invoiceNo));

                FieldHelper.SetField(iRecord.Fields, "INVOICE_NUMBER", invoiceNo);

                // The record is looked up again after the posting update, and the discount and
                // reduced net totals are written to it.
                if (iRecord.Find(false))
                {
                    iRecord.Edit();

                    if (invoice.NetValueDiscount != null)
                    {
                        NetValueDiscount = Convert.ToDouble(invoice.NetValueDiscount);
                        NetValueDiscountPercent = GeneralHelper.GetNetValueDiscountPercentage(ValueHelper.ToDouble(invoice.ItemsNet), NetValueDiscount);
                    }
                    else
                    {
                        NetValueDiscountPercent = Convert.ToDouble(invoice.NetValueDiscountPercent);
                        NetValueDiscount = GeneralHelper.GetNetValueDiscount(ValueHelper.ToDouble(invoice.ItemsNet), NetValueDiscountPercent);
                    }

                    FieldHelper.SetField(iRecord.Fields, "BASE_NETVALUE_DISCOUNT", (double)NetValueDiscount);
                    if (tmpExRate > 0)
                        FieldHelper.SetField(iRecord.Fields, "BASE_NETVALUE_DISCOUNT", (double)NetValueDiscount / tmpExRate);

                    FieldHelper.SetField(iRecord.Fields, "NETVALUE_DISCOUNT", (double)NetValueDiscount);
                    FieldHelper.SetField(iRecord.Fields, "NETVALUE_DISCOUNT_PERCENT", (double)NetValueDiscountPercent);
                    FieldHelper.SetField(iRecord.Fields, "NETVALUE_DESCRIPTION", invoice.NetValueDiscountDescription);
                    FieldHelper.SetField(iRecord.Fields, "DISCOUNT_COMMENT1", invoice.NetValueDiscountComment1);
                    FieldHelper.SetField(iRecord.Fields, "DISCOUNT_COMMENT2", invoice.NetValueDiscountComment2);

                    // ItemsNet here is the items net less the discount, computed before the lines
                    // were processed.
                    FieldHelper.SetField(iRecord.Fields, "ITEMS_NET", (double)ItemsNet);
                    FieldHelper.SetField(iRecord.Fields, "BASE_TOT_NET", (double)ItemsNet);
                    if (tmpExRate > 0)
                        FieldHelper.SetField(iRecord.Fields, "BASE_TOT_NET", (double)ItemsNet / tmpExRate);

                    iRecord.Update();

                    iRecord = null;
                    iItems = null;
                    iNewItems = null;
                    iPost = null;
                }
            }
        }

        /// <summary>
        /// Delivery country is preferred, falling back to the invoice address country; the name is
        /// converted to a code.
        /// </summary>
        private string GetCountryCode(Invoice invoice)
        {
            return CountryHelper.NameToCode(!string.IsNullOrEmpty(invoice.InvoiceDeliveryAddress.Country) ? invoice.InvoiceDeliveryAddress.Country : invoice.InvoiceAddress.Country);
        }
        #endregion

        #region Properties
        [Category("Import Settings")]
        [DisplayName("Use Manual Invoice Number")]
        [Description("Set to True to use the InvoiceNumber specified in the XML as the invoice number, or False to use the next available invoice number. Will fail if set to True and the invoice number already exists.")]
        public override bool UseManualDocumentNumber
        {
            get => base.UseManualDocumentNumber;
            set => base.UseManualDocumentNumber = value;
        }

        #endregion

        #region Save & Load
        /// <summary>
        /// Task settings saved before the 1.6.13 refactor kept the manual-number choice in
        /// UseManualInvoiceNumber; when ShouldUpgrade reports the stored version needs it, that
        /// value is carried over.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            var refactorVersion = new Version("1.6.13");

            if (ShouldUpgrade(serializedVersion, refactorVersion))
                UseManualDocumentNumber = UseManualInvoiceNumber;
        }
        #endregion
    }
}
