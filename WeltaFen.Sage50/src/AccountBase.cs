/*
 * Imports customer and supplier accounts into a Sage company through its data objects, and reads
 * stored accounts back to fill blanks on invoice and delivery contacts. AddCustomer and
 * AddSupplier each do the same steps. They validate the import object and call the matching
 * CreateOrEdit method to find the record by account reference and put it in Edit or AddNew mode.
 * They record the reference/Id pairing in RunTime.Truth, copy fields (several gated by
 * Company.MajorVersion) and then call Update. A validation failure returns false before Update,
 * with an Error usually added to the object. GetDepartmentReference resolves department names for
 * both paths, and Upgrade moves older flat reference settings into AutoGenerateAccountReferences.
 */
using System;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using static Quaberia.Core.RunTime;

namespace WeltaFen.Sage50
{
	using SageDataObject120;
	using Customer = WeltaFen.Objects.Customer;
	using System.Collections.Generic;
	using System.ComponentModel;
	using WeltaFen.Sage50.Helpers;
	using WeltaFen.Sage50.Objects;
	using Quaberia.Core.Objects;

	/// <summary>
	/// Generic base for import tasks whose items derive from BaseObject. The Category, DisplayName
	/// and Description attributes group the settings for a property grid, and the list converters
	/// control how the match-field lists are edited there.
	/// </summary>
	[Serializable()]
	public abstract class AccountBase<T> : BaseImportTask<T> where T : BaseObject
	{
		/// <summary>
		/// Format string with two slots: {0} takes "customer" or "supplier" and {1} the account
		/// reference. It is used only when GetDepartmentReference returns -1.
		/// </summary>
		private const string DepartmentError = "Could not create/edit {0} '{1}' because an invalid department was provided.";

		#region Public

		/// <summary>
		/// Read only on the customer path, and only after a successful Update, because each
		/// delivery address is created against the already saved account reference.
		/// </summary>
		[Category("Account Settings"), DisplayName("Create Multiple Delivery Addresses"), Description("Support multiple delivery addresses on customers.")]
		public bool CreateMultipleDeliveryAddresses { get; set; }

		/// <summary>
		/// The constructor sets an empty list, so a new task starts with no match fields selected
		/// rather than a null list.
		/// </summary>
		[Category("Account Settings"), DisplayName("Match Accounts On"), Description("Select the fields to use when matching accounts in Sage. This is used when an account reference is not supplied in the import."), TypeConverter(typeof(MatchFieldsListTypeConverter))]
		public List<MatchFieldsEnum> MatchFields { get; set; }

		/// <summary>
		/// Passed unchanged to every CustomerHelper.CreateCustomerDeliveryAddress call; it is empty
		/// by default.
		/// </summary>
		[Category("Account Settings"), DisplayName("Match Delivery Addresses On"), Description("Select the fields to use when matching delivery addresses in Sage. This is used when the 'Create Multiple Delivery Addresses' setting is enabled."), TypeConverter(typeof(DeliveryAddressMatchFieldsListTypeConverter))]
		public List<DeliveryAddressMatchFieldsEnum> DeliveryAddressMatchFields { get; set; }

		#endregion Public

		#region Unused

		/// <summary>
		/// This option was never implemented
		/// </summary>
		[Browsable(false)]
		public Boolean AutoGenerateAccountReference { get; set; }

		/// <summary>
		/// This option was never implemented
		/// </summary>
		[Browsable(false)]
		public int AlphabeticLength { get; set; }

		/// <summary>
		/// This option was never implemented
		/// </summary>
		[Browsable(false)]
		public int NumericLength { get; set; }

		/// <summary>
		/// This option was never implemented
		/// </summary>
		[Browsable(false)]
		public GenerateAccountReferenceConventionTypeEnum AccountReferenceConvention { get; set; }

		/// <summary>
		/// This option was never implemented
		/// </summary>
		[Browsable(false)]
		public QuaberiaObject Mask { get; set; }

		#endregion Unused

		#region Constructors

		/// <summary>
		/// The dataType string goes straight to the base task. The body only sets defaults, so
		/// every settings object and list is non-null before the task is edited or used.
		/// </summary>
		public AccountBase(String dataType)
			: base(dataType)
		{
			// The base constructor body runs before any derived constructor body, so a derived
			// task can replace this default name.
			this.Name = "Base Account Task";

			// Upgrade may later replace this default object with one built from the older flat
			// settings.
			this.AutoGenerateAccountReferences = new ReferenceGenerationSettings();
			this.MatchFields = new List<MatchFieldsEnum>();
			this.DeliveryAddressMatchFields = new List<DeliveryAddressMatchFieldsEnum>();
		}

		#endregion Constructors

		#region Customers

		/// <summary>
		/// Looks up a SalesRecord by ACCOUNT_REF and returns it in Edit mode if found, or AddNew
		/// mode if not. Nothing is written until the caller sets fields and calls Update. Every
		/// failure, including a blank reference, is thrown as an exception rather than returned, so
		/// AddCustomer does not catch it and it reaches that method's caller.
		/// </summary>
		public SalesRecord CreateOrEditCustomer(ILog log, Customer customer, out Boolean existingRecord)
		{
			// Assigned first so the out value is false whenever no record is found.
			existingRecord = false;

			if (!String.IsNullOrWhiteSpace(customer.AccountReference))
			{
				SalesRecord sr = (SalesRecord)this.Company.Workspace.CreateObject("SalesRecord");
				// The key field has to be set before Find, because Find searches on the value held
				// in the record's fields.
				sr.Fields.Item("ACCOUNT_REF").Value = customer.AccountReference;
				// The result of Find alone decides between Edit and AddNew. A reference that is
				// not yet in the company therefore creates a new account.
				existingRecord = sr.Find(false);

				if (existingRecord)
				{
					if (!sr.Edit())
					{
						throw new Exception(String.Format("Unable to import customer - failed to place SDO into Edit mode: Id {0}", customer.Id));
					}
				}
				else
				{
					if (!sr.AddNew())
					{
						throw new Exception(String.Format("Unable to import customer - failed to place SDO into AddNew mode: Id {0}", customer.Id));
					}
				}

				return sr;
			}
			else
			{
				// AddCustomer tests the same blank-reference condition before calling here, so
				// this throw is reached only by other callers.
				throw new Exception(String.Format("Unable to import customer - No account reference was provided and it couldn't be auto generated. Please provide an account reference or amend the auto generation settings on the task: Id {0}", customer.Id));
			}
		}

