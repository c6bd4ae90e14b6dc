/*
 * Imports a company's purchase orders into Sage 50 through the SDO workspace, writing one PopPost
 * per order. RunSageImportInternal reads setup values for precision, discount and charity handling
 * and checks the task settings. It then hands each order to AddOrder, which checks for duplicates
 * and validation errors, resolves or creates the supplier, fills the header and asks AddItems to
 * build the lines before numbering and saving. Saved orders go to a success collection and all
 * others to a failed collection; both are shared with the base class's company objects, and
 * ErrorCount and OutCount are updated. When AutoOnOrder is on, AddItems raises stock QTY_ON_ORDER
 * line by line, and _onOrderQuantities lets AddOrder take those increases back if the order is not
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Helpers;
using static Quaberia.Core.RunTime;
using Quaberia.Sage.Sage50.Objects;
using WeltaFen.Objects;
using WeltaFen.Objects.Extensions;
using WeltaFen.Sage50.Helpers;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("sage-50-uk/import-purchase-orders.html")]
    public class ImportPurchaseOrders : OrderBase<PurchaseOrder>
    {
        #region SerializationProperties

        /// <summary>
        /// Gets or sets a value indicating whether [use manual order number].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use manual order number]; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        public bool UseManualPurchaseOrderNumber { get; set; }

        /// <summary>
        /// Create a separate delivery address for each individual purchase order.
        /// </summary>
        [Browsable(false)]
        public bool CreateMultipleDeliveryAddresses { get; set; }

        /// <summary>
        /// When true, the order header STATUS is set to soExported, and AddItems raises
        /// QTY_ON_ORDER on the stock records and fills allocated and despatched quantities. The
        /// constructor sets it to false.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto On Order")]
        [Description("Automatically place stock on order on the imported purchase orders")]
        public bool AutoOnOrder { get; set; }

        #endregion

        /// <summary>
        /// Orders saved in the current run. A new collection is created at the start of each run
        /// and assigned to _successCompany.PurchaseOrders, so the base class's success company
        /// reads the same object that AddOrder adds to.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private PurchaseOrderCollection _successPurchaseOrders;

        /// <summary>
        /// Orders that failed in the current run for any reason: duplicate, validation, supplier,
        /// numbering, line or save failure. It is recreated per run and shared with
        /// _failCompany.PurchaseOrders.
        /// </summary>
        [XmlIgnore]
        private PurchaseOrderCollection _failedPurchaseOrders;

        /// <summary>
        /// DefaultProductCode after GetObjectValue and ProcessSku, resolved once per run. It is
        /// substituted for any line SKU that is not valid stock. When empty there is no fallback
        /// and such lines throw.
        /// </summary>
        [XmlIgnore]
        private string _workingDefaultProductCode;

        /// <summary>
        /// True only when the setup value CHARITY_ENABLED is exactly "1"; passed to IsValidFund for
        /// every line that names a fund.
        /// </summary>
        private bool _charityEnabled;

        /// <summary>
        /// Created fresh at the start of each run and used to set the COURIER header field on each
        /// order.
        /// </summary>
        private CourierHelper _courierHelper;

        /// <summary>
        /// Loaded on the first order that reaches the header stage and kept for the life of the
        /// instance; RunSageImportInternal does not reset it, so later runs on the same object
        /// reuse the list.
        /// </summary>
        private List<int> _ossIossTaxCodes;

        /// <summary>
        /// Pairs of stock code and quantity added to QTY_ON_ORDER for the order being processed. It
        /// is cleared after a successful save or after a release, so it only ever holds the current
        /// order's entries. Two lines with the same SKU give two separate entries.
        /// </summary>
        private List<KeyValuePair<string, double>> _onOrderQuantities;

        /// <summary>
        /// Passes "purchase_orders" to OrderBase and starts with AutoOnOrder off.
        /// </summary>
        public ImportPurchaseOrders() : base("purchase_orders")
        {
            Name = "Import Purchase Orders";

            AutoOnOrder = false; 
        }

        /// <summary>
        /// Asks a newly created PopPost object for the next order number Sage would assign.
        /// </summary>
        protected override int GetNextDocumentNumber()
        {
            return ((SageDataObject120.PopPost)Company.Workspace.CreateObject("PopPost")).GetNextNumber();
        }

        /// <summary>
        /// True when PurchaseOrderHelper finds a POP record with this order number, false when the
        /// lookup returns null.
        /// </summary>
        protected override bool RecordWithDocumentNumberExists(int documentNumber)
        {
            return PurchaseOrderHelper.GetPopRecordByOrderNumber(Company.Workspace, documentNumber) != null;
        }

        /// <summary>
        /// Field name supplied to the base class for the last purchase order number.
        /// </summary>
        protected override string GetLastDocumentNumberField()
        {
            return "LAST_POP";
        }

        /// <summary>
        /// Runs the import for one batch. Per-run state is reset first, then the setup and task
        /// checks run; either check can throw before any order is touched. After that, orders are
        /// processed one by one and a failure in one does not stop the others.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Fresh collections each run, so results from a previous run on the same instance are
            // not carried over.
            _successPurchaseOrders = new PurchaseOrderCollection();
            _failedPurchaseOrders = new PurchaseOrderCollection();
            _onOrderQuantities = new List<KeyValuePair<string, double>>();

            _successCompany.PurchaseOrders = _successPurchaseOrders;
            _failCompany.PurchaseOrders = _failedPurchaseOrders;

            SageDataObject120.WorkSpace wsp = this.Company.Workspace;

            // Decimal places for unit price and quantity, passed to CalculateValues for rounding.
            // Convert.ToInt32 throws if the setup value is not numeric, which aborts the run.
            _pricePrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(this.Company.Workspace, "STOCK_UNITDP"));
            _qtyPrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(this.Company.Workspace, "STOCK_QTYDP"));
            // Any setup value other than "0" turns on discounting by unit price.
            _discountByUnitPrice = GeneralHelper.GetSetupValue(this.Company.Workspace, "INVOICE_DISC_UNITPRICE") != "0";
            _charityEnabled = GeneralHelper.GetSetupValue(this.Company.Workspace, "CHARITY_ENABLED") == "1";
            _courierHelper = new CourierHelper();

            base.InCount = _company.PurchaseOrders.Count;

            // Held as a float so the progress division below is not integer division. For example,
            // 3 of 8 orders gives 3 / 8.0 = 0.375, so 37 is reported. With no orders the loop
            // never runs, so there is no division by zero.
            float percentage = base.InCount;
            int processed = 0;

            CurrencyCollection currencies = CurrencyHelper.GetCurrencies(wsp, Company.MajorVersion);
            _workingDefaultProductCode = ProductHelper.ProcessSku(QuaberiaObjectHelper.GetObjectValue(this.DefaultProductCode, true, true, false));

            string errorMessage;

            // Invalid auto-generation settings for account references fail the whole run with the
            // validator's message.
            if (!this.AutoGenerateAccountReferences.Validate(out errorMessage, '?'))
            {
                throw new Exception(errorMessage);
            }

            // An empty default code is allowed and means no fallback. A non-empty code that is not
            // valid stock aborts the run before any order is processed.
            if (!string.IsNullOrEmpty(_workingDefaultProductCode) &&
                !ProductHelper.IsValidStock(Company.Workspace, _workingDefaultProductCode))
            {

                throw new Exception(string.Format("The default product code '{0}' is not valid.", _workingDefaultProductCode));
            }

            Initialise();

            try
            {
                // AddOrder catches its own exceptions, so this catch only sees those that escape
                // it, for example from its catch or finally blocks.
                foreach (PurchaseOrder purchaseOrder in _company.PurchaseOrders)
                {
                    try
                    {
                        this.AddOrder(wsp, purchaseOrder, currencies, this.Company.MajorVersion);
                    }
                    catch (Exception ex)
                    {
                        LogError(purchaseOrder, ex);
                        _failedPurchaseOrders.Add(purchaseOrder);

                        this.ErrorCount++;
                    }

                    processed++;
                    // Progress is reported after every order, failed or not, and reaches 100 on
                    // the last one.
                    progress.Update((int)((processed / percentage) * 100));
                }
            }
            finally
            {
                // Runs even if the loop throws, so the last document number is reset however the
                // run ends.
                this.ResetLastDocumentNumber();
            }
        }

        /// <summary>
        /// Processes one order from validation through to save. Every early exit adds the order to
        /// _failedPurchaseOrders and increments ErrorCount. Any exception inside is logged against
        /// the order and counted the same way. The finally block always calls
        /// ReleaseOnOrderQuantities, so stock raised by AddItems is taken back unless the success
        /// branch cleared the list first.
        /// </summary>
        private void AddOrder(SageDataObject120.WorkSpace workspace, PurchaseOrder purchaseOrder, CurrencyCollection currencies, int majorVersion)
        {            
            try
            {
                // Each order starts with an empty error collection.
                purchaseOrder.Errors = new ErrorCollection();
                this.Parent.Log.Debug(string.Format("Processing Purchase Order: {0}", purchaseOrder.Id), LogLevelEnum.Task);

                string existingDocNo;

                // A duplicate is not imported. The existing Sage document number is copied onto
                // the order so the failed output shows which record it matches, and it counts as
                // an error.
                if (IsDuplicateRecord(PreventDuplicates, purchaseOrder, out existingDocNo))
                {
                    purchaseOrder.PurchaseOrderNumber = existingDocNo;

                    _failedPurchaseOrders.Add(purchaseOrder);

                    this.ErrorCount++;

                    return;
                }

                // Uses the account reference as supplied on the order, before the supplier lookup
                // below resolves it.
                if (ReadSalesLedgerData)
                {
                    PopulateAddressesFromAccount(purchaseOrder.AccountReference, false, purchaseOrder.PurchaseOrderAddress, purchaseOrder.PurchaseOrderDeliveryAddress);
                }

                // The PopPost is created here but its header and items are only touched after
                // validation and the supplier check have passed.
                SageDataObject120.PopPost po = (SageDataObject120.PopPost)workspace.CreateObject("PopPost");
                SageDataObject120.PopData header = null;
                SageDataObject120.SDOCollection sdoItems = null;

                // Every validation error is logged, and the order fails without anything being
                // written to Sage.
                List<Error> errors = PurchaseOrderHelper.ValidatePurchaseOrder(workspace, purchaseOrder);

                if (errors.Count > 0)
                {
                    foreach (Error error in errors)
                    {
                        LogError(purchaseOrder, error);
                    }

                    _failedPurchaseOrders.Add(purchaseOrder);

                    this.ErrorCount++;

                    return;
                }

                Supplier supplier = purchaseOrder.GetSupplier();
                // The resolved reference is written to both the supplier and the order. All later
                // lookups, such as tax codes and currency, use it. The account-currency flag is
                // passed inverted.
                purchaseOrder.AccountReference = supplier.AccountReference = SupplierHelper.GetAccountReference(workspace, supplier, this.Parent.Id, this.MatchFields, !this.ConvertToAccountCurrency, currencies, this.AutoGenerateAccountReferences);

                bool validPurchase = SupplierHelper.IsValidPurchase(workspace, purchaseOrder.AccountReference);

                // An unknown account with AutoCreateCustomer on creates the supplier. If creation
                // fails, the supplier's errors are copied onto the order and it fails.
                if (!validPurchase && this.AutoCreateCustomer)
                {
                    if (!AddSupplier(supplier, currencies))
                    {
                        foreach (Error item in supplier.Errors)
                        {
                            purchaseOrder.Errors.Add(item);
                        }

                        _failedPurchaseOrders.Add(purchaseOrder);
                        this.ErrorCount++;
                        return;
                    }
                }
                else if (!validPurchase)
                {
                    // The message depends on whether a reference was provided or resolved. An
                    // empty reference means auto generation produced nothing.
                    if (!string.IsNullOrEmpty(supplier.AccountReference))
                    {
                        LogError(purchaseOrder, "Account Reference", string.Format("Invalid account reference '{0}'", supplier.AccountReference));
                    }
                    else
                    {
                        LogError(purchaseOrder, "Account Reference", "No account reference was provided and it couldn't be auto generated. Please provide an account reference or amend the auto generation settings on the task");
                    }

                    _failedPurchaseOrders.Add(purchaseOrder);

                    this.ErrorCount++;

                    return;
                }

                // Items are cleared so the saved order holds only the lines AddItems adds below.
                header = (SageDataObject120.PopData)po.Header;
                sdoItems = (SageDataObject120.SDOCollection)po.Items;
                sdoItems.Clear();

                if (_ossIossTaxCodes == null)
                {
                    _ossIossTaxCodes = GeneralHelper.GetOssIossTaxCodes(base.Company, null);
                }

                // A missing order date becomes the current time. It is written back to the order,
                // so the outputs show the date used.
                if (!purchaseOrder.PurchaseOrderDate.HasValue)
                {
                    purchaseOrder.PurchaseOrderDate = DateTime.Now;
                }

                header.Fields.SetField("ORDER_DATE", purchaseOrder.PurchaseOrderDate);
                header.Fields.SetField("ACCOUNT_REF", purchaseOrder.AccountReference);
                header.Fields.SetField("NAME", purchaseOrder.PurchaseOrderAddress.GetCompany());
                header.Fields.SetField("ADDRESS_1", purchaseOrder.PurchaseOrderAddress.Address1);
                header.Fields.SetField("ADDRESS_2", purchaseOrder.PurchaseOrderAddress.Address2);

                // Address3 and Town share one field and are joined with ", " only when both are
                // non-empty. For example, "Unit 4" and "Northtown" give "Unit 4, Northtown"; only
                // "Northtown" gives "Northtown"; if both are null, concatenating them gives an
                // empty string.
                string address3 = purchaseOrder.PurchaseOrderAddress.Address3;

                if (address3 != null && address3.Length > 0 && (purchaseOrder.PurchaseOrderAddress.Town != null && purchaseOrder.PurchaseOrderAddress.Town.Length > 0))
                {
                    address3 += ", ";
                }
                address3 += purchaseOrder.PurchaseOrderAddress.Town;
                header.Fields.SetField("ADDRESS_3", address3);

                header.Fields.SetField("ADDRESS_4", purchaseOrder.PurchaseOrderAddress.County);
                header.Fields.SetField("ADDRESS_5", purchaseOrder.PurchaseOrderAddress.Postcode);

                header.Fields.SetField("DELIVERY_NAME", purchaseOrder.PurchaseOrderDeliveryAddress.GetCompany());
                header.Fields.SetField("DEL_ADDRESS_1", purchaseOrder.PurchaseOrderDeliveryAddress.Address1);
                header.Fields.SetField("DEL_ADDRESS_2", purchaseOrder.PurchaseOrderDeliveryAddress.Address2);

                // The same Address3 and Town join as above, applied to the delivery address.
                address3 = purchaseOrder.PurchaseOrderDeliveryAddress.Address3;

                if (address3 != null && address3.Length > 0 && (purchaseOrder.PurchaseOrderDeliveryAddress.Town != null && purchaseOrder.PurchaseOrderDeliveryAddress.Town.Length > 0))
                {
                    address3 += ", ";
                }
                address3 += purchaseOrder.PurchaseOrderDeliveryAddress.Town;
                header.Fields.SetField("DEL_ADDRESS_3", address3);

                header.Fields.SetField("DEL_ADDRESS_4", purchaseOrder.PurchaseOrderDeliveryAddress.County);
                header.Fields.SetField("DEL_ADDRESS_5", purchaseOrder.PurchaseOrderDeliveryAddress.Postcode);
                
                // The delivery country is preferred, and the billing country is used when the
                // delivery country is empty; see GetCountryCode.
                header.Fields.SetField("COUNTRY_CODE", GetCountryCode(purchaseOrder));

                header.Fields.SetField("ORDER_TYPE", purchaseOrder.PurchaseOrderType);
                header.Fields.SetField("TAKEN_BY", purchaseOrder.TakenBy);
                header.Fields.SetField("CONSIGNMENT_REF", purchaseOrder.ConsignmentNo);
                string courierError;
                // A courier that cannot be set only logs a warning; the order is still imported
                // without it.
                if (!_courierHelper.SetCourierField(Company.Workspace, header.Fields,
                                                    "COURIER", purchaseOrder.Courier, purchaseOrder.CourierName,
                                                    out courierError))
                {
                    Parent.Log.Warning("Unable to set the courier on the purchase order with ID '" + purchaseOrder.Id + "': " + courierError);
                }
                header.Fields.SetField("SETTLEMENT_DUE_DAYS", purchaseOrder.SettlementDays);
                header.Fields.SetField("SETTLEMENT_DISC_RATE", purchaseOrder.SettlementDiscount);
                header.Fields.SetField("GLOBAL_NOM_CODE", purchaseOrder.GlobalNominalCode);
                header.Fields.SetField("GLOBAL_DEPT_NUMBER", GeneralHelper.GetDepartment(workspace, purchaseOrder.GlobalDepartment));
                header.Fields.SetField("GLOBAL_DETAILS", purchaseOrder.GlobalDetails);
                header.Fields.SetField("PAYMENT_REF", purchaseOrder.PaymentRef);
                // The prepaid amount is rounded to 2 decimal places, for example 10.126 to 10.13,
                // and 0 is used when none is given.
                header.Fields.SetField("AMOUNT_PREPAID", purchaseOrder.PaymentAmount.HasValue ? Math.Round(purchaseOrder.PaymentAmount.Value, 2) : 0);

                if (purchaseOrder.Carriage != null)
                {
                    // The carriage tax code is resolved from VAT settings, account and delivery
                    // country. The rate lookup that follows calls .Value, so the resolved code
                    // must not be null.
                    purchaseOrder.Carriage.TaxCode = ProductHelper.GetCarriageTaxCode(base.Name, this._log, workspace, base.VatSettings, purchaseOrder.AccountReference, purchaseOrder.PurchaseOrderDeliveryAddress.Country, purchaseOrder.Carriage.TaxCode, false);
                    purchaseOrder.Carriage.TaxRate = GeneralHelper.GetTaxRate(workspace, purchaseOrder.Carriage.TaxCode.Value);

                    // Carriage quantity is 1 when its price is above 0 and 0 otherwise, so free or
                    // negative carriage gives a zero line. Missing discounts count as 0.
                    double unitPrice = ValueHelper.GetDouble(purchaseOrder.Carriage.UnitPrice, 0),
                           qty = unitPrice > 0 ? 1 : 0,
                           lineUnitDiscountAmount = ValueHelper.GetDouble(purchaseOrder.Carriage.UnitDiscountAmount, 0),
                           lineUnitDiscountPercentage = ValueHelper.GetDouble(purchaseOrder.Carriage.UnitDiscountPercentage, 0),
                           discountRate = GeneralHelper.GetDiscountRate(unitPrice, lineUnitDiscountAmount, lineUnitDiscountPercentage);

                    double calcPrice, calcTotalNet, calcTotalTax;

                    // Prices are treated as tax-inclusive when the task flag or the order's own
                    // VatInclusive is true. The price is never flagged as calculated for carriage.
                    GeneralHelper.CalculateValues(purchaseOrder.Carriage.TaxRate.Value, ref qty, unitPrice, discountRate, this.PricesIncludeTax || (purchaseOrder.VatInclusive.HasValue && purchaseOrder.VatInclusive.Value), _pricePrecision, _qtyPrecision, false, out calcPrice, out calcTotalNet, out calcTotalTax);

                    // The rounded results are written back to the carriage object, so the outputs
                    // show what was posted.
                    purchaseOrder.Carriage.UnitPrice = calcPrice;
                    purchaseOrder.Carriage.TotalNet = calcTotalNet;
                    purchaseOrder.Carriage.TotalTax = calcTotalTax;
                    purchaseOrder.Carriage.QtyOrdered = qty;
                    purchaseOrder.Carriage.Department = GeneralHelper.GetDepartment(workspace, purchaseOrder.Carriage.Department);
                    purchaseOrder.Carriage.NominalCode = ProductHelper.GetPurchaseCarriageNominalCode(workspace, purchaseOrder.Carriage.NominalCode);

                    header.Fields.SetField("CARR_DEPT_NUMBER", purchaseOrder.Carriage.Department);
                    header.Fields.SetField("CARR_NOM_CODE", purchaseOrder.Carriage.NominalCode);
                    header.Fields.SetField("CARR_TAX_CODE", purchaseOrder.Carriage.TaxCode);
                    header.Fields.SetField("CARR_NET", purchaseOrder.Carriage.TotalNet);
                    header.Fields.SetField("CARR_TAX", purchaseOrder.Carriage.TotalTax);
                }

                header.Fields.SetField("INVOICE_NUMBER", purchaseOrder.Reference);
                header.Fields.SetField("SUPP_ORDER_NUMBER", purchaseOrder.SupplierOrderNumber);
                header.Fields.SetField("SUPP_TEL_NUMBER", purchaseOrder.PurchaseOrderAddress.Telephone);
                header.Fields.SetField("CONTACT_NAME", purchaseOrder.PurchaseOrderAddress.FullName);

                header.Fields.SetField("NOTES_1", purchaseOrder.Notes1);
                header.Fields.SetField("NOTES_2", purchaseOrder.Notes2);
                header.Fields.SetField("NOTES_3", purchaseOrder.Notes3);

                // Currency comes from the supplier account, not from the order.
                int currencyCode = SupplierHelper.GetSupplierCurrency(workspace, purchaseOrder.AccountReference);

                header.Fields.SetField("CURRENCY", currencyCode);
                // A missing ForeignRate on the order is passed as 1 together with the currency
                // code.
                double? rate = GeneralHelper.GetForeignRate(workspace, currencyCode, !purchaseOrder.ForeignRate.HasValue ? 1 : purchaseOrder.ForeignRate.Value);
                header.Fields.SetField("FOREIGN_RATE", rate);
                header.Fields.SetField("CURRENCY_USED", purchaseOrder.CurrencyUsed);

                // Taken from the order as supplied; AddItems does not change them.
                header.Fields.SetField("ITEMS_NET", purchaseOrder.ItemsNet);
                header.Fields.SetField("ITEMS_TAX", purchaseOrder.ItemsTax);

                // AddItems throws on the first bad line, which sends the whole order to the catch
                // below. Any stock already put on order is then taken back in finally.
                AddItems(workspace, purchaseOrder, sdoItems, majorVersion);
                string errorMessage;
                string taxState;

                // A failed tax code check throws, so the order is logged and failed in the catch
                // below before any number is assigned or anything is saved.
                if (!GeneralHelper.ValidateTaxCodesForOssIoss(OssReportTypeEnum.None, null, purchaseOrder.TaxCodes,
                                                              _ossIossTaxCodes, false, 
                                                              out taxState, out errorMessage))
                {
                    throw new Exception(errorMessage);
                }

                if (AutoOnOrder)
                {
                    header.Fields.SetField("STATUS", SageDataObject120.OrderStatusType.soExported);
                }

                //Custom fields
                if (base.Company.MajorVersion >= 22)
                {
                    // The ANALYSIS fields are only written for major version 22 or later.
                    header.Fields.SetField("ANALYSIS_1", purchaseOrder.Custom1);
                    header.Fields.SetField("ANALYSIS_2", purchaseOrder.Custom2);
                    header.Fields.SetField("ANALYSIS_3", purchaseOrder.Custom3);
                }

                string docNo;
                string docNoError;
                // A numbering error is logged on the PurchaseOrderNumber field and fails the order
                // before it is saved.
                if (!GenerateDocumentNumber(purchaseOrder.PurchaseOrderNumber, "purchase order", out docNo, out docNoError))
                {
                    LogError(purchaseOrder, "Purchase Order Number", docNoError);
                    _failedPurchaseOrders.Add(purchaseOrder);
                    this.ErrorCount++;
                    return;
                }

                // When no number is generated, ORDER_NUMBER keeps whatever PopPost set. Either
                // way, the number is read back from the header after the save.
                if (!string.IsNullOrEmpty(docNo))
                {
                    header.Fields.SetField("ORDER_NUMBER", docNo);
                }

                header.Fields.SetCustomFields(purchaseOrder.CustomFields);

                // When Update returns false, the order is failed and the finally block takes back
                // its on-order quantities.
                if (!po.Update())
                {
                    _failedPurchaseOrders.Add(purchaseOrder);
                    this.ErrorCount++;
                }
                else
                {
                    // The order holds the quantities put on order for it now, so none is taken back.
                    _onOrderQuantities.Clear();

                    // The saved number is read back from the header and written to the order. It
                    // is also passed to UpdateLastDocumentNumber.
                    int orderNumber = FieldHelper.GetInt(header.Fields, "ORDER_NUMBER");

                    purchaseOrder.PurchaseOrderNumber = orderNumber.ToString();
                    UpdateLastDocumentNumber(orderNumber);
                    _successPurchaseOrders.Add(purchaseOrder);
                    this.OutCount++;
                    // Records the new order number against the order's Id and the parent task's
                    // Id.
                    Quaberia.Core.RunTime.Truth.InsertRecord(purchaseOrder, purchaseOrder.PurchaseOrderNumber, purchaseOrder.Id, this.Parent.Id);

                    // The supplier's account reference is only recorded when the input carried a
                    // SupplierId.
                    if (!string.IsNullOrEmpty(purchaseOrder.SupplierId))
                    {
                        Quaberia.Core.RunTime.Truth.InsertRecord(typeof(WeltaFen.Objects.Supplier).FullName, purchaseOrder.AccountReference, purchaseOrder.SupplierId, this.Parent.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches errors from any step, including AddItems and the tax code check.
                LogError(purchaseOrder, ex);

                _failedPurchaseOrders.Add(purchaseOrder);
                this.ErrorCount++;
            }
            finally
            {
                // Quantities that AddItems put on order for an order that was not saved are taken back.
                ReleaseOnOrderQuantities();
            }
        }

        /// <summary>
        /// Takes the quantities that AddItems put on order back off their stock records.
        /// </summary>
        private void ReleaseOnOrderQuantities()
        {
            // One StockRecord is reused for every entry, located by STOCK_CODE. Codes that are no
            // longer found are skipped. For example, QTY_ON_ORDER of 15 after an order line of 5
            // goes back to 10.
            SageDataObject120.StockRecord product = (SageDataObject120.StockRecord)base.Company.Workspace.CreateObject("StockRecord");

            foreach (var onOrder in _onOrderQuantities)
            {
                product.Fields.SetField("STOCK_CODE", onOrder.Key);

                if (product.Find())
                {
                    product.Edit();
                    product.Fields.SetField("QTY_ON_ORDER", product.Fields.GetDouble("QTY_ON_ORDER") - onOrder.Value);
                    product.Update();
                }
            }

            // Cleared even when some records were not found, so entries are never retried on a
            // later order.
            _onOrderQuantities.Clear();
        }

        /// <summary>
        /// Builds one PopItem per order line. For each line it resolves SKU, nominal code, tax
        /// code, department and fund, falls back to or creates products, and computes rounded price
        /// and totals. It rejects negative values, and with AutoOnOrder it updates stock. Any
        /// exception adds an error to that line and is rethrown, which stops the remaining lines
        /// and fails the order in AddOrder.
        /// </summary>
        private void AddItems(SageDataObject120.WorkSpace workspace, PurchaseOrder purchaseOrder, SageDataObject120.SDOCollection sdoItems, int majorVersion)
        {
            SageDataObject120.PopItem item = null;
            SageDataObject120.StockRecord product = (SageDataObject120.StockRecord)base.Company.Workspace.CreateObject("StockRecord");
            ItemCollection items = purchaseOrder.PurchaseOrderItems;
            int lineCount = items.Count;
            object index = -1;

            for (int i = 0; i < lineCount; i++)
            {
                try
                {
                    Item line = items[i];
                    item = (SageDataObject120.PopItem)sdoItems.Add(ref index);

                    // The SKU is normalised first, because the nominal, tax and department lookups
                    // that follow all use it.
                    line.Sku = ProductHelper.ProcessSku(line.Sku);
                    line.NominalCode = ProductHelper.GetPurchaseItemNominalCode(workspace, purchaseOrder.AccountReference, line.Sku, line.NominalCode);
                    line.TaxCode = ProductHelper.GetPurchaseItemTaxCode(base.Name, this._log, workspace, base.VatSettings, purchaseOrder.PurchaseOrderDeliveryAddress.Country, purchaseOrder.AccountReference, line.Sku, line.TaxCode);
                    // .Value requires the tax code lookup to have produced a code.
                    line.TaxRate = GeneralHelper.GetTaxRate(workspace, line.TaxCode.Value);
                    line.Department = ProductHelper.GetStockDepartment(workspace, line.Sku, line.Department);

                    string fundError;
                    // A fund is only checked when the line names one; an invalid fund throws with
                    // the validator's message.
                    if (!string.IsNullOrEmpty(line.Fund) && !GeneralHelper.IsValidFund(workspace, majorVersion, line.Fund, _charityEnabled, out fundError))
                    {
                        throw new Exception(fundError);
                    }

                    // For a SKU that is not in stock, the order of fallbacks is: auto-create it
                    // when enabled and the SKU is non-empty, then use the task's default code,
                    // else throw. If creation fails, the default code is used, or an error is
                    // thrown when there is none.
                    if (!ProductHelper.IsValidStock(workspace, line.Sku))
                    {
                        if (line.Sku.Length > 0 && this.AutoCreateProducts)
                        {
                            Product newProduct = new Product();
                            newProduct.Department = line.Department;
                            newProduct.Description = line.Description;
                            newProduct.Name = line.Name;
                            newProduct.PurchaseNominalCode = line.NominalCode;
                            // When no price was supplied the new product gets 0, and the stock
                            // price lookup further down still runs for the line.
                            newProduct.SalePrice = ValueHelper.GetDouble(line.UnitPrice, 0);
                            newProduct.Sku = line.Sku;
                            newProduct.UnitOfSale = line.UnitOfSale;

                            if (!ProductHelper.CreateProduct(workspace, newProduct, line.Type))
                            {
                                if (!string.IsNullOrEmpty(this._workingDefaultProductCode))
                                {
                                    line.Sku = this._workingDefaultProductCode;
                                }
                                else
                                {
                                    throw new Exception(string.Format("Failed to auto create the product with SKU {0}, and no default is set at the task level", line.Sku));
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(this._workingDefaultProductCode))
                        {
                            line.Sku = this._workingDefaultProductCode;
                        }
                        else
                        {
                            // Reaching this branch with AutoCreateProducts on means the SKU is
                            // empty, so the message depends on which case applies.
                            if (line.Sku.Length > 0 && !this.AutoCreateProducts)
                            {
                                throw new Exception(string.Format("The product {0} does not exist, Auto Create Products is not enabled and no Default Product Code is provided.", line.Sku));
                            }
                            else
                            {
                                throw new Exception(string.Format("There is no SKU code on the item with name {0}, and no default is set at the task level", line.Name));
                            }
                        }
                    }

                    // Lines with SKU "M" have their ordered, allocated and despatched quantities
                    // zeroed. They also skip the on-order stock update below.
                    if (line.Sku == "M")
                    {
                        line.QtyOrdered = 0;
                        line.QtyAllocated = 0;
                        line.QtyDespatched = 0;
                    } 

                    // A missing name is filled from the stock record's DESCRIPTION.
                    if (line.Name == null)
                    {
                        line.Name = ProductHelper.GetStockField(workspace, line.Sku, "DESCRIPTION");
                    }

                    bool priceCalculated = false;

                    // A missing price is read from the stock SALES_PRICE. If it cannot be parsed,
                    // TryParse leaves 0. priceCalculated tells CalculateValues the price came from
                    // stock.
                    if (!line.UnitPrice.HasValue)
                    {
                        double fetchedUnitPrice;
                        double.TryParse(ProductHelper.GetStockField(workspace, line.Sku, "SALES_PRICE"), out fetchedUnitPrice);

                        line.UnitPrice = fetchedUnitPrice;
                        priceCalculated = true;
                    }

                    // Missing quantity and discounts count as 0. The discount rate is derived from
                    // the unit price and both discount inputs.
                    double unitPrice = ValueHelper.GetDouble(line.UnitPrice, 0),
                           qty = ValueHelper.GetDouble(line.QtyOrdered, 0),
                           lineUnitDiscountAmount = ValueHelper.GetDouble(line.UnitDiscountAmount, 0),
                           lineUnitDiscountPercentage = ValueHelper.GetDouble(line.UnitDiscountPercentage, 0),
                           discountRate = GeneralHelper.GetDiscountRate(unitPrice, lineUnitDiscountAmount, lineUnitDiscountPercentage);

                    double calcPrice, calcTotalNet, calcTotalTax;

                    // Uses the same tax-inclusive rule as carriage. qty is passed by ref, so the
                    // line's quantity is taken from the value CalculateValues returns.
                    GeneralHelper.CalculateValues(line.TaxRate.Value, ref qty, unitPrice, discountRate, this.PricesIncludeTax || (purchaseOrder.VatInclusive.HasValue && purchaseOrder.VatInclusive.Value), _pricePrecision, _qtyPrecision, priceCalculated, out calcPrice, out calcTotalNet, out calcTotalTax);

                    line.UnitPrice = calcPrice;
                    line.TotalNet = calcTotalNet;
                    line.TotalTax = calcTotalTax;
                    line.QtyOrdered = qty;

                    // A missing unit of sale is taken from the stock record.
                    if (line.UnitOfSale == null)
                    {
                        line.UnitOfSale = ProductHelper.GetUnitOfSale(workspace, line.Sku);
                    }

                    // Price, quantity and totals are checked after calculation, while the discount
                    // checks use the raw inputs. Any failure throws and fails the order.
                    if (line.UnitPrice < 0)
                    {
                        throw new Exception("Negative unit price on an item is invalid in Sage 50");
                    }

                    if (line.QtyOrdered < 0)
                    {
                        throw new Exception("Negative quantity on an item is invalid in Sage 50");
                    }

                    if (line.TotalNet < 0)
                    {
                        throw new Exception("Negative total net on an item is invalid in Sage 50");
                    }
                    if (line.TotalTax < 0)
                    {
                        throw new Exception("Negative total tax on an item is invalid in Sage 50");
                    }
                    if (lineUnitDiscountAmount < 0)
                    {
                        throw new Exception("Negative unit discount amount on an item is invalid in Sage 50");
                    }
                    if (lineUnitDiscountPercentage < 0)
                    {
                        throw new Exception("Negative unit discount percentage on an item is invalid in Sage 50");
                    }

                    // Writes the line's values to the Sage item fields.
                    item.Fields.SetField("STOCK_CODE", line.Sku);
                    item.Fields.SetField("DESCRIPTION", line.Name);
                    item.Fields.SetField("COMMENT_1", line.Description);
                    item.Fields.SetField("COMMENT_2", line.Comments);
                    item.Fields.SetField("UNIT_OF_SALE", line.UnitOfSale);
                    item.Fields.SetField("UNIT_PRICE", line.UnitPrice);
                    item.Fields.SetField("NOMINAL_CODE", line.NominalCode);
                    item.Fields.SetField("QTY_ORDER", line.QtyOrdered);
                    item.Fields.SetField("NET_AMOUNT", line.TotalNet);
                    item.Fields.SetField("TAX_AMOUNT", line.TotalTax);
                    item.Fields.SetField("JOB_REFERENCE", line.Reference);
                    item.Fields.SetField("TAX_RATE", line.TaxRate);
                    item.Fields.SetField("TAX_CODE", line.TaxCode);
                    // Full net is quantity times unit price before discount. For example, 3 × 2.50
                    // gives 7.50 whatever the discount.
                    item.Fields.SetField("FULL_NET_AMOUNT", line.QtyOrdered * line.UnitPrice);
                    item.Fields.SetField("SERVICE_FLAG", ProductHelper.GetStockType(workspace, line.Sku));
                    item.Fields.SetField("DEPT_NUMBER", line.Department);
                    item.Fields.SetField("BASE_FULL_NET", (line.QtyOrdered * line.UnitPrice));
                    item.Text = line.Text;
                    item.Fields.SetField("SERVICE_FLAG", Convert.ToInt16(line.Type));

                    // Allocated and despatched stay 0 unless AutoOnOrder applies below.
                    double allocatedQty = 0;
                    double despatchedQty = 0;

                    // Each non-"M" line found in stock adds its ordered quantity to QTY_ON_ORDER,
                    // but only for stock items with ITEM_TYPE 0. It is also marked allocated and
                    // despatched in full. Other item types get the same allocation without
                    // touching stock. This runs per line, before po.Update; AddOrder takes the
                    // quantities back when the order is not saved.
                    if (AutoOnOrder && line.Sku != "M")
                    {
                        product.Fields.SetField("STOCK_CODE", line.Sku);
                        if (product.Find())
                        {
                            if (product.Fields.GetByte("ITEM_TYPE") == 0)
                            {
                                double qtyOnOrder = product.Fields.GetDouble("QTY_ON_ORDER");
                                qtyOnOrder += line.QtyOrdered.Value;
                                allocatedQty = line.QtyOrdered.Value;
                                product.Fields.SetField("QTY_ON_ORDER", qtyOnOrder);
                                product.Edit();

                                if (product.Update())
                                {
                                    // Only increases that were saved are recorded, so a release
                                    // never subtracts a quantity that was never added.
                                    _onOrderQuantities.Add(new KeyValuePair<string, double>(line.Sku, line.QtyOrdered.Value));
                                }
                            }
                            else
                            {
                                allocatedQty = line.QtyOrdered.Value;
                            }
                            despatchedQty = allocatedQty;
                        }
                        else if (line.Sku == "S1" || line.Sku == "S2" || line.Sku == "S3")
                        {
                            allocatedQty = 0;
                            despatchedQty = line.QtyOrdered.Value;
                        }
                    }

                    // The allocated quantity is written back to the line, so the outputs show it.
                    line.QtyAllocated = allocatedQty;
                    // The line discount is sent only as ADD_DISC_RATE; DISCOUNT_AMOUNT and
                    // DISCOUNT_RATE are zeroed.
                    item.Fields.SetField("ADD_DISC_RATE", discountRate);
                    item.Fields.SetField("DISCOUNT_AMOUNT", 0);
                    item.Fields.SetField("DISCOUNT_RATE", 0);
                    item.Fields.SetField("QTY_ALLOCATED", allocatedQty);
                    item.Fields.SetField("QTY_DESPATCH", despatchedQty);
                    item.Fields.SetField("DUE_DATE", line.RequestedDeliveryDate);
                    
                    // A project reference requires a cost item. The project is created if not
                    // found, but the cost code must already exist or the line throws.
                    if (!string.IsNullOrEmpty(line.ProjectRef))
                    {
                        if (string.IsNullOrEmpty(line.ProjectCostItem))
                        {
                            throw new QuaberiaException("A ProjectRef was specified but no ProjectCostItem. If specifying a ProjectRef on a purchase order item then ProjectCostItem is required.");
                        }

                        SageDataObject120.Project project = ProjectHelper.CreateOrFindProject(base.Company.Engine, base.Company.Workspace, line.ProjectRef, majorVersion) as SageDataObject120.Project;

                        SageDataObject120.ProjectCostCode costCode = ProjectHelper.FindProjectCostCode(base.Company.Workspace, line.ProjectCostItem);

                        if (costCode == null)
                        {
                            throw new QuaberiaException("The ProjectCostItem that was provided is not a valid Project Cost Code in Sage 50.");
                        }

                        item.Fields.SetField("PROJECT_ID", project.ProjectID);
                        item.Fields.SetField("COST_CODE_ID", costCode.CostCodeID);
                    }

                    // TAX_FLAG is only written for major versions above 17.
                    if (majorVersion > 17)
                    {
                        item.Fields.SetField("TAX_FLAG", 1); // 1 for tax exclusive
                    }

                    // FUND_NUMBER is only written for major versions above 13 and when the line
                    // names a fund.
                    if (!string.IsNullOrEmpty(line.Fund) && majorVersion > 13)
                    {
                        item.Fields.SetField("FUND_NUMBER", line.Fund);
                    }

                    item.Fields.SetCustomFields(line.CustomFields);
                }
                catch (Exception ex)
                {
                    // The error is attached to the failing line before rethrowing, so the failed
                    // output shows which line stopped the order.
                    Item failedItem = items[i];

                    if (failedItem != null)
                    {
                        string error = string.Format("An error occurred while attempting the import the item : {0}", ex.Message);

                        failedItem.Errors.Add(new Error("Import Error", error));
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Converts the delivery country name to a code, or the billing country when the delivery
        /// country is empty.
        /// </summary>
        private string GetCountryCode(PurchaseOrder purchaseOrder)
        {
           return CountryHelper.NameToCode(!string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Country) ? purchaseOrder.PurchaseOrderDeliveryAddress.Country : purchaseOrder.PurchaseOrderAddress.Country);
        }

        #region Obsolete Properties

        /// <summary>
        /// Gets or sets a value indicating whether [use manual order number].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use manual order number]; otherwise, <c>false</c>.
        /// </value>
        [Category("Import Settings")]
        [DisplayName("Use Manual Purchase Order Number")]
        [Description("Set to True to use the PurchaseOrderNumber specified in the XML as the order number, or False to use the next available order number. Will fail if set to True and the order number already exists.")]
        public override bool UseManualDocumentNumber 
        {
            // Passes straight through to the base class, so this property and the base setting
            // always hold the same value.
            get { return base.UseManualDocumentNumber; }
            set { base.UseManualDocumentNumber = value; }
        }
        #endregion

        /// <summary>
        /// Copies the value of the older UseManualPurchaseOrderNumber into UseManualDocumentNumber
        /// when ShouldUpgrade approves moving a saved task from serializedVersion to 1.6.13.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            Version targetVersion = new Version("1.6.13");

            if (ShouldUpgrade(serializedVersion, targetVersion))
            {
                this.UseManualDocumentNumber = this.UseManualPurchaseOrderNumber;                
            }
        }
    }
}
