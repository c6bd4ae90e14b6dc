/*
 * Imports a batch of sales orders and quotes into the accounts company through its SDO objects,
 * one order at a time. RunSageImportInternal reads the company setup values and loops over the
 * input orders, handing each to AddOrder. AddOrder checks for duplicates, validates the order,
 * settles the customer account and currency, and fills a SopPost header. It then calls AddCarriage
 * and AddItems for the lines and posts the order. Each order ends in either the success or the
 * failed collection, which are attached to the success and fail company objects, and OutCount or
 * ErrorCount rises to match. Stock that AddItems allocates is given back in AddOrder's finally
 * block unless the order was saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.Sage50.Objects;
using SDO = SageDataObject120;
using WeltaFen.Objects;
using WeltaFen.Objects.Extensions;
using WeltaFen.Sage50.Helpers;
using WeltaFen.Sage50.Objects;

namespace WeltaFen.Sage50
{
	/// <summary>
	/// Import task for sales orders. Shared import switches such as PreventDuplicates,
	/// AutoCreateCustomer, MatchFields, PricesIncludeTax and the document numbering methods are
	/// inherited. The properties declared here add stock allocation, despatch, BOM transfer and
	/// default bank settings.
	/// </summary>
	[Serializable]
	[Task("Import Sales Orders", "Workflow")]
	[HelpLink("sage-50-uk/import-sales-orders.html")]
	public class ImportSalesOrders : OrderBase<SalesOrder>
	{
		#region Class Variables

		/// <summary>
		/// Run log captured at the start of RunSageImportInternal, so the private helpers can write
		/// warnings and debug lines without taking it as a parameter.
		/// </summary>
		private ILog _log;
		/// <summary>
		/// Created fresh each run and assigned as _successCompany.SalesOrders, so every Add here
		/// also fills that company's order list.
		/// </summary>
		private SalesOrderCollection _successSalesOrders;
		/// <summary>
		/// Created fresh each run and assigned as _failCompany.SalesOrders. Every failure path in
		/// AddOrder adds the order here and raises ErrorCount.
		/// </summary>
		private SalesOrderCollection _failedSalesOrders;
		/// <summary>
		/// Reset to zero for each order in AddOrder and summed line by line in AddItems. It is
		/// compared with _totalQtyAllocated to choose the header STATUS.
		/// </summary>
		private double _totalQtyOrdered;
		/// <summary>
		/// Only grows inside the pre-version-21 allocation block of AddItems, so it stays zero when
		/// AutoAllocateStock is off or the major version is 21 or higher.
		/// </summary>
		private double _totalQtyAllocated;
		/// <summary>
		/// Company currencies loaded once per run. They are used to resolve customer account
		/// references and to find a currency number from an order's currency code.
		/// </summary>
		private CurrencyCollection _currencies;
		private CourierHelper _courierHelper;
		/// <summary>
		/// Read from the ALLOW_NEGATIVE_STOCK setup value. When true, AddItems allocates the full
		/// ordered quantity even when free stock is short.
		/// </summary>
		private bool _allowNegativeStock;
		/// <summary>
		/// Default product code after ProcessSku, worked out once per run. An empty value means no
		/// fallback, so items without a usable SKU make the whole order fail.
		/// </summary>
		private string _workingDefaultProductCode;
		/// <summary>
		/// Loaded on the first order that reaches the header stage and never reset in
		/// RunSageImportInternal. It is therefore fetched once for the life of this instance, not
		/// once per run.
		/// </summary>
		private List<int> _ossIossTaxCodes;
		/// <summary>
		/// Stock code and quantity pairs that AddItems wrote into stock records for the current
		/// order. They are cleared when the order saves and reversed by ReleaseStockAllocations
		/// otherwise.
		/// </summary>
		private List<KeyValuePair<string, double>> _stockAllocations;

		#endregion


		#region Settings

		/// <summary>
		/// Determine whether the user specified SalesOrderNumber should be used as the invoice number or whether the next available should be used
		/// </summary>
		[Browsable(false)]
		public bool UseManualSalesOrderNumber { get; set; }

		/// <summary>
		/// Automatically allocate stock to the imported sales orders
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Auto Allocate Stock")]
		[Description("Automatically allocate stock to the imported sales orders")]
		public bool AutoAllocateStock { get; set; }

		/// <summary>
		/// When Auto allocate stock is true, this automatically despatches the order and creates an invoice for that order
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Auto Despatch Order")]
		[Description("Automatically despatch the imported sales orders")]
		public bool AutoDespatchOrder { get; set; }

		/// <summary>
		/// When Auto Despatch is True this sets the payment type on the invoices generated
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Invoice Payment Type")]
		[Description("Specify the payment type that should be set on the invoices generated when auto despatching orders")]
		public PaymentType? InvoicePaymentType { get; set; }

		/// <summary>
		/// When AutoDespatch is True this determines whether the invoice should be automatically posted to the ledgers
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Auto Post Invoices")]
		[Description("Set to true to automatically post the invoices generated when auto despatching orders to the ledger")]
		public bool AutoPostInvoices { get; set; }

		/// <summary>
		/// Determines whether BOM stock should automatically be transferred for items
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Auto Transfer BOM Stock")]
		[Description("Automatically transfer stock on items with a Bill Of Materials product.")]
		public bool AutoTransferBOMStock { get; set; }

		/// <summary>
		/// Default bank account used for receipts when creating sales orders
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Default Bank Account for Receipts")]
		[Description("Default Bank account to use if none specified")]
		[Editor(typeof(Quaberia.Core.Editors.DynamicOptionTypeEditor<OptionProviders.BankAccountOptionProvider, Quaberia.Sage.Sage50.Objects.Sage50Company>), typeof(UITypeEditor))]
		public QuaberiaObject DefaultBankAccount { get; set; }

		#endregion


		#region Constructor

		/// <summary>
		/// Initializes a new ImportSalesOrders instance.
		/// </summary>
		public ImportSalesOrders()
			: base("sales_orders")
		{
			// Every automation switch starts off and no invoice payment type is set, so by default
			// orders are only posted, with no allocation, despatch, posting or BOM transfer.
			Name = "Import Sales Orders";
			DefaultProductCode = new QuaberiaObject("S1");
			DefaultBankAccount = new QuaberiaObject("1200");
			AutoAllocateStock = false;
			AutoDespatchOrder = false;
			InvoicePaymentType = null;
			AutoPostInvoices = false;
			AutoTransferBOMStock = false;
		}

		#endregion

		#region Method

		/// <summary>
		/// Prepares per-run state and posts the input orders in sequence. Setup problems throw
		/// before any order is touched: invalid account-reference auto-generation settings, or a
		/// default product code that is not a valid stock item. Per-order problems are recorded on
		/// that order and the loop continues. Cancellation is checked between orders and simply
		/// returns, so the remaining orders are neither processed nor counted.
		/// </summary>
		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			_log = log;

			// New collections each run, so results from an earlier run on the same instance are
			// not carried into this one.
			_successSalesOrders = new SalesOrderCollection();
			_failedSalesOrders = new SalesOrderCollection();
			// Allocation bookkeeping starts empty; AddOrder clears or releases it after every
			// order.
			_stockAllocations = new List<KeyValuePair<string, double>>();

			// These assignments must come before the loop, because AddOrder only adds to the
			// private collections and relies on these company objects sharing them.
			_successCompany.SalesOrders = _successSalesOrders;
			_failCompany.SalesOrders = _failedSalesOrders;

			// Resolved once, so every fallback in AddItems uses the same processed code.
			_workingDefaultProductCode = ProductHelper.ProcessSku(QuaberiaObjectHelper.GetObjectValue(DefaultProductCode, true, true, false));

			string error;
			// A failed validation stops the whole run before any order is processed, with the
			// validator's message as the exception text.
			if (!this.AutoGenerateAccountReferences.Validate(out error))
			{
				throw new Exception(error);
			}

			// The default code is only checked when one is set; an empty code skips this check and
			// simply disables the fallback.
			if (!string.IsNullOrEmpty(_workingDefaultProductCode) && !ProductHelper.IsValidStock(Company.Workspace, _workingDefaultProductCode))
			{
				throw new Exception(string.Format("The default product code '{0}' is not valid.", _workingDefaultProductCode));
			}

			// Setup values come back as strings. "0" means off and any other value, including an
			// empty one, means on.
			_allowNegativeStock = GeneralHelper.GetSetupValue(Company.Workspace, "ALLOW_NEGATIVE_STOCK") != "0";
			// Decimal places used for every price and quantity rounding below. Convert.ToInt32
			// throws on a non-numeric string, which would stop the run here.
			_pricePrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(Company.Workspace, "STOCK_UNITDP"));
			_qtyPrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(Company.Workspace, "STOCK_QTYDP"));
			// Same "0"-means-off rule as the negative stock flag.
			_discountByUnitPrice = GeneralHelper.GetSetupValue(Company.Workspace, "INVOICE_DISC_UNITPRICE") != "0";
			// Loaded once and reused for every order in the run instead of being read per order.
			_currencies = CurrencyHelper.GetCurrencies(Company.Workspace, Company.MajorVersion);
			_courierHelper = new CourierHelper();

			// Held as a float so the progress division is fractional. For example, 2 of 3 done
			// gives 66.67, which Convert.ToInt32 rounds to 67. With no orders the loop never runs,
			// so there is no division by zero.
			float totalSalesOrdersCount = InCount = _company.SalesOrders.Count;
			int doneCount = 0;

			Initialise();

			try
			{
				foreach (SalesOrder salesOrder in _company.SalesOrders)
				{
					// Cancellation returns mid-batch; the finally block below still runs.
					if (progress.Cancelled)
					{
						return;
					}

					// AddOrder catches its own exceptions, so one bad order does not end the loop.
					AddOrder(Company.Workspace, salesOrder);
					doneCount++;

					// Progress is reported after each order as a 0–100 percentage of the input
					// count.
					progress.Update(Convert.ToInt32(doneCount / totalSalesOrdersCount * 100));
				}
			}
			finally
			{
				// Runs on normal completion, on cancellation and on an exception, so the
				// last-document-number state is always reset after the loop.
				ResetLastDocumentNumber();
			}
		}

		/// <summary>
		/// Base-class numbering hook. A new SopPost supplies the next free order number from the
		/// company.
		/// </summary>
		protected override int GetNextDocumentNumber()
		{
			return ((SDO.SopPost)Company.Workspace.CreateObject("SopPost")).GetNextNumber();
		}

		/// <summary>
		/// A number counts as taken when an SOP record with that order number can be found.
		/// </summary>
		protected override bool RecordWithDocumentNumberExists(int documentNumber)
		{
			return SalesOrderHelper.GetSopRecordByOrderNumber(Company.Workspace, documentNumber) != null;
		}

		/// <summary>
		/// Setup key under which the last used sales order number is kept.
		/// </summary>
		protected override string GetLastDocumentNumberField()
		{
			return "LAST_SOP";
		}

		/// <summary>
		/// Calls the underlyng SDO which adds a sales order to the database
		/// </summary>
		private void AddOrder(SDO.WorkSpace workspace, SalesOrder salesOrder)
		{
			// Every early exit below follows one pattern: the order goes into _failedSalesOrders,
			// ErrorCount rises, and the method returns. Any exception, including those rethrown by
			// AddItems and the discount and OSS checks, reaches the catch at the end with the same
			// result. Only a successful sdoPost.Update counts the order in OutCount.
			try
			{
				_log.Debug(string.Format("Processing Sales Order: {0}", salesOrder.Id));

				string outputDocNumber;
				// On a duplicate, the number returned by IsDuplicateRecord is stored on the order
				// before it is marked failed, so the failed entry carries that number.
				if (IsDuplicateRecord(PreventDuplicates, salesOrder, out outputDocNumber))
				{
					salesOrder.SalesOrderNumber = outputDocNumber;
					_failedSalesOrders.Add(salesOrder);
					ErrorCount++;
					return;
				}

				var status = SalesOrderHelper.ValidateSalesOrder(workspace, salesOrder);

				// All validation messages are logged, not just the first, and the order is not
				// posted.
				if (status.Count > 0)
				{
					foreach (var error in status)
					{
						LogError(salesOrder, error);
					}

					_failedSalesOrders.Add(salesOrder);
					ErrorCount++;
					return;
				}

				var customer = salesOrder.GetCustomer();
				// The chained assignment writes the resolved reference to both the customer and
				// the order. Later steps all read salesOrder.AccountReference: the currency,
				// addresses, discount lookup and item nominal codes.
				salesOrder.AccountReference = customer.AccountReference = CustomerHelper.GetAccountReference(workspace, customer, base.Parent.Id, MatchFields, !ConvertToAccountCurrency, _currencies, AutoGenerateAccountReferences, _log);
				var accountExists = CustomerHelper.IsValidSales(workspace, salesOrder.AccountReference);

				// A customer is created only when the account is missing and AutoCreateCustomer is
				// on. Creation errors are copied onto the order so they show on the failed entry.
				if (!accountExists && AutoCreateCustomer)
				{
					if (!AddCustomer(_log, customer, _currencies))
					{
						foreach (Error error in customer.Errors)
						{
							salesOrder.Errors.Add(error);
						}

						_failedSalesOrders.Add(salesOrder);
						ErrorCount++;
						return;
					}
				}
				else if (!accountExists)
				{
					// Two messages separate an unknown reference from one that was empty after
					// auto-generation.
					if (!string.IsNullOrEmpty(customer.AccountReference))
					{
						LogError(salesOrder, "Account Reference", $"Invalid account reference '{customer.AccountReference}'");
					}
					else
					{
						LogError(salesOrder, "Account Reference", "No account reference was provided and it couldn't be auto generated. Please provide an account reference or amend the auto generation settings on the task");
					}

					_failedSalesOrders.Add(salesOrder);
					ErrorCount++;
					return;
				}

				// Boxed -1 passed by reference to sdoItems.Add for each line in AddItems.
				const int emptyValue = -1;
				SDO.SopPost sdoPost = (SDO.SopPost)workspace.CreateObject("SopPost");
				SDO.SopData sdoHeader = null;
				SDO.SDOCollection sdoItems = null;
				// Running totals are reset here, before AddItems adds to them for this order.
				_totalQtyOrdered = 0;
				_totalQtyAllocated = 0;

				var customerCurrencyNumber = CustomerHelper.GetCurrency(Company.Workspace, salesOrder.AccountReference);
				var baseCurrency = CurrencyHelper.GetBaseCurrency(Company.Workspace);
				// The ISO code lookup takes the account's currency number plus one, while the
				// CURRENCY header fields below take the number unchanged.
				var customerCurrencyCode = CurrencyHelper.CurrencyNumberToIso(Company.Workspace, (customerCurrencyNumber + 1));

				// Four cases follow. With no currency on the order, the account's currency is
				// used. A matching currency keeps its prices. A different currency is converted
				// when ConvertToAccountCurrency is on. Otherwise the order fails. For example, an
				// order with no currency for a euro-account customer takes the euro code and the
				// stored euro rate, unless ForeignRate was already supplied.
				if (String.IsNullOrEmpty(salesOrder.Currency))
				{
					salesOrder.Currency = customerCurrencyCode;
					salesOrder.ForeignRate = salesOrder.ForeignRate ?? CurrencyHelper.GetExchangeRate(Company.Workspace, customerCurrencyNumber);

					// CurrencyUsed is raised only when the account's currency differs from the
					// company base currency.
					if (customerCurrencyNumber != baseCurrency)
					{
						salesOrder.CurrencyUsed = true;
					}
				}
				else if (customerCurrencyCode == salesOrder.Currency)
				{
					// If the quoted currency is the same as the account's currency, then no currency conversion
					// is required.
					salesOrder.ForeignRate = salesOrder.ForeignRate ?? CurrencyHelper.GetExchangeRate(Company.Workspace, customerCurrencyNumber);

					// Same rule as the empty-currency case: a non-base account currency marks the
					// order as using a foreign currency.
					if (customerCurrencyNumber != baseCurrency)
					{
						salesOrder.CurrencyUsed = true;
					}
				}
				else if (ConvertToAccountCurrency)
				{
					// If the currency on the customer account is not the base currency then the currency on the quote
					// needs to be converted. The Sales Order is quoted in the base currency itself and so now
					// needs converting to match the account's currency.
					_log.Debug(string.Format("Converting Sales Order to {0}: {1}", customerCurrencyCode, salesOrder.Id));

					int invoiceCurrencyNumber;

					// Converting needs the order's currency number to look up its rate, so an
					// unknown code fails the order here.
					if (!_currencies.FindNumberByCode(salesOrder.Currency, out invoiceCurrencyNumber))
					{
						// Special case if the currency doesn't exist
						LogError(salesOrder, "Import Error", string.Format("Couldn't find a currency with code {0}", salesOrder.Currency));
						_failedSalesOrders.Add(salesOrder);
						ErrorCount++;
						return;
					}

					// The order's own ForeignRate, when given, overrides the stored rate of its
					// currency. For example, fromBaseRate 1.2 and toBaseRate 1.5 give a rate of
					// 0.8, and a payment of 100 becomes 100 / 0.8 = 125.
					double fromBaseRate = salesOrder.ForeignRate ?? CurrencyHelper.GetExchangeRate(Company.Workspace, invoiceCurrencyNumber);
					double toBaseRate = CurrencyHelper.GetExchangeRate(Company.Workspace, customerCurrencyNumber);

					double rate = fromBaseRate / toBaseRate;

					// A zero, negative or NaN rate skips the price conversion, but the currency
					// and rate are still switched to the account's below.
					if (rate > 0)
					{
						foreach (Item item in salesOrder.SalesOrderItems)
						{
							item.CalculateBasePrice(rate);
						}

						salesOrder.Carriage.CalculateBasePrice(rate);

						// Null payment and discount amounts are left null rather than divided.
						if (salesOrder.PaymentAmount != null)
						{
							salesOrder.PaymentAmount = salesOrder.PaymentAmount / rate;
						}

						if (salesOrder.NetValueDiscount != null)
						{
							salesOrder.NetValueDiscount = salesOrder.NetValueDiscount / rate;
						}
					}

					// After conversion the order is treated as quoted in the account's currency at
					// that currency's rate, which the header fields below rely on.
					salesOrder.Currency = customerCurrencyCode;
					salesOrder.ForeignRate = toBaseRate;

					if (customerCurrencyNumber != baseCurrency)
					{
						salesOrder.CurrencyUsed = true;
					}
				}
				else
				{
					// The currency is not valid and we cannot convert
					LogError(salesOrder, "Currency", "Currency is not valid.");
					_failedSalesOrders.Add(salesOrder);
					ErrorCount++;
					return;
				}

				// When on, addresses are filled from the customer account before they are copied
				// into the header fields below.
				if (ReadSalesLedgerData)
				{
					PopulateAddressesFromAccount(salesOrder.AccountReference, true, salesOrder.SalesOrderAddress, salesOrder.SalesOrderDeliveryAddress);
				}

				object oEmpty = emptyValue;

				// Clear makes sure the new post starts with no lines before AddItems adds them.
				sdoHeader = (SDO.SopData)sdoPost.Header;
				sdoItems = (SDO.SDOCollection)sdoPost.Items;
				sdoItems.Clear();

				// The OSS/IOSS tax codes are read through the first header's fields and then
				// cached in the field.
				if (_ossIossTaxCodes == null)
				{
					_ossIossTaxCodes = GeneralHelper.GetOssIossTaxCodes(Company, sdoHeader.Fields);
				}

				// A missing order date becomes the current local date and time, and that value
				// stays on the order.
				if (salesOrder.SalesOrderDate == null)
				{
					salesOrder.SalesOrderDate = DateTime.Now;
				}

				FieldHelper.SetField(sdoHeader.Fields, "ORDER_DATE", salesOrder.SalesOrderDate);
				FieldHelper.SetField(sdoHeader.Fields, "ACCOUNT_REF", salesOrder.AccountReference);
				FieldHelper.SetField(sdoHeader.Fields, "NAME", salesOrder.SalesOrderAddress.GetCompany());
				FieldHelper.SetField(sdoHeader.Fields, "ADDRESS_1", salesOrder.SalesOrderAddress.Address1);
				FieldHelper.SetField(sdoHeader.Fields, "ADDRESS_2", salesOrder.SalesOrderAddress.Address2);

				// Address 3 and town share one field. For example, "Flat 2" and "Leeds" become
				// "Flat 2, Leeds". An empty Address3 gives just "Leeds", and a null town leaves
				// Address3 alone, because appending null adds nothing.
				var fullAddress3 = salesOrder.SalesOrderAddress.Address3;
				if (fullAddress3 != null && fullAddress3.Length > 0 && salesOrder.SalesOrderAddress.Town != null && salesOrder.SalesOrderAddress.Town.Length > 0)
				{
					fullAddress3 += ", ";
				}
				fullAddress3 += salesOrder.SalesOrderAddress.Town;

				FieldHelper.SetField(sdoHeader.Fields, "ADDRESS_3", fullAddress3);
				FieldHelper.SetField(sdoHeader.Fields, "ADDRESS_4", salesOrder.SalesOrderAddress.County);
				FieldHelper.SetField(sdoHeader.Fields, "ADDRESS_5", salesOrder.SalesOrderAddress.Postcode);

				FieldHelper.SetField(sdoHeader.Fields, "DELIVERY_NAME", salesOrder.SalesOrderDeliveryAddress.GetCompany());
				FieldHelper.SetField(sdoHeader.Fields, "DEL_ADDRESS_1", salesOrder.SalesOrderDeliveryAddress.Address1);
				FieldHelper.SetField(sdoHeader.Fields, "DEL_ADDRESS_2", salesOrder.SalesOrderDeliveryAddress.Address2);

				// The same merge of Address3 and town is applied to the delivery address.
				fullAddress3 = salesOrder.SalesOrderDeliveryAddress.Address3;
				if (fullAddress3 != null && fullAddress3.Length > 0 && salesOrder.SalesOrderDeliveryAddress.Town != null && salesOrder.SalesOrderDeliveryAddress.Town.Length > 0)
				{
					fullAddress3 += ", ";
				}
				fullAddress3 += salesOrder.SalesOrderDeliveryAddress.Town;

				FieldHelper.SetField(sdoHeader.Fields, "DEL_ADDRESS_3", fullAddress3);
				FieldHelper.SetField(sdoHeader.Fields, "DEL_ADDRESS_4", salesOrder.SalesOrderDeliveryAddress.County);
				FieldHelper.SetField(sdoHeader.Fields, "DEL_ADDRESS_5", salesOrder.SalesOrderDeliveryAddress.Postcode);

				// The delivery country is preferred, with the invoice address country as fallback.
				FieldHelper.SetField(sdoHeader.Fields, "COUNTRY_CODE", this.GetCountryCode(salesOrder));

				FieldHelper.SetField(sdoHeader.Fields, "ORDER_TYPE", salesOrder.SalesOrderType);

				if (salesOrder.SalesOrderType == SalesOrderType.Quote)
				{
					// Quotes get a quote status here; it is written again near the end of the
					// header with the value cast to byte.
					FieldHelper.SetField(sdoHeader.Fields, "QUOTE_STATUS", 1);
				}

				FieldHelper.SetField(sdoHeader.Fields, "TAKEN_BY", salesOrder.TakenBy);
				FieldHelper.SetField(sdoHeader.Fields, "CONSIGNMENT_REF", salesOrder.ConsignmentNo);

				string courierError;
				// A courier that cannot be set only produces a warning; the order is still posted
				// without it.
				if (!_courierHelper.SetCourierField(Company.Workspace, sdoHeader.Fields, "COURIER", salesOrder.Courier, salesOrder.CourierName, out courierError))
				{
					base.Parent.Log.Warning("Unable to set the courier on the sales order with ID '" + salesOrder.Id + "': " + courierError);
				}

				FieldHelper.SetField(sdoHeader.Fields, "SETTLEMENT_DUE_DAYS", salesOrder.SettlementDays);
				FieldHelper.SetField(sdoHeader.Fields, "SETTLEMENT_DISC_RATE", salesOrder.SettlementDiscount);

				FieldHelper.SetField(sdoHeader.Fields, "GLOBAL_NOM_CODE", salesOrder.GlobalNominalCode);
				FieldHelper.SetField(sdoHeader.Fields, "GLOBAL_DEPT_NUMBER", salesOrder.GlobalDepartment);
				FieldHelper.SetField(sdoHeader.Fields, "GLOBAL_DETAILS", salesOrder.GlobalDetails);
				FieldHelper.SetField(sdoHeader.Fields, "GLOBAL_TAX_CODE", salesOrder.GlobalTaxCode);

				FieldHelper.SetField(sdoHeader.Fields, "DESPATCH_DATE", salesOrder.DespatchDate);

				// Prepayment details are written only when several conditions hold. The payment
				// type must be one of the three listed, a bank account and currency must be set,
				// and the amount must be above zero. The bank must also be valid for the
				// customer's currency number.
				var paymentTypeValid = salesOrder.PaymentType == TransactionType.SalesReceipt || salesOrder.PaymentType == TransactionType.SalesReceiptSettlementDiscount || salesOrder.PaymentType == TransactionType.SalesRefundSettlementDiscount;
				if (paymentTypeValid && !string.IsNullOrEmpty(salesOrder.BankAccount) && !string.IsNullOrEmpty(salesOrder.Currency) && salesOrder.PaymentAmount != null && salesOrder.PaymentAmount > 0)
				{
					if (BankHelper.IsValidBank(Company.Workspace, salesOrder.BankAccount, customerCurrencyNumber))
					{
						// The refund-with-discount type is accepted but swapped for the
						// receipt-with-discount type, after a warning.
						if (salesOrder.PaymentType == TransactionType.SalesRefundSettlementDiscount)
						{
							_log.Warning($"You have provided a payment type of SA for order with Id '{salesOrder.Id}'. This type is not supported and will instead set the SR flag against the generated invoice when the order is despatched. Please see the Payment Details section of the API documentation here: https://docs.vendor.example/workflow/developers/sage-50-uk/sales-order-xml.html for more information.");
							salesOrder.PaymentType = TransactionType.SalesReceiptSettlementDiscount;
						}

						FieldHelper.SetField(sdoHeader.Fields, "PAYMENT_REF", salesOrder.PaymentRef);
						FieldHelper.SetField(sdoHeader.Fields, "BANK_CODE", salesOrder.BankAccount);
						// The prepaid amount is rounded to 2 places with midpoints away from zero,
						// so 10.125 becomes 10.13.
						FieldHelper.SetField(sdoHeader.Fields, "AMOUNT_PREPAID", Math.Round((double)salesOrder.PaymentAmount, 2, MidpointRounding.AwayFromZero));
						FieldHelper.SetField(sdoHeader.Fields, "PAYMENT_TYPE", salesOrder.PaymentType);
					}
					else
					{
						_log.Warning($"Sales Order does not have a valid bank account, skipping payment details: {salesOrder.Id}");
					}
				}
				else
				{
					if (!paymentTypeValid)
					{
						_log.Warning($"The payment type '{salesOrder.PaymentType}' that you provided for order with Id '{salesOrder.Id}' is not valid. Please see the Payment Details section of the API documentation here: https://docs.vendor.example/workflow/developers/sage-50-uk/sales-order-xml.html");
					}
					// When the prepayment conditions fail, this value is written as the header
					// payment type, whether or not the warning above was logged. When only the
					// bank check fails, no payment type is written at all.
					FieldHelper.SetField(sdoHeader.Fields, "PAYMENT_TYPE", TransactionType.SalesRefundSettlementDiscount);
				}

				if (salesOrder.Carriage != null)
				{
					AddCarriage(workspace, sdoHeader, salesOrder);
				}

				FieldHelper.SetField(sdoHeader.Fields, "CUST_ORDER_NUMBER", salesOrder.CustomerOrderNumber);
				FieldHelper.SetField(sdoHeader.Fields, "CUST_TEL_NUMBER", salesOrder.SalesOrderAddress.Telephone);
				FieldHelper.SetField(sdoHeader.Fields, "CONTACT_NAME", salesOrder.SalesOrderAddress.FullName);
				FieldHelper.SetField(sdoHeader.Fields, "NOTES_1", salesOrder.Notes1);
				FieldHelper.SetField(sdoHeader.Fields, "NOTES_2", salesOrder.Notes2);
				FieldHelper.SetField(sdoHeader.Fields, "NOTES_3", salesOrder.Notes3);

				// A null, zero or negative rate becomes 1, because a lifted comparison with null
				// is false. Every later division by ForeignRate in this order, including AddItems'
				// currentRate, therefore sees a positive value.
				salesOrder.ForeignRate = salesOrder.ForeignRate > 0 ? salesOrder.ForeignRate : 1;
				FieldHelper.SetField(sdoHeader.Fields, "FOREIGN_RATE", salesOrder.ForeignRate);

				// Both currency fields take the account's currency number, not the order's own
				// code, since any conversion has already been applied above.
				FieldHelper.SetField(sdoHeader.Fields, "CURRENCY", customerCurrencyNumber);
				FieldHelper.SetField(sdoHeader.Fields, "CURRENCY_USED", customerCurrencyNumber);

				int discountType = 0;
				double discountRate = 0.00;
				String applyDiscount = String.Empty;

				// The customer's record supplies its discount rate and type. When the account is
				// not found, the rate stays 0 and no discount table letter is passed to AddItems.
				SDO.SalesRecord salesRecord = (SDO.SalesRecord)Company.Workspace.CreateObject("SalesRecord");
				{
					object oFieldName = "ACCOUNT_REF";
					((SDO.IField)((SDO.IFields)(salesRecord.Fields)).Item(ref oFieldName)).Value = salesOrder.AccountReference;
					if (salesRecord.Find(false))
					{
						discountRate = FieldHelper.GetDouble(salesRecord.Fields,"DISCOUNT_RATE");
						discountType = FieldHelper.GetInt(salesRecord.Fields,"DISCOUNT_TYPE");
						if( discountType > 1){
							// Discount types above 1 map to a letter by adding 63, so type 2 gives
							// 'A' and type 3 gives 'B'. AddItems uses the letter for the
							// quantity-break lookup.
							applyDiscount = ((char)(discountType + 63)).ToString();
						}
					}
				}

				if (Company.MajorVersion < 18)    // They don't exist in 18 and they will cause the API to not import the order fully.
				{
					FieldHelper.SetField(sdoHeader.Fields, "DISCOUNT_TYPE", discountType);
					FieldHelper.SetField(sdoHeader.Fields, "CUST_DISC_RATE", discountRate);
				}

				// Runs after ForeignRate is settled, because AddItems reads it for base amounts.
				// It fills _totalQtyOrdered and _totalQtyAllocated, which the STATUS choice below
				// depends on, and any exception it throws fails the whole order.
				AddItems(workspace, sdoItems, salesOrder, discountRate, applyDiscount, ref oEmpty);
				
				// A given amount takes priority. It is normalised against items net, items tax and
				// tax-inclusive pricing, and the percentage is derived from it. A given percentage
				// yields the amount instead, and with neither both are set to zero.
				if (salesOrder.NetValueDiscount != null)
				{
					salesOrder.NetValueDiscount = GeneralHelper.GetNetValueDiscount(ValueHelper.ToDouble(salesOrder.NetValueDiscount), (double)(salesOrder.ItemsNet ?? 0.0), (double)(salesOrder.ItemsTax ?? 0.0), (bool)(!PricesIncludeTax ? salesOrder.VatInclusive ?? false : true));

					salesOrder.NetValueDiscountPercent = GeneralHelper.GetNetValueDiscountPercentage((double)(salesOrder.ItemsNet ?? 0.0), salesOrder.NetValueDiscount.Value);
				}
				else if (salesOrder.NetValueDiscountPercent != null)
				{
					salesOrder.NetValueDiscountPercent = ValueHelper.ToDouble(salesOrder.NetValueDiscountPercent);

					salesOrder.NetValueDiscount = GeneralHelper.GetNetValueDiscount((double)(salesOrder.ItemsNet ?? 0.0), (double)(salesOrder.NetValueDiscountPercent ?? 0.0));
				}
				else
				{
					salesOrder.NetValueDiscount = 0;
					salesOrder.NetValueDiscountPercent = 0;
				}

				if (Company.MajorVersion >= 18)
				{
					if (salesOrder.NetValueDiscount > 0)
					{
						// This undivided value is always replaced just below, since ForeignRate
						// was forced positive above. For example, a discount of 50 at rate 1.25
						// stores a base of 40.
						FieldHelper.SetField(sdoHeader.Fields, "BASE_NETVALUE_DISCOUNT", (double)salesOrder.NetValueDiscount);

						if (salesOrder.ForeignRate > 0)
						{
							FieldHelper.SetField(sdoHeader.Fields, "BASE_NETVALUE_DISCOUNT", salesOrder.NetValueDiscount / salesOrder.ForeignRate);
						}

						FieldHelper.SetField(sdoHeader.Fields, "NETVALUE_DISCOUNT", (double)(double)salesOrder.NetValueDiscount);
						FieldHelper.SetField(sdoHeader.Fields, "NETVALUE_DISCOUNT_PERCENT", (double)(double)salesOrder.NetValueDiscountPercent);
						FieldHelper.SetField(sdoHeader.Fields, "NETVALUE_DESCRIPTION", salesOrder.NetValueDiscountDescription);
						FieldHelper.SetField(sdoHeader.Fields, "DISCOUNT_COMMENT1", salesOrder.NetValueDiscountComment1);
						FieldHelper.SetField(sdoHeader.Fields, "DISCOUNT_COMMENT2", salesOrder.NetValueDiscountComment2);
					}
				}

				// Null values compare false and pass. Throwing here sends the order to the catch
				// block, so it is not posted.
				if (salesOrder.NetValueDiscount > salesOrder.ItemsNet || salesOrder.NetValueDiscountPercent > 100)
				{
					throw new Exception("You cannot enter a discount greater than the sales order net value");
				}

				// Approve the sales order if all stock has been allocated
				if (_totalQtyAllocated == _totalQtyOrdered)
				{
					// Status 2 when everything ordered was allocated, which includes an order
					// whose lines total zero quantity. Status 1 when only part was allocated, and
					// otherwise the field is not set. For example, 10 ordered and 4 allocated
					// gives status 1.
					FieldHelper.SetField(sdoHeader.Fields, "STATUS", (byte)2);
				}
				else if (_totalQtyAllocated > 0)
				{
					FieldHelper.SetField(sdoHeader.Fields, "STATUS", (byte)1);
				}

				if (salesOrder.SalesOrderType == SalesOrderType.Quote)
				{
					FieldHelper.SetField(sdoHeader.Fields, "QUOTE_STATUS", (byte)1);
				}

				// Analysis fields are written only for major version 22 and above.
				if (Company.MajorVersion >= 22)
				{
					FieldHelper.SetField(sdoHeader.Fields, "ANALYSIS_1", salesOrder.Custom1);
					FieldHelper.SetField(sdoHeader.Fields, "ANALYSIS_2", salesOrder.Custom2);
					FieldHelper.SetField(sdoHeader.Fields, "ANALYSIS_3", salesOrder.Custom3);
				}

				// We must do this after the tax codes are specified as it might update them
				string ossCountryOfVAT;
				string ossCountryOfVATError;
				// Validation can return the country of VAT to use, which is applied below only
				// when an OSS report type other than None is set. A failure throws and fails the
				// order.
				if (!GeneralHelper.ValidateTaxCodesForOssIoss(salesOrder.OssReportType, salesOrder.OssCountryOfVat, salesOrder.TaxCodes, _ossIossTaxCodes, true, out ossCountryOfVAT, out ossCountryOfVATError))
				{
					throw new Exception(ossCountryOfVATError);
				}

				if (salesOrder.OssReportType.HasValue && salesOrder.OssReportType != OssReportTypeEnum.None)
				{
					salesOrder.OssCountryOfVat = ossCountryOfVAT;
					FieldHelper.SetField(sdoHeader.Fields, "OSS_COUNTRY_OF_VAT", salesOrder.OssCountryOfVat);

					FieldHelper.SetField(sdoHeader.Fields, "OSS_REPORTING_TYPE", (short)salesOrder.OssReportType);
				}

				string documentNumberToUse;
				string documentNumberError;
				// A numbering failure fails the order. An empty number with no error leaves
				// ORDER_NUMBER unset, so the number is not chosen here.
				if (!GenerateDocumentNumber(salesOrder.SalesOrderNumber, "sales order", out documentNumberToUse, out documentNumberError))
				{
					LogError(salesOrder, "Sales Order Number", documentNumberError);
					_failedSalesOrders.Add(salesOrder);
					ErrorCount++;
					return;
				}
				else if (!string.IsNullOrEmpty(documentNumberToUse))			
			    {
					FieldHelper.SetField(sdoHeader.Fields, "ORDER_NUMBER", documentNumberToUse);
				}

				// Custom fields are applied last, so they can overwrite any header field set above
				// with the same name.
				FieldHelper.SetCustomFields(sdoHeader.Fields, salesOrder.CustomFields);

				// When the post fails, the message is built from two parts. A missing-items note
				// comes first when the order has no lines, and the last SDO error text is appended
				// after a colon, or used alone.
				if (!sdoPost.Update())
				{
					if (salesOrder.Errors == null)
					{
						salesOrder.Errors = new ErrorCollection();
					}

					string backup = string.Empty;

					if (salesOrder.SalesOrderItems.Count == 0)
					{
						backup = "No items have been provided. A Sales Order must have at least one item";
					}

					if (!string.IsNullOrEmpty(backup) && SdoError != null)
					{
						backup += string.Format(": {0}", SdoError.Text);
					}
					else if (SdoError != null)
					{
						backup = SdoError.Text;
					}

					LogError(salesOrder, "Import Error", backup);
					_failedSalesOrders.Add(salesOrder);
					ErrorCount++;
				}
				else
				{
					// The order holds the stock allocated to it now, so none is taken back.
					_stockAllocations.Clear();

					// The saved header holds the number actually used, which replaces whatever
					// number the input order carried.
					int justImportedDocumentNumber = FieldHelper.GetInt(sdoHeader.Fields, "ORDER_NUMBER");

					salesOrder.SalesOrderNumber = justImportedDocumentNumber.ToString();

					// Recording the number here lets the base class's numbering track it across
					// the run.
					UpdateLastDocumentNumber(justImportedDocumentNumber);

					// The rewrite is only done for major versions 14 to 17, and only when a
					// discount amount or percentage above zero is present.
					bool updateDiscountFlags = Company.MajorVersion > 13 && Company.MajorVersion < 18 && (salesOrder.NetValueDiscount != null || salesOrder.NetValueDiscountPercent != null) && (salesOrder.NetValueDiscount > 0.0 || salesOrder.NetValueDiscountPercent > 0.0);

					if (updateDiscountFlags)
					{
						ApplyNetValueDiscount(workspace, salesOrder, Convert.ToInt32(salesOrder.SalesOrderNumber));
					}

					// Links the new order number to the source order Id under the parent task, so
					// later runs can match it.
					Quaberia.Core.RunTime.Truth.InsertRecord(salesOrder, salesOrder.SalesOrderNumber, salesOrder.Id, base.Parent.Id);

					// A customer link is recorded only when the source gave a customer Id.
					if (!string.IsNullOrEmpty(salesOrder.CustomerId))
					{
						Quaberia.Core.RunTime.Truth.InsertRecord(typeof(Customer).FullName, salesOrder.AccountReference, salesOrder.CustomerId, base.Parent.Id);
					}

					_successSalesOrders.Add(salesOrder);
					OutCount++;

					// When allocation is skipped or throws, the result keeps its default value.
					var stockAllocationResult = default(SDO.OrderStatusType);

					// Post-save allocation is used from major version 21 on. A failure only logs a
					// warning, because the order is already saved and counted as a success.
					if (Company.MajorVersion >= 21 && AutoAllocateStock)
					{
						try
						{
							stockAllocationResult = SalesOrderHelper.AllocateStock(Company.Workspace, salesOrder);
						}
						catch (Exception ex)
						{
							_log.Warning(ex.Message);
						}
					}

					if (AutoDespatchOrder)
					{
						// Despatch runs only when allocation reported one of these two statuses;
						// any other result logs a warning instead. A failed despatch is also just
						// a warning and the order stays successful.
						if (stockAllocationResult == SDO.OrderStatusType.PartAllocatedAndOnO_or_pReplenishment || stockAllocationResult == SDO.OrderStatusType.AllocatedPartStock)
						{
							string despatchMessage;
							DespatchNote despatchNote;

							// An invoice date on the order both switches on the date override flag
							// and supplies the date itself.
							if (!SalesOrderHelper.DespatchSalesOrder(Company.Workspace, salesOrder.SalesOrderNumber, true, InvoicePaymentType, false, true, AutoPostInvoices, salesOrder.InvoiceDate != null, out despatchNote, Company.Engine, _log, Company.MajorVersion, out despatchMessage, salesOrder.InvoiceDate))
							{
								_log.Warning("Failed to despatch order " + salesOrder.SalesOrderNumber + ": " + despatchMessage);
							}
						}
						else
						{
							_log.Warning("Failed to despatch order " + salesOrder.SalesOrderNumber + ": There is no stock allocated to the order");
						}
					}
				}
			}
			catch (Exception ex3)
			{
				// The exception is logged against the order, and it is counted as failed like
				// every other failure path.
				LogError(salesOrder, ex3);
				_failedSalesOrders.Add(salesOrder);
				ErrorCount++;
			}
			finally
			{
				// Stock that AddItems allocated to an order that was not saved is taken back.
				ReleaseStockAllocations();
			}
		}

		/// <summary>
		/// Takes the quantities that AddItems allocated (before version 21) back off their stock
		/// records.
		/// </summary>
		private void ReleaseStockAllocations()
		{
			// For each pair, the stock record is found by code and its allocated quantity is
			// reduced by the recorded amount. For example, 10 allocated minus a recorded 3 leaves
			// 7. Codes that cannot be found are skipped, and the list is emptied afterwards, so a
			// second call does nothing.
			SDO.StockRecord sdoStock = (SDO.StockRecord)Company.Workspace.CreateObject("StockRecord");

			foreach (var allocation in _stockAllocations)
			{
				FieldHelper.SetField(sdoStock.Fields, "STOCK_CODE", allocation.Key);

				if (sdoStock.Find(false))
				{
					sdoStock.Edit();
					FieldHelper.SetField(sdoStock.Fields, "QTY_ALLOCATED", FieldHelper.GetDouble(sdoStock.Fields, "QTY_ALLOCATED") - allocation.Value);
					sdoStock.Update();
				}
			}

			_stockAllocations.Clear();
		}

		/// <summary>
		/// Rewrites a saved order's net value discount for major versions 14 to 17. It spreads the
		/// discount over the lines by their share of the net, works out each line's tax again after
		/// the discount, and then updates the order totals. It does nothing when no order with the
		/// given number is found.
		/// </summary>
		private void ApplyNetValueDiscount(SDO.WorkSpace workspace, SalesOrder salesorder, int salesorderNo)
		{
			SDO.SopRecord sdoSopRecord;
			SDO.SopItem sdoSopItem;

			int noOfItems = 0;
			int itemsDone = 0;
			double total = 0.00;
			double cumulativeTax = 0.00;

			sdoSopRecord = (SDO.SopRecord)workspace.CreateObject("SOPRecord");
			SDO.SopPost sdoPost = (SDO.SopPost)workspace.CreateObject("SOPPost");
			sdoSopItem = (SDO.SopItem)workspace.CreateObject("SOPItem");
			SDO.StockRecord sdoStockRec = (SDO.StockRecord)workspace.CreateObject("StockRecord");

			double discProp;

			SDO.SopData sdoHeader = null;

			sdoHeader = (SDO.SopData)sdoPost.Header;
			SDO.SDOCollection sdoItems = (SDO.SDOCollection)sdoPost.Items;

			double netValueDiscount = 0;
			double ndp = 0;

			// A given amount takes priority and the percentage is derived from the items net;
			// otherwise the amount is derived from the percentage.
			if (salesorder.NetValueDiscount != null)
			{
				netValueDiscount = ValueHelper.ToDouble(salesorder.NetValueDiscount);
				ndp = GeneralHelper.GetNetValueDiscountPercentage(ValueHelper.ToDouble(salesorder.ItemsNet), netValueDiscount);
			}
			else
			{
				ndp = ValueHelper.ToDouble(salesorder.NetValueDiscountPercent);
				netValueDiscount = GeneralHelper.GetNetValueDiscount(ValueHelper.ToDouble(salesorder.ItemsNet), ndp);
			}

			// The saved order is looked up by the number assigned when it was posted.
			FieldHelper.SetField(sdoSopRecord.Fields, "ORDER_NUMBER", salesorderNo);

			if (sdoSopRecord.Find(false))
			{
				sdoSopRecord.Edit();

				double foreignRate = FieldHelper.GetDouble(sdoSopRecord.Fields, "FOREIGN_RATE");
				foreach (SDO.Field f in sdoSopRecord.Fields)
				{
					FieldHelper.SetField(sdoHeader.Fields, f.Name, FieldHelper.GetObject(sdoSopRecord.Fields, f.Name));
				}

				FieldHelper.SetField(sdoSopRecord.Fields, "BASE_NETVALUE_DISCOUNT", (double)netValueDiscount);

				// The base discount is the discount divided by the saved record's rate, when that
				// rate is positive.
				if (foreignRate > 0)
				{
					FieldHelper.SetField(sdoSopRecord.Fields, "BASE_NETVALUE_DISCOUNT", netValueDiscount / foreignRate);
				}

				FieldHelper.SetField(sdoSopRecord.Fields, "NETVALUE_DISCOUNT", (double)netValueDiscount);
				FieldHelper.SetField(sdoSopRecord.Fields, "NETVALUE_DISCOUNT_PERCENT", (double)ndp);
				FieldHelper.SetField(sdoSopRecord.Fields, "NETVALUE_DESCRIPTION", salesorder.NetValueDiscountDescription);
				FieldHelper.SetField(sdoSopRecord.Fields, "DISCOUNT_COMMENT1", salesorder.NetValueDiscountComment1);
				FieldHelper.SetField(sdoSopRecord.Fields, "DISCOUNT_COMMENT2", salesorder.NetValueDiscountComment2);

				// NET is the item net after the discount, kept aside and written to the record
				// only after the lines are processed.
				double itemsNet = FieldHelper.GetDouble(sdoSopRecord.Fields, "ITEMS_NET");
				double ndNet = FieldHelper.GetDouble(sdoSopRecord.Fields, "NETVALUE_DISCOUNT");

				double NET = (itemsNet - ndNet);

				FieldHelper.SetField(sdoSopRecord.Fields, "ITEMS_NET", (double)itemsNet);

				// The base net after the discount is converted by the rate, when the rate is
				// positive, before it is stored.
				double baseND = FieldHelper.GetDouble(sdoSopRecord.Fields, "BASE_TOT_NET");
				double baseNDnetvalued = FieldHelper.GetDouble(sdoSopRecord.Fields, "BASE_NETVALUE_DISCOUNT");
				double baseNetWithDiscount = baseND - baseNDnetvalued;

				if (foreignRate > 0)
				{
					baseNetWithDiscount = baseNetWithDiscount / foreignRate;
				}

				FieldHelper.SetField(sdoSopRecord.Fields, "BASE_TOT_NET", (double)baseNetWithDiscount);

				// The line loop is a do-while, so the first line is processed before MoveNext is
				// checked.
				sdoSopItem = (SDO.SopItem)sdoSopRecord.Link;
				noOfItems = sdoSopItem.Count;
				sdoSopItem.MoveFirst();

				do
				{
					sdoSopItem.Open(SDO.OpenMode.omReadWrite);
					itemsDone = itemsDone + 1;

					double itemNetValue = FieldHelper.GetDouble(sdoSopItem.Fields, "NET_AMOUNT");
					double totalNetValue = FieldHelper.GetDouble(sdoSopRecord.Fields, "ITEMS_NET");
					// ITEMS_NET still holds the undiscounted total here, so each share is taken of
					// the full net. For example, a 30 line in a 100 order with a discount of 10 is
					// 30%, giving a discount of 3.00.
					double aPortionOfTotal = (itemNetValue / totalNetValue) * 100;

					discProp = Math.Round((ndNet * aPortionOfTotal) / 100, 2);
					FieldHelper.SetField(sdoSopItem.Fields, "NETVALUE_DISCOUNT", (double)discProp);

					FieldHelper.SetField(sdoSopItem.Fields, "BASE_NETVALUE_DISCOUNT", baseNetWithDiscount);

					double vatRate = FieldHelper.GetDouble(sdoSopItem.Fields, "TAX_RATE");
					double liTax = 0.00;

					// Deal with rounding issue
					if (itemsDone == noOfItems)
					{
						// The last line takes whatever is left of the discount, so the line
						// discounts add up exactly to the total. For example, with 10.00 to share
						// and 6.67 already given, the last line gets 3.33 rather than its rounded
						// share. Tax is then (line net − discount) × rate / 100, rounded to 2
						// places: (30 − 3) × 20% gives 5.40.
						discProp = ndNet - total;
						liTax = Math.Round((itemNetValue - discProp) * (vatRate / 100), 2);
					}
					else
					{
						liTax = Math.Round((itemNetValue - discProp) * (vatRate / 100), 2);

					}

					// Base tax divides by the record's rate and rounds to the company price
					// precision.
					FieldHelper.SetField(sdoSopItem.Fields, "BASE_TAX", Math.Round(liTax / foreignRate, _pricePrecision));
					FieldHelper.SetField(sdoSopItem.Fields, "TAX_AMOUNT", (double)liTax);
					FieldHelper.SetField(sdoSopItem.Fields, "NETVALUE_DISCOUNT", (double)discProp);

					// The running totals feed the remainder on the last line and the order's
					// ITEMS_TAX below.
					total += discProp;
					cumulativeTax += liTax;

					// Each line is written back by its record number and closed before the cursor
					// moves on.
					sdoSopItem.Write(sdoSopItem.RecordNumber);
					sdoSopItem.Close();
				}
				while (sdoSopItem.MoveNext());

				// The record is looked up again after the lines are written, and the discount is
				// worked out afresh from its ITEMS_NET before the totals are stored.
				if (sdoSopRecord.Find(false))
				{
					sdoSopRecord.Edit();

					if (salesorder.NetValueDiscount != null)
					{
						netValueDiscount = Convert.ToDouble(salesorder.NetValueDiscount);
						ndp = GeneralHelper.GetNetValueDiscountPercentage(FieldHelper.GetDouble(sdoSopRecord.Fields, "ITEMS_NET"), netValueDiscount);
					}
					else
					{
						ndp = Convert.ToDouble(salesorder.NetValueDiscountPercent);
						netValueDiscount = GeneralHelper.GetNetValueDiscount(FieldHelper.GetDouble(sdoSopRecord.Fields, "ITEMS_NET"), ndp);
					}

					FieldHelper.SetField(sdoSopRecord.Fields, "BASE_NETVALUE_DISCOUNT", (double)netValueDiscount);

					if (foreignRate > 0)
					{
						FieldHelper.SetField(sdoSopRecord.Fields, "BASE_NETVALUE_DISCOUNT", netValueDiscount / foreignRate);
					}

					FieldHelper.SetField(sdoSopRecord.Fields, "NETVALUE_DISCOUNT", (double)netValueDiscount);
					FieldHelper.SetField(sdoSopRecord.Fields, "NETVALUE_DISCOUNT_PERCENT", (double)ndp);
					FieldHelper.SetField(sdoSopRecord.Fields, "NETVALUE_DESCRIPTION", salesorder.NetValueDiscountDescription);
					FieldHelper.SetField(sdoSopRecord.Fields, "DISCOUNT_COMMENT1", salesorder.NetValueDiscountComment1);
					FieldHelper.SetField(sdoSopRecord.Fields, "DISCOUNT_COMMENT2", salesorder.NetValueDiscountComment2);

					// Items net becomes the net after the discount worked out before the loop, and
					// items tax becomes the sum of the per-line taxes.
					FieldHelper.SetField(sdoSopRecord.Fields, "ITEMS_NET", (double)NET);
					FieldHelper.SetField(sdoSopRecord.Fields, "ITEMS_TAX", (double)cumulativeTax);
					// Base totals are both divided by the record's rate and rounded to the price
					// precision.
					FieldHelper.SetField(sdoSopRecord.Fields, "BASE_TOT_TAX", Math.Round(((double)cumulativeTax / foreignRate), _pricePrecision));
					FieldHelper.SetField(sdoSopRecord.Fields, "BASE_TOT_NET", Math.Round(((double)NET / foreignRate), _pricePrecision));

					sdoSopRecord.Update();

					sdoSopRecord = null;
					sdoSopItem = null;
				}
			}
		}

		/// <summary>
		/// Adds one SDO line per order item, in order. For each item it chooses the SKU, looks up
		/// codes and rates, works out the prices, and checks that the product exists or creates it.
		/// It may then allocate stock (before version 21) and transfer BOM stock before filling the
		/// line fields. It updates the item objects with the final values and adds to the order's
		/// running quantity totals.
		/// </summary>
		private void AddItems(SDO.WorkSpace workspace, SDO.SDOCollection sdoItems, SalesOrder salesOrder, double customerDiscount, string customerDiscountTable, ref object oEmpty)
		{
			SDO.SopItem sdoItem = null;
			SDO.StockRecord sdoStock = (SDO.StockRecord)Company.Workspace.CreateObject("StockRecord");
			ItemCollection items = salesOrder.SalesOrderItems;
			int iCount = items.Count;

			// Rate used for base amounts on every line; it is 1 when the order has no positive
			// rate.
			double currentRate = (salesOrder.ForeignRate > 0) ? (double)salesOrder.ForeignRate : 1.00;

			for (int i = 0; i < iCount; i++)
			{
				Item item = items[i];

				try
				{
					// The line is added before any checks, so a failing item leaves a partly
					// filled line in the post. That post is never saved, because the exception
					// fails the order.
					sdoItem = (SDO.SopItem)sdoItems.Add(ref oEmpty);

					// Get a suitable SKU
					if (!string.IsNullOrEmpty(item.Sku))
					{
						// A given SKU is processed; otherwise the task default is used; with
						// neither, the order fails.
						item.Sku = ProductHelper.ProcessSku(item.Sku);
					}
					else if (!string.IsNullOrEmpty(_workingDefaultProductCode))
					{
						item.Sku = _workingDefaultProductCode;
					}
					else
					{
						throw new Exception(string.Format("There is no SKU code on the item with name {0}, and no default is set at the task level", item.Name));
					}

					// Nominal code, department and tax code are each looked up for the SKU, with
					// the item's own value passed along to the helper.
					item.NominalCode = ProductHelper.GetSalesItemNominalCode(workspace, salesOrder.AccountReference, item.Sku, item.NominalCode);
					item.Department = ProductHelper.GetStockDepartment(workspace, item.Sku, item.Department);
					item.TaxCode = ProductHelper.GetSalesItemTaxCode(base.Name, _log, workspace, VatSettings, salesOrder.SalesOrderDeliveryAddress.Country, salesOrder.AccountReference, item.Sku, item.TaxCode);
					item.TaxRate = GeneralHelper.GetTaxRate(workspace, item.TaxCode.Value);

					// Keep track of the prices pulled from Sage
					bool usedSagePrice = false;

					// A missing price is read from the product's SALES_PRICE. A value that fails
					// to parse leaves 0. The flag is passed to CalculateValues so it can tell a
					// product price from an input price.
					if (item.UnitPrice == null)
					{
						double sagePrice;
						double.TryParse(ProductHelper.GetStockField(workspace, item.Sku, "SALES_PRICE"), out sagePrice);

						item.UnitPrice = sagePrice;

						usedSagePrice = true;
					}

					// Cannot do PricesIncludeTax to GetUnitValues because the system default isn't always the data source value
					double unitPrice = ValueHelper.GetDouble(item.UnitPrice, 0);
					// Missing values all become 0.
					double quantity = ValueHelper.GetDouble(item.QtyOrdered, 0);
					double unitDiscountAmount = ValueHelper.GetDouble(item.UnitDiscountAmount, 0);
					double unitDiscountPercentage = ValueHelper.GetDouble(item.UnitDiscountPercentage, 0);

					// Unit discount amount and percentage are combined into one discount rate,
					// which is checked against 99.99 further down.
					double discountRate = GeneralHelper.GetDiscountRate(unitPrice, unitDiscountAmount, unitDiscountPercentage);

					double convertedUnitPrice;
					double totalNet;
					double totalTax;

					// Quantity is passed by reference and may come back changed, so the item's
					// quantity is updated from it. Prices are treated as tax-inclusive when the
					// task setting or the order's VatInclusive flag says so.
					GeneralHelper.CalculateValues(item.TaxRate.Value, ref quantity, unitPrice, discountRate, (PricesIncludeTax || (salesOrder.VatInclusive.HasValue  && salesOrder.VatInclusive.Value)), _pricePrecision, _qtyPrecision, usedSagePrice, out convertedUnitPrice, out totalNet, out totalTax);

					item.UnitPrice = convertedUnitPrice;
					item.TotalNet = totalNet;
					item.TotalTax = totalTax;
					item.QtyOrdered = quantity;

					// For an unknown product, it is created when auto-creation is on. The default
					// code is used if creation fails or auto-creation is off, and the order fails
					// when neither works.
					if (!ProductHelper.IsValidStock(workspace, item.Sku))
					{
						if (item.Sku.Length > 0 && base.AutoCreateProducts)
						{
							Product itemToCreate = new Product();
							itemToCreate.Description = item.Description;
							itemToCreate.Name = item.Name;
							itemToCreate.NominalCode = item.NominalCode;
							// The new product's sale price is the calculated unit price, rounded
							// to the company price precision.
							itemToCreate.SalePrice = Math.Round((double)item.UnitPrice, _pricePrecision, MidpointRounding.AwayFromZero);
							itemToCreate.Sku = item.Sku;
							itemToCreate.Department = item.Department;
							itemToCreate.TaxCode = (int)item.TaxCode;
							itemToCreate.UnitOfSale = item.UnitOfSale;

							if (!ProductHelper.CreateProduct(workspace, itemToCreate, item.Type))
							{
								if (!string.IsNullOrEmpty(_workingDefaultProductCode))
								{
									item.Sku = _workingDefaultProductCode;
								}
								else
								{
									throw new Exception(string.Format("Failed to auto create the product with SKU {0}, and no default is set at the task level", item.Sku));
								}
							}
						}
						else if (!string.IsNullOrEmpty(_workingDefaultProductCode))
						{
							item.Sku = _workingDefaultProductCode;
						}
						else
						{
							throw new Exception(string.Format("The product {0} does not exist, Auto Create Products is not enabled and no Default Product Code is provided.", item.Sku));
						}
					}

					// Do not set qty for the M code lines
					if (item.Sku == "M")
					{
						item.QtyOrdered = 0;
						item.QtyAllocated = 0;
						item.QtyDespatched = 0;
					}

					// If no item name is specified, try and look it up from the product. Otherwise we get an empty string
					string itemname = item.Name = ValueHelper.GetString(item.Name, ProductHelper.GetStockField(workspace, item.Sku, "DESCRIPTION"));

					string description = item.Description;
					string comments = ValueHelper.GetString(item.Comments, string.Empty);
					string extRef = ValueHelper.GetString(item.SecondReference, string.Empty);
					// The nominal code falls back to the product's own NOMINAL_CODE when the item
					// has none.
					string NominalCode = ValueHelper.GetString(item.NominalCode, ProductHelper.GetStockField(workspace, item.Sku, "NOMINAL_CODE"));

					// A missing unit of sale is taken from the product.
					if (item.UnitOfSale == null)
					{
						item.UnitOfSale = ProductHelper.GetUnitOfSale(workspace, item.Sku);
					}

					// The amount added to the allocated total for this line; it stays 0 when the
					// allocation block below does not run.
					double allocation = 0.00;

					// Pre-allocation - Sage 50 2021 R1 sees this changed to configurable post-allocation option
					if (Company.MajorVersion < 21 && AutoAllocateStock && item.Sku != "M")
					{
						// Let's allocate the stock first.
						SageDataObject120.Fields fields = sdoStock.Fields;
						// The stock record is found by the final SKU, which may by now be the
						// default code.
						FieldHelper.SetField(fields, "STOCK_CODE", item.Sku);

						if (sdoStock.Find(false))
						{
							// Only want to allocate on non-service items
							if (FieldHelper.GetByte(sdoStock.Fields, "ITEM_TYPE") == 0)
							{
								double stockInHand = FieldHelper.GetDouble(sdoStock.Fields, "QTY_IN_STOCK");
								double allocated = FieldHelper.GetDouble(sdoStock.Fields, "QTY_ALLOCATED");

								// Free stock is the quantity in stock minus the quantity already
								// allocated. For example, 10 in stock with 7 allocated leaves 3
								// free, so an order for 5 gets 3 allocated and QTY_ALLOCATED
								// becomes 10. A negative free figure is treated as 0.
								double freeStock = stockInHand - allocated;

								// With negative stock allowed, the full quantity is allocated even
								// when it exceeds what is free.
								if (freeStock >= item.QtyOrdered || _allowNegativeStock)
								{
									allocated = allocated + (double)item.QtyOrdered;
									item.QtyAllocated = (double)item.QtyOrdered;
									allocation = (double)item.QtyOrdered;
								}
								else if ((freeStock < item.QtyOrdered))
								{
									freeStock = Math.Max(freeStock, 0);
									allocated += freeStock;
									item.QtyAllocated = freeStock;
									allocation = freeStock;
								}

								// The pair is recorded only when the stock update succeeds, so
								// ReleaseStockAllocations gives back exactly what was written to
								// stock.
								FieldHelper.SetField(sdoStock.Fields, "QTY_ALLOCATED", allocated);
								sdoStock.Edit();

								if (sdoStock.Update())
								{
									_stockAllocations.Add(new KeyValuePair<string, double>(item.Sku, allocation));
								}
							}
							else
							{
								// Items that are not of stock type are marked fully allocated
								// without touching the stock record.
								item.QtyAllocated = (double)item.QtyOrdered;								
								allocation = (double)(double)item.QtyAllocated;
							}
						}
						else
						{
							// When the stock code is not found, only these three codes are treated
							// as fully allocated; any other code gets nothing.
							if (item.Sku == "S1" || item.Sku == "S2" || item.Sku == "S3")
							{
								item.QtyAllocated = (double)item.QtyOrdered;
								allocation = (double)item.QtyOrdered;
							}
							else
							{
								item.QtyAllocated = 0;
							}
						}
					}

					// Running totals for the whole order, read back by AddOrder to choose its
					// status.
					_totalQtyOrdered += (double)item.QtyOrdered;
					_totalQtyAllocated += allocation;

					double quantityConvert = ValueHelper.GetDouble(item.QtyOrdered, 0.00);
					double unitPriceConvert = (double)item.UnitPrice;
					// The full net is the quantity times the unit price before any discount, used
					// for FULL_NET_AMOUNT and its base amount.
					double fullNet = quantityConvert * unitPriceConvert;
					double netAmount = (double)item.TotalNet;
					double taxAmount = (double)item.TotalTax;

					// Validate item values to be sure they are not outside the precision that Sage can handle
					if (unitPriceConvert < 0.0)
					{
						// These checks run after any stock allocation above. A throw here fails
						// the order, and AddOrder's finally block returns the allocated stock.
						throw new Exception("Negative unit price on an item is invalid in Sage 50");
					}
					if (quantityConvert < 0.0)
					{
						throw new Exception("Negative quantity on an item is invalid in Sage 50");
					}
					if (netAmount < 0.0)
					{
						throw new Exception("Negative total net on an item is invalid in Sage 50");
					}
					if (taxAmount < 0.0)
					{
						throw new Exception("Negative total tax on an item is invalid in Sage 50");
					}
					if (unitDiscountAmount < 0.0)
					{
						throw new Exception("Negative unit discount amount on an item is invalid in Sage 50");
					}
					if (unitDiscountPercentage < 0.0)
					{
						throw new Exception("Negative unit discount percentage on an item is invalid in Sage 50");
					}
					// Allowed discount rates run from 0 to 99.99 inclusive.
					if (discountRate > 99.99)
					{
						throw new Exception("Unit discount percentage value must be within the range 0-99.99");
					}


					// The customer's discount table letter and the quantity choose the
					// quantity-break rate. With no letter, the empty string is passed.
					double quantityDiscountRate = ProductHelper.GetQuantityBreakDiscountRate(workspace, item.Sku, customerDiscountTable, quantityConvert);

					FieldHelper.SetField(sdoStock.Fields, "STOCK_CODE", item.Sku);

					if (sdoStock.Find(false))
					{
						if (ProductHelper.IsValidBOM(sdoStock) && AutoTransferBOMStock)
						{
							if (item.QtyOrdered != null)
							{

								// BOM transfers happen only for valid BOM products with
								// AutoTransferBOMStock on. A failed transfer adds errors to the
								// item but does not stop the line or the order.
								Sage50.Objects.StockTransferResult stockResult = ProductHelper.ValidateAndProcessStockTransfer(workspace, base.Company.MajorVersion, item.Sku, string.Empty, null, string.Empty, (double)item.QtyOrdered, true);
								if (stockResult.Result != Sage50.Objects.StockTransferResultEnum.Success)
								{
									item.Errors.AddRange(stockResult.GetErrors("Auto Transfer BOM Stock"));
								}
							}
						}
					}

					// Update the SDO item
					FieldHelper.SetField(sdoItem.Fields, "STOCK_CODE", item.Sku);
					FieldHelper.SetField(sdoItem.Fields, "DESCRIPTION", itemname);

					if (!string.IsNullOrEmpty(description))
					{
						FieldHelper.SetField(sdoItem.Fields, "COMMENT_1", description);
					}

					FieldHelper.SetField(sdoItem.Fields, "COMMENT_2", comments);
					FieldHelper.SetField(sdoItem.Fields, "UNIT_OF_SALE", item.UnitOfSale);
					FieldHelper.SetField(sdoItem.Fields, "EXT_ORDER_REF", extRef);
					// Money fields are rounded to the price precision with midpoints away from
					// zero.
					FieldHelper.SetField(sdoItem.Fields, "UNIT_PRICE", Math.Round(unitPriceConvert, _pricePrecision, MidpointRounding.AwayFromZero));
					FieldHelper.SetField(sdoItem.Fields, "NOMINAL_CODE", NominalCode);
					FieldHelper.SetField(sdoItem.Fields, "JOB_REFERENCE", item.Reference);
					FieldHelper.SetField(sdoItem.Fields, "QTY_ORDER", quantityConvert);
					FieldHelper.SetField(sdoItem.Fields, "QTY_ALLOCATED", item.QtyAllocated);
					// The despatch quantity is set equal to the allocated quantity.
					FieldHelper.SetField(sdoItem.Fields, "QTY_DESPATCH", item.QtyAllocated);
					FieldHelper.SetField(sdoItem.Fields, "NET_AMOUNT", Math.Round(netAmount, _pricePrecision, MidpointRounding.AwayFromZero));
					FieldHelper.SetField(sdoItem.Fields, "TAX_AMOUNT", Math.Round(taxAmount, _pricePrecision, MidpointRounding.AwayFromZero));
					// Base values divide by currentRate. For example, tax of 20 at a rate of 1.25
					// gives a base tax of 16.
					FieldHelper.SetField(sdoItem.Fields, "BASE_TAX", Math.Round(taxAmount / currentRate, _pricePrecision));
					FieldHelper.SetField(sdoItem.Fields, "TAX_RATE", (double)item.TaxRate);
					FieldHelper.SetField(sdoItem.Fields, "TAX_CODE", (int)item.TaxCode);
					FieldHelper.SetField(sdoItem.Fields, "FULL_NET_AMOUNT", Math.Round(fullNet, _pricePrecision, MidpointRounding.AwayFromZero));
					FieldHelper.SetField(sdoItem.Fields, "SERVICE_FLAG", ProductHelper.GetStockType(workspace, item.Sku));
					FieldHelper.SetField(sdoItem.Fields, "DEPT_NUMBER", item.Department);
					// The extra discount is what remains after the customer and quantity-break
					// rates. For example, 15 − (5 + 5) = 5.
					FieldHelper.SetField(sdoItem.Fields, "ADD_DISC_RATE", discountRate - (customerDiscount + quantityDiscountRate));
					FieldHelper.SetField(sdoItem.Fields, "BASE_FULL_NET",  Math.Round(fullNet / currentRate, _pricePrecision, MidpointRounding.AwayFromZero));
					FieldHelper.SetField(sdoItem.Fields, "JOB_REFERENCE",  item.Reference);


					// Update item
					item.TotalNet = Math.Round(netAmount, _pricePrecision, MidpointRounding.AwayFromZero);
					// The item keeps the same rounded totals that were written to the line.
					item.TotalTax = Math.Round(taxAmount, _pricePrecision, MidpointRounding.AwayFromZero);
					sdoItem.Text = item.Text;


					// Written after the stock-type value above, so the item's own Type is what the
					// line keeps.
					FieldHelper.SetField(sdoItem.Fields, "SERVICE_FLAG", (short)item.Type);
					FieldHelper.SetField(sdoItem.Fields, "DISCOUNT_AMOUNT", discountRate);
					FieldHelper.SetField(sdoItem.Fields, "DISCOUNT_RATE", quantityDiscountRate);

					// From major version 18, the tax flag is set on lines only when the order has
					// no net value discount amount or percentage.
					if (Company.MajorVersion > 17)
					{
						if (salesOrder.NetValueDiscount == null && salesOrder.NetValueDiscountPercent == null)
						{
							FieldHelper.SetField(sdoItem.Fields, "TAX_FLAG", 1);
						}
					}
					FieldHelper.SetCustomFields(sdoItem.Fields, item.CustomFields);
				}
				catch (Exception ex)
				{
					if (item != null)
					{
						// The failure is attached to the item and then rethrown, so AddOrder fails
						// the whole order rather than skipping the line.
						string error = string.Format("An error occurred while attempting the import the item : {0}", ex.Message);
						item.Errors.Add(new Error("Import Error", error));
					}

					throw;
				}
			}
		}

		/// <summary>
		/// Works out the carriage tax code, rate, net and tax the same way as an item line, then
		/// writes them to the header's CARR_ fields and back onto the order's Carriage object.
		/// </summary>
		private void AddCarriage(SDO.WorkSpace workspace, SDO.SopData sdoHeader, SalesOrder salesOrder)
		{
			salesOrder.Carriage.TaxCode = ProductHelper.GetCarriageTaxCode(base.Name, _log, workspace, VatSettings, salesOrder.AccountReference, salesOrder.SalesOrderDeliveryAddress.Country, salesOrder.Carriage.TaxCode, true);
			salesOrder.Carriage.TaxRate = GeneralHelper.GetTaxRate(workspace, salesOrder.Carriage.TaxCode.Value);

			// Carriage counts as one unit when its price is above zero, and zero units otherwise.
			double quantity = ValueHelper.GetDouble(salesOrder.Carriage.UnitPrice, 0) > 0 ? 1 : 0;
			double unitPrice = ValueHelper.GetDouble(salesOrder.Carriage.UnitPrice, 0.00);
			double unitDiscountAmount = ValueHelper.GetDouble(salesOrder.Carriage.UnitDiscountAmount, 0.00);
			double unitDiscountPercentage = ValueHelper.GetDouble(salesOrder.Carriage.UnitDiscountPercentage, 0.00);
			double discountRate = GeneralHelper.GetDiscountRate(unitPrice, unitDiscountAmount, unitDiscountPercentage);

			double convertedUnitPrice;
			double totalNet;
			double totalTax;

			// Uses the same tax-inclusive rule as the items. The product-price flag is false,
			// because carriage never takes a price from the stock records.
			GeneralHelper.CalculateValues(salesOrder.Carriage.TaxRate.Value, ref quantity, unitPrice, discountRate, (PricesIncludeTax || (salesOrder.VatInclusive.HasValue && salesOrder.VatInclusive.Value)),  _pricePrecision, _qtyPrecision, false, out convertedUnitPrice, out totalNet, out totalTax);

			salesOrder.Carriage.UnitPrice = convertedUnitPrice;
			salesOrder.Carriage.TotalNet = totalNet;
			salesOrder.Carriage.TotalTax = totalTax;
			salesOrder.Carriage.QtyOrdered = quantity;

			salesOrder.Carriage.Department = GeneralHelper.GetDepartment(workspace, salesOrder.Carriage.Department);
			salesOrder.Carriage.NominalCode = ProductHelper.GetSalesCarriageNominalCode(workspace, salesOrder.Carriage.NominalCode);

			FieldHelper.SetField(sdoHeader.Fields, "CARR_DEPT_NUMBER", salesOrder.Carriage.Department);
			FieldHelper.SetField(sdoHeader.Fields, "CARR_NOM_CODE", salesOrder.Carriage.NominalCode);
			FieldHelper.SetField(sdoHeader.Fields, "CARR_TAX_CODE", (int)salesOrder.Carriage.TaxCode);
			FieldHelper.SetField(sdoHeader.Fields, "CARR_NET", (double)salesOrder.Carriage.TotalNet);
			FieldHelper.SetField(sdoHeader.Fields, "CARR_TAX", (double)salesOrder.Carriage.TotalTax);
		}

		/// <summary>
		/// The delivery address country is used when set; otherwise the invoice address country is
		/// converted to a code.
		/// </summary>
		private string GetCountryCode(SalesOrder salesOrder)
		{
			return CountryHelper.NameToCode(!string.IsNullOrEmpty(salesOrder.SalesOrderDeliveryAddress.Country) ? salesOrder.SalesOrderDeliveryAddress.Country : salesOrder.SalesOrderAddress.Country);
		}

		#endregion

		#region XmlSerialization

		/// <summary>
		/// Determine whether the user specified SalesOrderNumber should be used as the invoice number or whether the next available should be used
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Use Manual Sales Order Number")]
		[Description("Set to True to use the SalesOrderNumber specified in the XML as the order number, or False to use the next available order number. Will fail if set to True and the order number already exists.")]
		public override bool UseManualDocumentNumber { get => base.UseManualDocumentNumber; set => base.UseManualDocumentNumber = value; }


		/// <summary>
		/// Moves the legacy UseManualSalesOrderNumber setting into the inherited
		/// UseManualDocumentNumber when ShouldUpgrade reports that the saved version needs it,
		/// measured against release 1.6.13.
		/// </summary>
		public override void Upgrade(Version serializedVersion)
		{
			var backwardCompatableRelease = new Version("1.6.13");

			if (ShouldUpgrade(serializedVersion, backwardCompatableRelease))
			{
				UseManualDocumentNumber = UseManualSalesOrderNumber;
			}
		}

		#endregion
	}
}