		/// <summary>
		/// Returns true when the record was saved, or when an existing record is skipped because
		/// CreateOnly is set. It returns false after logging, and usually after adding an Error to
		/// customer.Errors. The record is opened before most validation, so a failure leaves it in
		/// Edit or AddNew mode without calling Update.
		/// </summary>
		public Boolean AddCustomer(ILog log, Customer customer, CurrencyCollection currencies)
		{
			// Only a warning: processing continues with an empty Id, which is then passed to the
			// Truth mapping calls below.
			if (string.IsNullOrEmpty(customer.Id))
			{
				log.Warning(string.Format("Customer.Id field not specified - may cause issues when matching invoices or orders.  Customer Name: '{0}'", customer.GetCompanyName()));
			}
			log.Info(string.Format("Processing Customer: {0}", customer.Id));

			if (!String.IsNullOrWhiteSpace(customer.AccountReference))
			{
				Boolean existingRecord;
				// Exceptions from Edit or AddNew failures propagate out of AddCustomer, since
				// nothing here catches them.
				var sr = this.CreateOrEditCustomer(log, customer, out existingRecord);

				//Record internal Id used to match existing customer if different from supplied account ref
				if (existingRecord)
				{
					// The two Truth calls take the reference and Id in opposite orders: the
					// existing-record call passes the reference before the Id, and the new-record
					// call passes the Id before the reference.
					Quaberia.Core.RunTime.Truth.UpsertWithInternalId(customer, customer.AccountReference, customer.Id, this.Parent.Id);
				}
				else
				{
					Quaberia.Core.RunTime.Truth.UpsertWithExternalId(customer, customer.Id, customer.AccountReference, this.Parent.Id);
				}

				if (existingRecord)
				{
					// Comparing with == true treats a null value the same as false. When it
					// returns true here, the Truth mapping above is already recorded, but no field
					// is written and Update is not called.
					if (customer.CreateOnly == true)
					{
						return true;
					}
				}

				// Checked after the record is opened. For example, -1 is rejected and 0 is
				// accepted.
				if (customer.CreditLimit < 0)
				{
					var message = "The credit limit cannot be negative";
					customer.Errors.Add(new Error { Name = "Validation", Description = message });
					log.Error(String.Format("Unable to import customer - {0}: Id {1}", message, customer.Id));

					return false;
				}

				// Written for new and existing records alike, so a record opened with AddNew
				// carries the reference it was searched by.
				sr.Fields.SetField("ACCOUNT_REF", customer.AccountReference);

				// A new record tests the blank name through GetCompanyName(), while the
				// existing-record branches test the CompanyName property directly. For an existing
				// record, null leaves the stored name alone and a blank string only logs a
				// warning.
				if (!existingRecord && String.IsNullOrWhiteSpace(customer.GetCompanyName()))
				{
					log.Error(String.Format("Unable to import customer - Company Name cannot be empty: Id {0}", customer.Id));
					customer.Errors.Add(new Error("Import Error", "The customer Company Name is empty"));
					return false;
				}
				else if (existingRecord && customer.CompanyName == null)
				{ // Skip field on update
				}
				else if (existingRecord && String.IsNullOrWhiteSpace(customer.CompanyName))
				{
					//The customer for some bizarre reason has a company name, but it's blank... this is invalid in SAGE 50 so skipping it with a warning
					this.Parent.Log.Warning(string.Format("The company name provided for Customer '{0}' is blank, it is not valid to have an empty company name in Sage 50, so this field will not be updated.",customer.AccountReference));
				}
				else
				{
					// The name is HTML-decoded before it is stored, so an entity such as &amp; is
					// saved as &.
					sr.Fields.SetField("NAME", System.Web.HttpUtility.HtmlDecode(customer.GetCompanyName()));
				}

				sr.Fields.SetField("CREDIT_LIMIT", customer.CreditLimit);
				sr.Fields.SetField("VAT_REG_NUMBER", customer.VatNumber);
				sr.Fields.SetField("SEND_INVOICES_ELECTRONICALLY", (customer.SendElectronicInvoice));
				sr.Fields.SetField("SEND_LETTERS_ELECTRONICALLY", (customer.SendElectronicLetter));

				// Written only above major version 21 and only when IsActive has a value. The flag
				// is stored inverted, so IsActive true writes INACTIVE_FLAG false.
				if (Company.MajorVersion > 21)
				{
					if(customer.IsActive != null)
						sr.Fields.SetField("INACTIVE_FLAG", !customer.IsActive);
				}
				
				//General customer details
				CustomerHelper.SetContactDetails(sr.Fields, customer.CustomerInvoiceAddress, Company.MajorVersion);

				// CustomerInvoiceAddress is dereferenced here without a null check, so every
				// imported customer must carry an invoice address.
				sr.Fields.SetField("WWW", customer.CustomerInvoiceAddress.Website);

				// The break after the first pass means only the first bank is written. An empty
				// Banks collection leaves the bank fields as they were.
				foreach (Bank bank in customer.Banks)
				{
					CustomerHelper.SetBankDetails(sr.Fields, bank);
					break;
				}

				// The default sales nominal is used only for a new record with no code. A blank
				// code on an existing record leaves its code as it is.
				if (String.IsNullOrWhiteSpace(customer.NominalCode) && !existingRecord)
				{
					// The setup value is stored back on the customer object, so the DEF_NOM_CODE
					// write further down picks it up.
					customer.NominalCode = GeneralHelper.GetSetupValue(Company.Workspace, "SALES_NOMINAL");
				}
				else if (!String.IsNullOrWhiteSpace(customer.NominalCode))
				{
					string reason = string.Empty;
					const bool isSales = false; // customer
					// A supplied code must pass IsValidNominal. On failure, LogError records the
					// reason and the method returns before Update.
					if (!GeneralHelper.IsValidNominal(Company.Workspace, customer.NominalCode, out reason, isSales))
					{
						this.LogError(customer, "Validation", reason);
						return false;
					}

					reason = null;
				}

				// A new record with no tax code takes SALES_TAXCODE from setup, but only if it
				// parses as an integer; otherwise TaxCode stays null. An existing record with no
				// tax code skips both branches, and DEF_TAX_CODE is then written from the null
				// TaxCode.
				if (customer.TaxCode == null && !existingRecord)
				{
					int taxCode;

					if (int.TryParse(GeneralHelper.GetSetupValue(Company.Workspace, "SALES_TAXCODE"), out taxCode))
					{
						customer.TaxCode = taxCode;
					}
				}
				else if (customer.TaxCode != null)
				{
					if (!GeneralHelper.IsValidTaxCode(customer.TaxCode.Value))
					{
						string reason = String.Format("The provided tax code {0} is not valid", customer.TaxCode.Value);
						this.LogError(customer, "Validation", reason);
						return false;
					}
				}

				// DepartmentInfo takes precedence over Department. If DepartmentInfo is present
				// but has neither a Reference nor a Name, DEPT_NUMBER is not written at all. With
				// only a Name, the name is resolved: if "Sales" matches a department whose NUMBER
				// is 3, Reference becomes 3 and DEPT_NUMBER is set to 3.
				if (customer.DepartmentInfo != null)
				{
					if (customer.DepartmentInfo.Reference != null || !string.IsNullOrEmpty(customer.DepartmentInfo.Name))
					{
						if (customer.DepartmentInfo.Reference == null && !string.IsNullOrEmpty(customer.DepartmentInfo.Name))
						{
							int reference = GetDepartmentReference(Company.Workspace, customer.DepartmentInfo.Name);

							if (reference >= 0)
							{
								customer.DepartmentInfo.Reference = reference;
							}
							else
							{
								// This failure is written to Parent.Log rather than the log
								// argument, and nothing is added to customer.Errors.
								this.Parent.Log.Error(string.Format(DepartmentError, "customer", customer.AccountReference));
								return false;
							}
						}

						sr.Fields.SetField("DEPT_NUMBER", customer.DepartmentInfo.Reference.Value);
					}
				}
				else
				{
					sr.Fields.SetField("DEPT_NUMBER", customer.Department);
				}

				sr.Fields.SetField("ACCOUNT_ON_HOLD", customer.AccountOnHold);
				sr.Fields.SetField("TERMS", customer.Terms);
				sr.Fields.SetField("TERMS_AGREED_FLAG", customer.TermsAgreed);
				sr.Fields.SetField("ACCOUNT_STATUS", customer.AccountStatus);
				sr.Fields.SetField("PRICE_LIST_REF", customer.PriceListReference);
				sr.Fields.SetField("ANALYSIS_1", customer.Analysis1);
				sr.Fields.SetField("ANALYSIS_2", customer.Analysis2);
				sr.Fields.SetField("ANALYSIS_3", customer.Analysis3);

				// The extra analysis fields are written only above major version 28. On older
				// versions Analysis4 to Analysis6 are ignored.
				if (Company.MajorVersion > 28)
				{
					sr.Fields.SetField("ANALYSIS_4", customer.Analysis4);
					sr.Fields.SetField("ANALYSIS_5", customer.Analysis5);
					sr.Fields.SetField("ANALYSIS_6", customer.Analysis6);
				}
				sr.Fields.SetField("OVERRIDE_PRODUCT_NOMINAL", customer.OverrideNominalCode);
				sr.Fields.SetField("OVERRIDE_PRODUCT_TAX", customer.OverrideTaxCode);
				sr.Fields.SetField("DEF_NOM_CODE", customer.NominalCode);
				sr.Fields.SetField("DEF_TAX_CODE", customer.TaxCode);
				sr.Fields.SetField("TRADE_CONTACT", customer.CustomerInvoiceAddress.TradeContact);
				sr.Fields.SetField("SETTLEMENT_DUE_DAYS", customer.SettlementDays);
				sr.Fields.SetField("SETTLEMENT_DISC_RATE", customer.SettlementDiscount);
				sr.Fields.SetField("PAYMENT_DUE_DAYS", customer.PaymentDays);
				sr.Fields.SetField("DISCOUNT_RATE", customer.FixedDiscount);

				// These three fields are gated at major version 20 and above for customers, while
				// the supplier path gates only PRIORITY_TRADER, and at a lower version.
				if (Company.MajorVersion > 19)
				{
					sr.Fields.SetField("PRIORITY_TRADER", customer.Priority);
					sr.Fields.SetField("CAN_APPLY_CHARGES", customer.ChargeCredit);
					sr.Fields.SetField("HOLD_MAIL", customer.RestrictMailing);
				}

				// Sage 50 UK 26
				if (Company.MajorVersion > 25)
				{
					// When PaymentDays is missing, the value is read back from the record's
					// PAYMENT_DUE_DAYS after the write above, and that value then has to pass the
					// range check.
					if (customer.PaymentDueFrom == PaymentDueFromEnum.DayOfTheMonth && !customer.PaymentDays.HasValue)
						customer.PaymentDays = sr.Fields.GetShort("PAYMENT_DUE_DAYS");

					// Lifted comparisons on a null value give false, so a null still fails the
					// check. For example, 0 or 32 is rejected and 15 is accepted.
					if (customer.PaymentDueFrom == PaymentDueFromEnum.DayOfTheMonth && !(customer.PaymentDays >= 1 && customer.PaymentDays <= 31))
					{
						this.LogError(customer, "Validation", "Payment Due must be between 1 and 31 when using the 'day of the month' Payment Due From option");
						return false;
					}
					// A null PaymentDueFrom writes an empty short?; otherwise the enum's
					// underlying value is written as a short.
					sr.Fields.SetField("PAYMENT_DUE_FROM", customer.PaymentDueFrom == null ? new short?() : (short)customer.PaymentDueFrom);
				}

				sr.Memo = customer.Memo;

				// Only AdjustLineDiscount and FixedWithTable with the letters "A" to "E" map to a
				// Sage value. Any other DiscountType, or any other table letter, leaves
				// discountType at 0, and 0 is still written. The string switch is case-sensitive,
				// so "a" also gives 0.
				if (customer.DiscountType != null)
				{
					int discountType = 0;

					switch (customer.DiscountType)
					{
						case DiscountType.AdjustLineDiscount:
							discountType = (int)WeltaFen.Sage50.Enums.SalesDataObject.DiscountType.AdjustLineDiscount;
							break;
						case DiscountType.FixedWithTable:
							switch (customer.DiscountTable)
							{
								case "A":
									discountType = (int)WeltaFen.Sage50.Enums.SalesDataObject.DiscountType.TableA;
									break;
								case "B":
									discountType = (int)WeltaFen.Sage50.Enums.SalesDataObject.DiscountType.TableB;
									break;
								case "C":
									discountType = (int)WeltaFen.Sage50.Enums.SalesDataObject.DiscountType.TableC;
									break;
								case "D":
									discountType = (int)WeltaFen.Sage50.Enums.SalesDataObject.DiscountType.TableD;
									break;
								case "E":
									discountType = (int)WeltaFen.Sage50.Enums.SalesDataObject.DiscountType.TableE;
									break;
							}
							break;
					}

					sr.Fields.SetField("DISCOUNT_TYPE", discountType);
				}

				// Currency and the opening date are set only on new records; an existing account
				// keeps its stored values.
				if (!existingRecord)
				{
					int currencyCode;

					if (!string.IsNullOrEmpty(customer.Currency))
					{
						if (!currencies.FindNumberByCode(customer.Currency, out currencyCode))
						{
							this.LogError(customer, "Import Error", String.Format("Couldn't find a currency with code {0}", customer.Currency));
							return false;
						}
					}
					else
					{
						// int.Parse throws if the SALES_CURRENCY setup value is not an integer,
						// and that exception leaves this method.
						currencyCode = int.Parse(GeneralHelper.GetSetupValue(Company.Workspace, "SALES_CURRENCY"));
					}

					sr.Fields.SetField("CURRENCY", currencyCode);
					// With no AccountOpened supplied, today's date is used with its time part
					// removed.
					sr.Fields.SetField("ACCOUNT_OPENED", customer.AccountOpened ?? DateTime.Now.Date);
				}

				// The single delivery address is written onto the account record itself, whatever
				// CreateMultipleDeliveryAddresses is set to.
				if (customer.CustomerDeliveryAddress != null)
				{
					CustomerHelper.SetDeliveryDetails(sr.Fields, customer.CustomerDeliveryAddress);
				}

				if (customer.CreditMemo != null)
				{
					sr.CreditMemo = customer.CreditMemo;
				}


				// && binds tighter than ||, so the fields are written above major version 27, or
				// at exactly 27 only when the record exposes an EORI_NUMBER field. A null EORI
				// number stays null through the ?. call.
				if (this.Company.MajorVersion > 27 || this.Company.MajorVersion == 27 && sr.Fields.LookupField("EORI_NUMBER") != null)
				{
					sr.Fields.SetField("EORI_NUMBER", customer.EoriNumber?.ToUpper());

					if (customer.Incoterms != null)
						sr.Fields.SetField("INCOTERMS", (int)customer.Incoterms.Value);
				}


				// Update is the step that saves the record. On failure, the engine's LastError
				// text is both logged and added to the customer's errors.
				if (!sr.Update())
				{
					log.Error(String.Format("Failed to insert customer: {0}. {1}", customer.AccountReference, this.Company.Engine.LastError.Text));

					customer.Errors.Add(new Error("Import Error", this.Company.Engine.LastError.Text));
					return false;
				}
				else
				{
					// Delivery address records are created only after the account exists. The
					// single CustomerDeliveryAddress goes first, then each entry of
					// DeliveryAddresses, all matched with DeliveryAddressMatchFields.
					if (CreateMultipleDeliveryAddresses)
					{
						if (customer.CustomerDeliveryAddress != null)
						{
							CustomerHelper.CreateCustomerDeliveryAddress(this.Company.Workspace, customer.AccountReference, customer.CustomerDeliveryAddress, this.DeliveryAddressMatchFields, log);
                        }

						if (customer.DeliveryAddresses != null && customer.DeliveryAddresses.Count > 0)
						{
							foreach (Contact deliveryAddress in customer.DeliveryAddresses)
							{
								CustomerHelper.CreateCustomerDeliveryAddress(this.Company.Workspace, customer.AccountReference, deliveryAddress, this.DeliveryAddressMatchFields, log);
							}
						}
					}
				}
			}
			else
			{
				// This branch is reached when AccountReference is null, empty or whitespace;
				// nothing is opened in Sage.
				log.Error(String.Format("Unable to import customer - No account reference was provided and it couldn't be auto generated. Please provide an account reference or amend the auto generation settings on the task: Id {0}", customer.Id));

				customer.Errors.Add(new Error("Import Error", "No account reference was provided and it couldn't be auto generated based on the task settings"));
				return false;
			}

			return true;
		}

		#endregion Customers

		#region Suppliers

		/// <summary>
		/// Unlike the customer version, a blank reference does not throw. It skips the lookup and
		/// opens a new record with AddNew, with no reference set.
		/// </summary>
		public PurchaseRecord CreateOrEditSupplier(Supplier supplier, out Boolean existingRecord)
		{
			existingRecord = false;
			PurchaseRecord pr = (PurchaseRecord)this.Company.Workspace.CreateObject("PurchaseRecord");

			if (!String.IsNullOrWhiteSpace(supplier.AccountReference))
			{
				pr.Fields.Item("ACCOUNT_REF").Value = supplier.AccountReference;

				//this will find based on Supplier_Id which will treat ids as externalIds
				existingRecord = pr.Find(false);

				if (existingRecord)
				{
					if (!pr.Edit())
					{
						throw new Exception(String.Format("Unable to import supplier - failed to place SDO into Edit mode: Id {0}", supplier.Id));
					}
				}
			}

			// This point is reached either when the lookup failed or when no reference was given;
			// both cases end in AddNew.
			if (!existingRecord)
			{
				if (!pr.AddNew())
				{
					throw new Exception(String.Format("Unable to import supplier - failed to place SDO into AddNew mode: Id {0}", supplier.Id));
				}
			}

			return pr;
		}

		/// <summary>
		/// Credit limit and nominal are validated before any record is opened. The record is then
		/// opened and the Truth mapping is written before the remaining field checks. Any later
		/// validation failure returns false with the record still in Edit or AddNew mode and no
		/// Update.
		/// </summary>
		public Boolean AddSupplier(Supplier supplier, CurrencyCollection currencies)
		{
			this.Parent.Log.Debug(string.Format("Processing Supplier: {0}", supplier.CompanyName));

			if (string.IsNullOrEmpty(supplier.Id))
			{
				this.Parent.Log.Warning(string.Format("Supplier.Id was not specified for supplier Name: '{0}'", supplier.CompanyName));
			}

			// Same rule as for customers, but applied before the record is opened. For example, -5
			// fails and 0 passes.
			if (supplier.CreditLimit < 0)
			{
				var message = "The credit limit cannot be negative";
				supplier.Errors.Add(new Error { Name = "Validation", Description = message });
				this.Parent.Log.Error(String.Format("Unable to import supplier - {0}: Id {1}", message, supplier.Id));

				return false;
			}

			//Check Nominal
			if (!string.IsNullOrEmpty(supplier.NominalCode))
			{
				// An empty or null nominal skips this validation entirely.
				string reason = string.Empty;
				const bool isSales = false;
				if (!GeneralHelper.IsValidNominal(this.Company.Workspace, supplier.NominalCode, out reason, isSales))
				{
					supplier.Errors.Add(new Error { Name = "Validation", Description = reason });
					this.Parent.Log.Error(String.Format("Unable to import supplier - {0}: Id {1}", reason, supplier.Id));
					return false;
				}
			}

			if (!string.IsNullOrWhiteSpace(supplier.AccountReference))
			{
				Boolean existingRecord;
				PurchaseRecord pr = CreateOrEditSupplier(supplier, out existingRecord);

				//record id use in order to map record
				Quaberia.Core.RunTime.Truth.InsertRecord(supplier, supplier.AccountReference, supplier.Id, this.Parent.Id);
				if (!string.IsNullOrEmpty(supplier.Id)) // This allows matching if an account reference has been changed
				{
					Quaberia.Core.RunTime.Truth.UpdateInternalId(supplier, supplier.Id, supplier.AccountReference, this.Parent.Id);
				}

				var fields = pr.Fields;

				// Only a null code takes the PURCHASE_NOMINAL default, and only on new records; an
				// empty string is kept and written as it is.
				if (!existingRecord && supplier.NominalCode == null)
				{
					supplier.NominalCode = GeneralHelper.GetSetupValue(Company.Workspace, "PURCHASE_NOMINAL");
				}

				fields.SetField("ACCOUNT_REF", supplier.AccountReference);

				// Same name rules as for customers: a new record needs a name, and an existing
				// record leaves its name unchanged on null and warns on blank.
				if (!existingRecord && String.IsNullOrWhiteSpace(supplier.GetCompanyName()))
				{
					this.Parent.Log.Error(String.Format("Unable to import supplier - Company Name cannot be empty: Id {0}", supplier.Id));
					supplier.Errors.Add(new Error("Import Error", "The supplier Company Name is empty"));
					return false;
				}
				else if (existingRecord && supplier.CompanyName == null)
				{ // Skip field on update
				}
				else if (existingRecord && String.IsNullOrWhiteSpace(supplier.CompanyName))
				{
					//The supplier for some bizarre reason has a company name, but it's blank... this is invalid in SAGE 50 so skipping it with a warning
					this.Parent.Log.Warning(string.Format("The company name provided for Supplier '{0}' is blank, it is not valid to have an empty company name in Sage 50, so this field will not be updated.", supplier.AccountReference));
				}
				else
				{
					fields.SetField("NAME", System.Web.HttpUtility.HtmlDecode(supplier.GetCompanyName()));
				}

				//General supplier details
				CustomerHelper.SetContactDetails(fields, supplier.SupplierInvoiceAddress, this.Company.MajorVersion);
				// SupplierInvoiceAddress has no null check before use, unlike the delivery
				// address.
				if (supplier.SupplierDeliveryAddress != null)
					CustomerHelper.SetDeliveryDetails(fields, supplier.SupplierDeliveryAddress);

				fields.SetField("WWW", supplier.SupplierInvoiceAddress.Website);
				fields.SetField("VAT_REG_NUMBER", supplier.VatNumber);
				fields.SetField("SEND_INVOICES_ELECTRONICALLY", supplier.SendElectronicInvoice);
				fields.SetField("SEND_LETTERS_ELECTRONICALLY", supplier.SendElectronicLetter);

				// INACTIVE_FLAG receives the inverse of the import value, and a null IsActive
				// leaves the field untouched. The gate is >= 21 here, while the customer path
				// uses > 21.
				if (Company.MajorVersion >= 21)
				{
					if (supplier.IsActive != null)
						fields.SetField("INACTIVE_FLAG", !supplier.IsActive);
				}

				fields.SetField("ANALYSIS_1", supplier.Analysis1);
				fields.SetField("ANALYSIS_2", supplier.Analysis2);
				fields.SetField("ANALYSIS_3", supplier.Analysis3);
				
				if (Company.MajorVersion > 28)
				{
					fields.SetField("ANALYSIS_4", supplier.Analysis4);
					fields.SetField("ANALYSIS_5", supplier.Analysis5);
					fields.SetField("ANALYSIS_6", supplier.Analysis6);
				}

				fields.SetField("DISCOUNT_RATE", supplier.FixedDiscount);
				fields.SetField("DEF_NOM_CODE", supplier.NominalCode);
				fields.SetField("OVERRIDE_PRODUCT_NOMINAL", supplier.OverrideNominalCode);

				// Mirrors the customer rule using PURCHASE_TAXCODE. A setup value that is not an
				// integer leaves TaxCode null.
				if (supplier.TaxCode == null && !existingRecord)
				{
					int taxCode;
					if (int.TryParse(GeneralHelper.GetSetupValue(Company.Workspace, "PURCHASE_TAXCODE"), out taxCode))
					{
						supplier.TaxCode = taxCode;
					}
				}
				else if (supplier.TaxCode != null)
				{
					if (!GeneralHelper.IsValidTaxCode(supplier.TaxCode.Value))
					{
						string reason = String.Format("The provided tax code {0} is not valid", supplier.TaxCode.Value);
						this.LogError(supplier, "Validation", reason);
						return false;
					}
				}

				fields.SetField("DEF_TAX_CODE", supplier.TaxCode);
				fields.SetField("OVERRIDE_PRODUCT_TAX", supplier.OverrideTaxCode);

				// Currency is written for new records only. An unknown code fails, and an empty
				// one falls back to PURCHASE_CURRENCY, whose int.Parse throws if it is not
				// numeric.
				if (!existingRecord)
				{
					int currencyCode;

					if (!string.IsNullOrEmpty(supplier.Currency))
					{
						if (!currencies.FindNumberByCode(supplier.Currency, out currencyCode))
						{
							this.LogError(supplier, "Import Error", String.Format("Couldn't find a currency with code {0}", supplier.Currency));
							return false;
						}
					}
					else
					{
						currencyCode = int.Parse(GeneralHelper.GetSetupValue(Company.Workspace, "PURCHASE_CURRENCY"));
					}

					fields.SetField("CURRENCY", currencyCode);
				}

				// Same precedence as for customers: DepartmentInfo wins over Department, and a
				// name-only entry is resolved through GetDepartmentReference, failing on -1.
				if (supplier.DepartmentInfo != null)
				{
					if (supplier.DepartmentInfo.Reference != null || !string.IsNullOrEmpty(supplier.DepartmentInfo.Name))
					{
						if (supplier.DepartmentInfo.Reference == null && !string.IsNullOrEmpty(supplier.DepartmentInfo.Name))
						{
							int reference = GetDepartmentReference(Company.Workspace, supplier.DepartmentInfo.Name);

							if (reference >= 0)
							{
								supplier.DepartmentInfo.Reference = reference;
							}
							else
							{
								this.Parent.Log.Error(string.Format(DepartmentError, "supplier", supplier.AccountReference));
								return false;
							}
						}

						fields.SetField("DEPT_NUMBER", supplier.DepartmentInfo.Reference.Value);
					}
				}
				else
				{
					fields.SetField("DEPT_NUMBER", supplier.Department);
				}

				fields.SetField("CREDIT_LIMIT", supplier.CreditLimit);
				fields.SetField("SETTLEMENT_DUE_DAYS", supplier.SettlementDays);
				fields.SetField("SETTLEMENT_DISC_RATE", supplier.SettlementDiscount);
				fields.SetField("PAYMENT_DUE_DAYS", supplier.PaymentDays);
				fields.SetField("TERMS", supplier.Terms);

				// PRIORITY_TRADER is gated at major version 18 and above for suppliers, while
				// CAN_APPLY_CHARGES and HOLD_MAIL below are written on every version.
				if (Company.MajorVersion > 17)
				{
					fields.SetField("PRIORITY_TRADER", supplier.Priority);
				}

				fields.SetField("ACCOUNT_STATUS", supplier.AccountStatus);

				// Sage 50 UK 26
				if (Company.MajorVersion > 25)
				{
					// Same day-of-month handling as for customers: a missing PaymentDays is read
					// back from the record and must fall in 1 to 31.
					if (supplier.PaymentDueFrom == PaymentDueFromEnum.DayOfTheMonth && !supplier.PaymentDays.HasValue)
						supplier.PaymentDays = fields.GetShort("PAYMENT_DUE_DAYS");

					if (supplier.PaymentDueFrom == PaymentDueFromEnum.DayOfTheMonth && !(supplier.PaymentDays >= 1 && supplier.PaymentDays <= 31))
					{
						this.LogError(supplier, "Validation", "Payment Due must be between 1 and 31 when using the 'day of the month' Payment Due From option");
						return false;
					}
					fields.SetField("PAYMENT_DUE_FROM", supplier.PaymentDueFrom == null ? new short?() : (short)supplier.PaymentDueFrom);
				}

				fields.SetField("CAN_APPLY_CHARGES", supplier.ChargeCredit);
				fields.SetField("HOLD_MAIL", supplier.RestrictMailing);
				fields.SetField("TERMS_AGREED_FLAG", supplier.TermsAgreed);

				// Only new records get today's date. An existing record with no AccountOpened
				// still has ACCOUNT_OPENED written from the null value.
				if (!existingRecord)
				{
					if (!supplier.AccountOpened.HasValue)
					{
						supplier.AccountOpened = DateTime.Now.Date;
					}
				}

				fields.SetField("ACCOUNT_OPENED", supplier.AccountOpened);

				pr.Memo = supplier.Memo;

				// Only the first bank is written; the loop breaks after one pass.
				foreach (Bank bank in supplier.Banks)
				{
					CustomerHelper.SetBankDetails(fields, bank);
					break;
				}

				// Same version and field-presence gate as the customer path, with the EORI number
				// upper-cased.
				if (this.Company.MajorVersion > 27 || this.Company.MajorVersion == 27 && pr.Fields.LookupField("EORI_NUMBER") != null)
				{
					pr.Fields.SetField("EORI_NUMBER", supplier.EoriNumber?.ToUpper());

					if (supplier.Incoterms != null)
						pr.Fields.SetField("INCOTERMS", (int)supplier.Incoterms.Value);
				}

				// Failure here logs the engine's LastError text and returns false; success falls
				// through to return true.
				if (!pr.Update())
				{
					this.Parent.Log.Error(String.Format("Failed to insert supplier: {0}. {1}", supplier.AccountReference, this.Company.Engine.LastError.Text));

					supplier.Errors.Add(new Error("Import Error", this.Company.Engine.LastError.Text));
					return false;
				}
			}
			else
			{
				this.Parent.Log.Error(String.Format("Unable to import supplier - No account reference was provided and it couldn't be auto generated. Please provide an account reference or amend the auto generation settings on the task: Id {0}", supplier.Id));

				supplier.Errors.Add(new Error("Import Error", "No account reference was provided and it couldn't be auto generated based on the task settings"));
				return false;
			}

			return true;
		}

		#endregion Suppliers

		#region Private

		/// <summary>
		/// Finds the key that matches the provided department name. 
		/// </summary>
		/// <param name="ws">An open workspace connection.</param>
		/// <param name="dept">A department name.</param>
		/// <returns>The Department reference number or -1 if the name could not be matched.</returns>
		int GetDepartmentReference(WorkSpace ws, string dept)
		{

			int key;
			// An empty or null name returns -1 without reading any department data.
			if (!string.IsNullOrEmpty(dept))
			{
				DepartmentData dd = (DepartmentData)ws.CreateObject("DepartmentData");
				Boolean found = false;

				// The loop reads records 1 to Count(). Setting i to n ends the loop with dd still
				// positioned on the matching record, which is why NUMBER is read after the loop.
				for (int n = dd.Count(), i = 1; i <= n; i++)
				{
					// Department records are read by 1-based position, up to the count reported by
					// Count().
					dd.Read(i);
					// The comparison ignores case, so "sales" matches a department named "Sales".
					// Because the loop stops on the first hit, the first matching record wins when
					// names repeat.
					if (string.Compare(dept, dd.Fields.GetString("NAME"), true) == 0)
					{
						found = true;
						i = n;
					}
				}
				if (found)
				{
					// NUMBER is read from whichever record the last Read left current, which is
					// the match.
					key = dd.Fields.GetInt("NUMBER");
					return key;
				}
			}
			return -1;
		}

		/// <summary>
		/// Fills only the blank parts of the given contacts from a stored sales account (isSales
		/// true) or purchase account (false). Address lines are copied as a block, and only when
		/// the contact reports no address; other details are filled one field at a time. If the
		/// account reference is not found, both contacts are left unchanged.
		/// </summary>
		protected void PopulateAddressesFromAccount(string accountReference, Boolean isSales, Contact invoiceAddress, Contact deliveryAddress)
		{
			// Declared dynamic so that Fields, Find and Load can be called the same way on either
			// record type chosen below.
			dynamic account = null;
			object field = null;

			if (isSales)
			{
				account = (SalesRecord)this.Company.Workspace.CreateObject("SalesRecord");
				field = "ACCOUNT_REF";
			}
			else
			{
				account = (PurchaseRecord)this.Company.Workspace.CreateObject("PurchaseRecord");
				field = "ACCOUNT_REF";
			}

			((Field)account.Fields.Item(ref field)).Value = accountReference;

			// When Find fails, nothing below runs and both contacts keep their incoming values.
			if (account.Find(false))
			{
				Fields fields = account.Fields;

				#region Invoice Address
				// The record's address lines map in order to Address1, Address2, Town, County and
				// Postcode, with the country taken from COUNTRY_CODE.
				if (!invoiceAddress.AddressProvided())
				{
					invoiceAddress.Address1 = fields.GetString("ADDRESS_1");
					invoiceAddress.Address2 = fields.GetString("ADDRESS_2");
					invoiceAddress.Town = fields.GetString("ADDRESS_3");
					invoiceAddress.County = fields.GetString("ADDRESS_4");
					invoiceAddress.Postcode = fields.GetString("ADDRESS_5");
					invoiceAddress.Country = fields.GetString("COUNTRY_CODE");
				}

				if (string.IsNullOrEmpty(invoiceAddress.Company))
				{
					invoiceAddress.Company = fields.GetString("NAME");
				}
				if (string.IsNullOrEmpty(invoiceAddress.Email))
				{
					invoiceAddress.Email = fields.GetString("E_MAIL");
				}
				if (string.IsNullOrEmpty(invoiceAddress.Fax))
				{
					invoiceAddress.Fax = fields.GetString("FAX");
				}
				if (string.IsNullOrEmpty(invoiceAddress.Mobile))
				{
					invoiceAddress.Mobile = fields.GetString("TELEPHONE_2");
				}
				if (string.IsNullOrEmpty(invoiceAddress.Telephone))
				{
					invoiceAddress.Telephone = fields.GetString("TELEPHONE");
				}
				if (string.IsNullOrEmpty(invoiceAddress.FullName))
				{
					invoiceAddress.FullName = fields.GetString("CONTACT_NAME");
				}
				if (string.IsNullOrEmpty(invoiceAddress.TradeContact))
				{
					invoiceAddress.TradeContact = fields.GetString("TRADE_CONTACT");
				}
				if (string.IsNullOrEmpty(invoiceAddress.Website))
				{
					invoiceAddress.Website = fields.GetString("WWW");
				}

				invoiceAddress.SetCompany(invoiceAddress.Company, invoiceAddress.FullName);
				#endregion Invoice Address

				#region Delivery Address
				// The delivery lookup runs if the address, Company, Fax, Telephone or FullName is
				// missing. A missing Email or Mobile alone does not trigger it.
				if (!deliveryAddress.AddressProvided() || String.IsNullOrEmpty(deliveryAddress.Company) || String.IsNullOrEmpty(deliveryAddress.Fax) || string.IsNullOrEmpty(deliveryAddress.Telephone) || string.IsNullOrEmpty(deliveryAddress.FullName))
				{
					dynamic address = null;

					Boolean found = false;
					Boolean delAddUpdated = false;

					if (isSales)
					{
						address = this.Company.Workspace.CreateObject("CustomerAddress");
					}
					else
					{
						address = this.Company.Workspace.CreateObject("SupplierAddress");
					}

					// Address records are loaded by position starting at 1, and the loop ends when
					// Load returns false for a position.
					int index = 1;
					object position = index;

					while (address.Load(ref accountReference, ref position))
					{
						// The first address record with AddressType 0 is used and the loop then
						// breaks, so any later records of that type are ignored.
						if ((address.AddressType == 0) && (!found || delAddUpdated))
						{
							if (!deliveryAddress.AddressProvided())
							{
								deliveryAddress.Address1 = address.AddressLine1;
								deliveryAddress.Address2 = address.AddressLine2;
								deliveryAddress.Town = address.AddressLine3;
								deliveryAddress.County = address.AddressLine4;
								deliveryAddress.Postcode = address.AddressLine5;

								// If assigning Country directly throws, for example because the
								// value cannot be converted to the property's type, the Code
								// member is used instead.
								try
								{
									deliveryAddress.Country = address.Country;
								}
								catch
								{
									deliveryAddress.Country = address.Country.Code;
								}
							}

							if (string.IsNullOrEmpty(deliveryAddress.Company))
							{
								deliveryAddress.Company = address.Name;
							}
							if (string.IsNullOrEmpty(deliveryAddress.Fax))
							{
								deliveryAddress.Fax = address.Fax;
							}
							if (string.IsNullOrEmpty(deliveryAddress.Telephone))
							{
								deliveryAddress.Telephone = address.Telephone;
							}
							if (string.IsNullOrEmpty(deliveryAddress.FullName))
							{
								deliveryAddress.FullName = address.Contact;
							}

							found = true;
							break;
						}

						// The position is boxed again on each pass, because Load takes it by ref
						// as an object.
						index++;
						position = index;
					}

					// With no matching address record, the account's own DEL_ fields are used
					// instead. This branch never fills Company, and FullName comes from the same
					// CONTACT_NAME field used for the invoice contact.
					if (!found)
					{
						if (!deliveryAddress.AddressProvided())
						{
							deliveryAddress.Address1 = fields.GetString("DEL_ADDRESS_1");
							deliveryAddress.Address2 = fields.GetString("DEL_ADDRESS_2");
							deliveryAddress.Town = fields.GetString("DEL_ADDRESS_3");
							deliveryAddress.County = fields.GetString("DEL_ADDRESS_4");
							deliveryAddress.Postcode = fields.GetString("DEL_ADDRESS_5");
						}

						if (string.IsNullOrEmpty(deliveryAddress.Fax))
						{
							deliveryAddress.Fax = fields.GetString("DEL_FAX");
						}
						if (string.IsNullOrEmpty(deliveryAddress.Telephone))
						{
							deliveryAddress.Telephone = fields.GetString("DEL_TELEPHONE");
						}
						if (string.IsNullOrEmpty(deliveryAddress.FullName))
						{
							deliveryAddress.FullName = fields.GetString("CONTACT_NAME");
						}
					}

					deliveryAddress.SetCompany(deliveryAddress.Company, deliveryAddress.FullName);
				}
				#endregion Delivery Address
			}
		}

		#endregion Private

		#region Deprecated
		/// <summary>
		/// Shown in the grid as an expandable group. It is created by the constructor and replaced
		/// by Upgrade for older serialized tasks.
		/// </summary>
		[Category("Account Settings"), DisplayName("Auto Generate References"), Description("Settings for auto generating account references"), TypeConverter(typeof(ExpandableObjectConverter))]
		public ReferenceGenerationSettings AutoGenerateAccountReferences { get; set; }

		/// <summary>
		/// When ShouldUpgrade reports that the serialized version needs the 1.6.16 step, the five
		/// older flat properties are copied into a new ReferenceGenerationSettings. That new object
		/// replaces whatever AutoGenerateAccountReferences held.
		/// </summary>
		public override void Upgrade(Version serializedVersion)
		{
			var v1p6p16 = new Version("1.6.16");

			if (ShouldUpgrade(serializedVersion, v1p6p16))
			{
				this.AutoGenerateAccountReferences = new ReferenceGenerationSettings
				{
					AutoGenerateAccountReference = this.AutoGenerateAccountReference,
					AlphabeticLength = this.AlphabeticLength,
					NumericLength = this.NumericLength,
					AccountReferenceConvention = this.AccountReferenceConvention,
					Mask = (string)this.Mask
				};

				serializedVersion = v1p6p16;
			}
		}
		#endregion
	}
}
