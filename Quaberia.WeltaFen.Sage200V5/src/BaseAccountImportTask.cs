/*
 * Imports customer and supplier records into the Sage 200 sales and purchase ledgers. Each record
 * is matched to an existing Sage account by account reference, or a new account is created. The
 * import values are then applied field by field, and any field the import leaves empty is filled
 * back from Sage. Initialise must run before either import method, because it loads the currency
 * helper, the base currency and Sage's own auto-reference switches. Deinitialise clears that
 * state. Each record is saved in several separate transactions, and failures go to the log and to
 * the record's Errors list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Sage.Accounting.Common;
using WeltaFen.Objects;
using Quaberia.Core.RunTime;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Outputs;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.TradeLedger;
using Sage.Accounting.TaxModule;
using Sage.Accounting.NominalLedger;
using Sage.Accounting.PurchaseLedger;
using Sage.ObjectStore;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.Exceptions.Commercials;
using Sage.Common.DataAccess;
using WeltaFen.Sage200V5.Helpers;
using Quaberia.Core.Objects;
using Sage.Accounting.Exceptions.Ex10xxx;
using System.Data.SqlClient;
using WeltaFen.Sage200V5.Objects;
using Sage.Accounting.SystemManager;

namespace WeltaFen.Sage200V5
{
    /// <summary>
    /// Base class for import tasks that write trading accounts. The per-record methods return false
    /// instead of throwing, so a caller can carry on with the next record; the reason is left in
    /// the record's Errors list.
    /// </summary>
    public abstract class BaseAccountImportTask<T> : BaseImportTask<T> where T : BaseObject
    {
        protected bool _segmentedAddressesEnabled;
        protected bool _sageAutoGenerateCustomerReferencesEnabled;
        protected bool _sageAutoGenerateSupplierReferencesEnabled;
        private CurrencyHelper _currencyHelper;
        private FinancialCurrency _baseCurrency;

        /// <summary>
        /// Passed unchanged to the customer and supplier helpers that resolve an account reference,
        /// so the match rules live in those helpers.
        /// </summary>
        [Category("Account Settings")]
        [DisplayName("Match Accounts On")]
        [TypeConverter(typeof(MatchFieldsListTypeConverter))]
        [Description("Select the fields to use when matching customers in Sage. This is used when an Account Reference is not supplied in the import.")]
        public List<MatchFieldsEnum> MatchFields { get; set; }

        /// <summary>
        /// Checked in Initialise and then passed to the reference helpers; Initialise throws if the
        /// settings fail validation.
        /// </summary>
        [Category("Account Settings")]
        [DisplayName("Auto Generate References")]
        [Description("Settings for auto generating account references")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ReferenceGenerationSettings AutoGenerateAccountReferences { get; set; }

        /// <summary>
        /// Both settings are created here so they are never null when Initialise calls Validate or
        /// when they are passed to the reference helpers.
        /// </summary>
        public BaseAccountImportTask(string dataType)
            : base(dataType)
        {
            MatchFields = new List<MatchFieldsEnum>();
            AutoGenerateAccountReferences = new ReferenceGenerationSettings();
        }

        /// <summary>
        /// Must be called before ImportCustomer or ImportSupplier, since both read the currency
        /// helper, the base currency and the Sage auto-reference flags set here.
        /// </summary>
        protected void Initialise()
        {
            string autoGenerateAccountReferencesValidationMessage;

            // Invalid reference-generation settings stop the whole task before any record is
            // touched, rather than failing each record later.
            if (!AutoGenerateAccountReferences.Validate(out autoGenerateAccountReferencesValidationMessage, '?'))
            {
                throw new Exception(autoGenerateAccountReferencesValidationMessage);
            }
            // The base currency is fetched once here and reused for every new account that arrives
            // without a currency code.
            _currencyHelper = new CurrencyHelper();
            _baseCurrency = _currencyHelper.GetBaseCurrency();

            //Detect whether auto generate references is switched on in Sage 200
            _sageAutoGenerateCustomerReferencesEnabled = ((TradeLedger)Sage.Accounting.SalesLedger.SalesLedgerFactory.Factory.Fetch()).GenerateAccountReference;
            _sageAutoGenerateSupplierReferencesEnabled = ((TradeLedger)Sage.Accounting.PurchaseLedger.PurchaseLedgerFactory.Factory.Fetch()).GenerateAccountReference;
        }

        /// <summary>
        /// Returns the shared state to its defaults, so a later run has to call Initialise again
        /// before importing.
        /// </summary>
        protected void Deinitialise()
        {
            _segmentedAddressesEnabled = false;
            _sageAutoGenerateCustomerReferencesEnabled = false;
            _sageAutoGenerateSupplierReferencesEnabled = false;
            _currencyHelper = null;
            _baseCurrency = null;
        }

        /// <summary>
        /// Imports one customer into the Sales Ledger in this order: resolve the reference, find or
        /// create the Sage customer, map the fields, save, then do follow-up saves for the VAT
        /// number, analysis codes, contacts, delivery addresses, price band and document layouts.
        /// It returns true when the main save and all follow-up steps finish. It returns false on a
        /// validation stop or any exception, and the reason is then added to customer.Errors. Once
        /// the first save has committed, a later failure still returns false, but the changes
        /// already committed stay in Sage.
        /// </summary>
        protected bool ImportCustomer(WeltaFen.Objects.Customer customer)
        {
            try
            {
                // AddNew on this collection is how a new customer is created when no existing
                // account matches.
                var soCustomers = Sage.Accounting.SalesLedger.SalesModuleFactory.Factory.Fetch().Customers;
                var newSOCustomer = false;
                Parent.Log.Debug("Processing " + GetFriendlyCustomerIdentifier(customer), LogLevelEnum.Debug);

                // Without an Id, nothing is recorded in Truth after the save, so other tasks
                // cannot look up this customer's reference from its Id. The import still goes
                // ahead.
                if (string.IsNullOrEmpty(customer.Id))
                {
                    Parent.Log.Warning("An Id was not specified for the customer, account reference lookup by CustomerId in other tasks will not work. Customer Name: '" + customer.GetCompanyName() + "'");
                }

                // The helper may return an empty reference, for example when no match is found and
                // the reference is meant to come from Sage's own generator. The result is written
                // back onto the import record.
                customer.AccountReference = CustomerHelper.GetAccountReference(Company.MMSApp, Parent.Id, customer, this.AutoGenerateAccountReferences, MatchFields, _sageAutoGenerateCustomerReferencesEnabled, Parent.Log);
                Sage.Accounting.SalesLedger.Customer soCustomer = CustomerHelper.GetCustomerByAccountRef(customer.AccountReference, soCustomers);

                // An empty reference must never update an existing account. Whatever the lookup
                // returned is dropped, so an empty reference always leads to a new customer.
                if ((soCustomer != null) && String.IsNullOrEmpty(customer.AccountReference))
                {
                    soCustomer = null;
                }

                // A new customer takes its reference from the import only when Sage is not
                // generating one. When Sage generates it, any supplied reference is ignored and
                // the generated one is read back after the save.
                if (soCustomer == null)
                {
                    newSOCustomer = true;
                    soCustomer = (Sage.Accounting.SalesLedger.Customer)soCustomers.AddNew();

                    // With no reference and no Sage auto-generation, the new account could not be
                    // saved, so the record fails before any field is set.
                    if (string.IsNullOrEmpty(customer.AccountReference) && !soCustomer.AutoGeneratingAccountReference)
                    {
                        LogError(customer, "No account reference was specified in the XML and auto generate is switched off in both Quaberia and Sage 200.");
                        return false;
                    }
                    if (!soCustomer.AutoGeneratingAccountReference)
                    {
                        soCustomer.Reference = customer.AccountReference;
                    }
                }
                else if (customer.CreateOnly.HasValue)
                {
                    // CreateOnly set to true blocks updates to an account that already exists. The
                    // error is added straight to Errors with the name "Import Error", and the
                    // outcome is logged as a warning rather than an error.
                    if (customer.CreateOnly.Value == true)
                    {
                        string errorMessage = "The customer already exists in Sage, but was not updated due to the CreateOnly flag being set to true."; 
                        customer.Errors.Add(new WeltaFen.Objects.Error("Import Error", errorMessage));
                        Parent.Log.Warning("Unable to import customer with Id " + customer.Id + ": " + errorMessage);
                        return false;
                    }
                }

                // A new Sage customer needs a name, so a blank company name is fatal only when
                // creating. For an existing account the blank name is skipped with a warning just
                // below.
                if (soCustomer.IsNew && string.IsNullOrWhiteSpace(customer.GetCompanyName()))
                {
                    LogError(customer, "The company name cannot be blank when creating a new customer in Sage.");
                    return false;
                }

                // For an existing account the name changes only when CompanyName was supplied and
                // is not blank. A null CompanyName leaves the Sage name as it is without any
                // warning.
                if (soCustomer.IsNew || customer.CompanyName != null)
                {
                    if (!soCustomer.IsNew && string.IsNullOrWhiteSpace(customer.CompanyName))
                    {
                        LogWarning(customer, "The company name was not updated because the value provided is blank, and company name is a mandatory field in Sage");
                    }
                    else
                    {
                        GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.Name; }, value => { soCustomer.Name = value; }, customer.GetCompanyName());
                    }
                }
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.ShortName; }, value => { soCustomer.ShortName = value; }, customer.ShortName);

                // Zero is accepted as a credit limit. Any negative value fails the whole record
                // before anything is saved. An absent value is filled from Sage's current limit,
                // so the record reports the value in effect.
                if (customer.CreditLimit.HasValue)
                {
                    if (customer.CreditLimit.Value >= 0)
                    {
                        soCustomer.CustomerAccount.CreditLimit = Convert.ToDecimal(customer.CreditLimit);
                    }
                    else
                    {
                        LogError(customer, "The credit limit cannot be negative.");
                        return false;
                    }
                }
                else
                {
                    customer.CreditLimit = (double)soCustomer.CustomerAccount.CreditLimit;
                }

                // The settlement, payment and account-type fields below all follow the same
                // pattern. A supplied value overwrites Sage, and a missing one is copied back from
                // Sage into the import record, so the record ends up describing the saved account.
                if (customer.AccountType.HasValue)
                {
                    soCustomer.TradingAccount.TradingAccountType = customer.AccountType.Value;
                }
                else
                {
                    customer.AccountType = soCustomer.TradingAccount.TradingAccountType;
                }

                if (customer.SettlementDiscount.HasValue)
                {
                    soCustomer.EarlySettlementDiscountPercent = (decimal)customer.SettlementDiscount.Value;
                }
                else
                {
                    customer.SettlementDiscount = (double)soCustomer.EarlySettlementDiscountPercent;
                }

                if (customer.SettlementDays.HasValue)
                {
                    soCustomer.EarlySettlementDiscountDays = customer.SettlementDays.Value;
                }
                else
                {
                    customer.SettlementDays = soCustomer.EarlySettlementDiscountDays;
                }

                if (customer.PaymentDays.HasValue)
                {
                    soCustomer.PaymentTermsDays = customer.PaymentDays.Value;
                }
                else
                {
                    customer.PaymentDays = soCustomer.PaymentTermsDays;
                }

                if (customer.PaymentBasis.HasValue)
                {
                    soCustomer.PaymentTermsBasis = customer.PaymentBasis.Value;
                }
                else
                {
                    customer.PaymentBasis = soCustomer.PaymentTermsBasis;
                }

                // The on-hold flag is only written to Sage. When it is absent it is not filled
                // back, unlike the supplier path.
                if (customer.AccountOnHold.HasValue)
                {
                    soCustomer.OnHold = customer.AccountOnHold.Value;
                }

                // The credit reference and trading terms are only set when Sage supplies a
                // CreditInfo object. SetStringValueIfNotNullAndDifferent leaves the Sage value
                // untouched when the import value is null.
                if (soCustomer.CreditInfo != null)
                {
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.CreditInfo.CreditReference; }, value => { soCustomer.CreditInfo.CreditReference = value; }, customer.CreditReference);
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.CreditInfo.TradingTerms; }, value => { soCustomer.CreditInfo.TradingTerms = value; }, customer.Terms);
                }

                // The write is skipped when the value already matches, so an unchanged flag does
                // not touch the Sage property.
                if (customer.TermsAgreed.HasValue)
                {
                    if (customer.TermsAgreed.Value != soCustomer.CreditInfo.TermsAgreed)
                    {
                        soCustomer.CreditInfo.TermsAgreed = customer.TermsAgreed.Value;
                    }
                }

                // Discount groups and order value discounts are resolved by their Name field to a
                // database key, and that key is stored on the account rather than the name.
                if (customer.DiscountGroupReference != null)
                {
                    soCustomer.CustomerAccount.CustomerDiscountGroupDbKey = GeneralHelper.GetPersistentObjectDbKey(new Sage.Accounting.PersistentCustomerDiscountGroups(), customer.DiscountGroupReference, "Name");
                }

                if (customer.OrderValueDiscountReference != null)
                {
                    soCustomer.CustomerAccount.OrderValueDiscountDbKey = GeneralHelper.GetPersistentObjectDbKey(new Sage.Accounting.PersistentOrderValueDiscounts(), customer.OrderValueDiscountReference, "Name");
                }

                // GetNominalCode takes the account's current default category and the requested
                // category. When it returns null the default is left as it is. The next three
                // assignments then report the default actually in force back onto the record.
                ReportingCategory requestedCategory = new ReportingCategory(customer.NominalCode, customer.CostCentre, customer.Department);
                NominalCode nominalCode = GeneralHelper.GetNominalCode(new ReportingCategory(soCustomer.DefaultNominalAccountNumber, soCustomer.DefaultNominalCostCentre, soCustomer.DefaultNominalDepartment), null, requestedCategory);
                if (nominalCode != null)
                {
                    soCustomer.DefaultNominalCode = nominalCode.NominalSpecification;
                }
                customer.NominalCode = soCustomer.DefaultNominalCode.Reference;
                customer.CostCentre = soCustomer.DefaultNominalCode.CostCentre;
                customer.Department = soCustomer.DefaultNominalCode.Department;

                if (customer.OverrideTaxCode.HasValue)
                {
                    if (customer.OverrideTaxCode.Value != soCustomer.UseTaxCodeAsDefault)
                    {
                        soCustomer.UseTaxCodeAsDefault = customer.OverrideTaxCode.Value;
                    }
                }
                // Currency is set only on new accounts; for an existing account the import value
                // is ignored. An unknown ISO code fails the record. The finally block still runs
                // on that return, copying the account's current currency code back onto the
                // record.
                if (newSOCustomer)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(customer.Currency))
                        {
                            FinancialCurrency foundCurrency = _currencyHelper.GetCurrencyByIsoCode(customer.Currency);
                            if (foundCurrency != null)
                            {
                                soCustomer.CustomerAccount.Currency = foundCurrency;
                            }
                            else
                            {
                                LogError(customer, "The currency '" + customer.Currency + "' was not found, please ensure that it exists in Sage");
                                return false;
                            }
                        }
                        else
                        {
                            // With no currency supplied, the new account uses the base currency
                            // that Initialise loaded.
                            customer.Currency = _baseCurrency.CurrencyISOCode.Code;
                            soCustomer.CustomerAccount.Currency = _baseCurrency;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure while setting the currency is logged to Errors, but
                        // the import carries on with whatever currency the account already has.
                        LogError(customer, ex, "Unable to set the currency to " + customer.Currency);
                    }
                    finally
                    {
                        customer.Currency = soCustomer.CustomerAccount.Currency.CurrencyISOCode.Code;
                    }
                }

                try
                {
                    // An unknown tax code leaves Sage's default in place. Any exception here is
                    // logged and the import continues; the finally block then reports the code
                    // Sage actually holds.
                    if (customer.TaxCode.HasValue)
                    {

                        TaxCode foundTaxCode = GeneralHelper.GetTaxCode(customer.TaxCode.Value);

                        if (foundTaxCode != null)
                        {
                            soCustomer.DefaultTaxCode = foundTaxCode;
                        }
                    }

                }
                catch (Exception ex)
                {
                    LogError(customer, ex, $"Unable to set the tax code to {customer.TaxCode}");
                }
                finally
                {
                    //Can grab the actual tax code from Sage after setting
                    customer.TaxCode = soCustomer.DefaultTaxCode.Code;
                }

                if (customer.KeepTransactionsFor.HasValue)
                {
                    soCustomer.MonthsToKeepTransactions = (short)customer.KeepTransactionsFor.Value;
                }
                else
                {
                    customer.KeepTransactionsFor = soCustomer.MonthsToKeepTransactions;
                }

                // Address lines and postcode are copied from the invoice address only when
                // supplied, so null values keep the existing Sage text.
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.MainAddress.AddressLine1; }, value => { soCustomer.MainAddress.AddressLine1 = value; }, customer.CustomerInvoiceAddress.Address1);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.MainAddress.AddressLine2; }, value => { soCustomer.MainAddress.AddressLine2 = value; }, customer.CustomerInvoiceAddress.Address2);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.MainAddress.AddressLine3; }, value => { soCustomer.MainAddress.AddressLine3 = value; }, customer.CustomerInvoiceAddress.Address3);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.MainAddress.PostCode; }, value => { soCustomer.MainAddress.PostCode = value; }, customer.CustomerInvoiceAddress.Postcode);
                                
                // The account country comes from CountryCode. The main address prefers the invoice
                // address Country and falls back to CountryCode. A lookup returning null leaves
                // each value unchanged.
                CountryCode soCCode = GeneralHelper.GetCountryCode(customer.CountryCode);
                if (soCCode != null)
                {
                    soCustomer.CountryCode = soCCode;
                }

                CountryCode soAddCCode = GeneralHelper.GetCountryCode(customer.CustomerInvoiceAddress.Country != null ? customer.CustomerInvoiceAddress.Country : customer.CountryCode);
                if (soAddCCode != null)
                {
                    soCustomer.MainAddress.CountryCode = soAddCCode;
                }
                soCustomer.MainAddress.AddressLine4 = !string.IsNullOrEmpty(customer.CustomerInvoiceAddress.Town) ? customer.CustomerInvoiceAddress.Town : !string.IsNullOrEmpty(soCustomer.MainAddress.AddressLine4) ? soCustomer.MainAddress.AddressLine4 : string.Empty;

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.DefaultContact.ContactName; }, value => { soCustomer.DefaultContact.ContactName = value; }, customer.Name);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.DefaultContact.ContactAddress.AddressLine1; }, value => { soCustomer.DefaultContact.ContactAddress.AddressLine1 = value; }, customer.CustomerInvoiceAddress.Address1);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.DefaultContact.ContactAddress.AddressLine2; }, value => { soCustomer.DefaultContact.ContactAddress.AddressLine2 = value; }, customer.CustomerInvoiceAddress.Address2);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.DefaultContact.ContactAddress.AddressLine3; }, value => { soCustomer.DefaultContact.ContactAddress.AddressLine3 = value; }, customer.CustomerInvoiceAddress.Address3);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soCustomer.DefaultContact.ContactAddress.PostCode; }, value => { soCustomer.DefaultContact.ContactAddress.PostCode = value; }, customer.CustomerInvoiceAddress.Postcode);
                // The default contact's address copies the account fields just set, so it mirrors
                // the main address and the account country.
                soCustomer.DefaultContact.ContactAddress.CountryCode = soCustomer.CountryCode;

                string telephone = null;
                // Each number is joined from country code, area code and number with no
                // separators; for example "+44", "20" and "1234" become "+44201234". When all
                // three parts are null the value stays null.
                if (customer.CustomerInvoiceAddress.TelephoneCountryCode != null || customer.CustomerInvoiceAddress.TelephoneAreaCode != null || customer.CustomerInvoiceAddress.Telephone != null)
                {
                    telephone = string.Format("{0}{1}{2}", customer.CustomerInvoiceAddress.TelephoneCountryCode != null ? customer.CustomerInvoiceAddress.TelephoneCountryCode : string.Empty, customer.CustomerInvoiceAddress.TelephoneAreaCode != null ? customer.CustomerInvoiceAddress.TelephoneAreaCode : string.Empty, customer.CustomerInvoiceAddress.Telephone != null ? customer.CustomerInvoiceAddress.Telephone : string.Empty);
                }
                string mobile = null;
                if (customer.CustomerInvoiceAddress.MobileCountryCode != null || customer.CustomerInvoiceAddress.MobileAreaCode != null || customer.CustomerInvoiceAddress.Mobile != null)
                {
                    mobile = string.Format("{0}{1}{2}", customer.CustomerInvoiceAddress.MobileCountryCode != null ? customer.CustomerInvoiceAddress.MobileCountryCode : string.Empty, customer.CustomerInvoiceAddress.MobileAreaCode != null ? customer.CustomerInvoiceAddress.MobileAreaCode : string.Empty, customer.CustomerInvoiceAddress.Mobile != null ? customer.CustomerInvoiceAddress.Mobile : string.Empty);
                }
                string fax = null;
                if (customer.CustomerInvoiceAddress.FaxCountryCode != null || customer.CustomerInvoiceAddress.FaxAreaCode != null || customer.CustomerInvoiceAddress.Fax != null)
                {
                    fax = string.Format("{0}{1}{2}", customer.CustomerInvoiceAddress.FaxCountryCode != null ? customer.CustomerInvoiceAddress.FaxCountryCode : string.Empty, customer.CustomerInvoiceAddress.FaxAreaCode != null ? customer.CustomerInvoiceAddress.FaxAreaCode : string.Empty, customer.CustomerInvoiceAddress.Fax != null ? customer.CustomerInvoiceAddress.Fax : string.Empty);
                }

                // Each contact value is first offered to the existing list; when the helper
                // reports that it did not update anything, a new entry of that type is inserted on
                // the default contact.
                if (!CustomerHelper.UpdateContactValue(telephone, soCustomer.DefaultContact.Telephones))
                {
                    CustomerHelper.InsertContactValue(soCustomer.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Telephone, telephone);
                }

                if (!CustomerHelper.UpdateContactValue(mobile, soCustomer.DefaultContact.Mobiles))
                {
                    CustomerHelper.InsertContactValue(soCustomer.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Mobile, mobile);
                }

                if (!CustomerHelper.UpdateContactValue(fax, soCustomer.DefaultContact.Faxes))
                {
                    CustomerHelper.InsertContactValue(soCustomer.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Fax, fax);
                }

                if (!CustomerHelper.UpdateContactValue(customer.CustomerInvoiceAddress.Email, soCustomer.DefaultContact.Emails))
                {
                    CustomerHelper.InsertContactValue(soCustomer.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Email, customer.CustomerInvoiceAddress.Email);
                }

                if (!CustomerHelper.UpdateContactValue(customer.CustomerInvoiceAddress.Website, soCustomer.DefaultContact.Websites))
                {
                    CustomerHelper.InsertContactValue(soCustomer.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Website, customer.CustomerInvoiceAddress.Website);
                }

                soCustomer.DefaultContact.ContactAddress.AddressLine4 = !string.IsNullOrEmpty(soCustomer.MainAddress.AddressLine4) ? soCustomer.MainAddress.AddressLine4 : string.Empty;

                // Only a single non-digit character is accepted, and it is stored in upper case;
                // for example "b" becomes "B". Values such as "12" or "7" log a warning and leave
                // the priority unchanged.
                if(!string.IsNullOrWhiteSpace(customer.OrderPriority) && customer.OrderPriority.Length > 0)
                {
                    if(customer.OrderPriority.Length > 1)
                    {
                        var message = $@"Value provided for OrderPriority '{customer.OrderPriority}' is too long";
                        LogWarning(customer, message);
                    }
                    else
                    {

                        if (char.IsNumber(customer.OrderPriority[0]))
                        {
                            var message = $@"Value provided for OrderPriority '{customer.OrderPriority}' is invalid as a number was used";

                            LogWarning(customer, message);
                        }
                        else
                        {
                            soCustomer.OrderPriority = customer.OrderPriority.ToUpper();
                        }
                    }
                }

                // Each enum value maps to one Sage statement layout. A value not listed in the
                // switch leaves the layout unchanged.
                if (customer.StatementProduction.HasValue)
                {
                    switch (customer.StatementProduction.Value)
                    {
                        case StatementProductionEnum.AllowedForStatementsAndAutoPay:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = Sage.Accounting.StatementLayoutTypeEnum.StatementAndAutoPay;
                            break;
                        case StatementProductionEnum.AllowedForStatements:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = Sage.Accounting.StatementLayoutTypeEnum.Statement;
                            break;
                        case StatementProductionEnum.NotProduceStatements:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = Sage.Accounting.StatementLayoutTypeEnum.None;
                            break;
                        case StatementProductionEnum.AutoPayOnly:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = Sage.Accounting.StatementLayoutTypeEnum.AutoPay;
                            break;
                    }
                }

                // Custom fields are applied last, just before the first save.
                GeneralHelper.SetFields(soCustomer, customer.CustomFields, Parent.Log);

                // This first save is what creates a new account. Only after it commits is the
                // final reference known, and then Truth links the record's Id to that reference
                // under this task's parent.
                using (var transaction = new PersistentObjectTransaction())
                {
                    soCustomer.Update();
                    transaction.Commit();

                    customer.AccountReference = soCustomer.Reference; //Post save to retrieve the new account reference
                    if (!string.IsNullOrEmpty(customer.Id))
                    {
                        Truth.InsertRecord(customer, customer.AccountReference, customer.Id, Parent.Id);
                    }
                }

                // The VAT number is set after the main save in its own update. Sage's
                // Ex10741Exception is treated as a warning: the value is saved without validation
                // and the Sage message is logged.
                if (customer.VatNumber != null && soCustomer.TaxRegistrationCode != customer.VatNumber)
                {
                    try
                    {
                        soCustomer.TaxRegistrationCode = customer.VatNumber;
                        soCustomer.Update();
                    }
                    catch (Ex10741Exception ex)
                    {
                        soCustomer.UpdateNoValidation();
                        LogWarning(customer, $@"Sage produced the following warning when setting the VAT number to '{customer.VatNumber}': {ex.Message}");
                    }
                }

                // The record reports the registration code Sage holds, whether or not a new one
                // was supplied.
                customer.VatNumber = soCustomer.TaxRegistrationCode;

                // Analysis codes are saved in a separate transaction after the account exists.
                if (customer.AnalysisCodes != null && customer.AnalysisCodes.Count > 0)
                {
                    TraderHelper.SetAnalysisCodes(soCustomer, customer.AnalysisCodes);

                    using (var transaction = new PersistentObjectTransaction())
                    {
                        soCustomer.Update();
                        transaction.Commit();
                    }
                }

                if (customer.Contacts != null && customer.Contacts.Count > 0)
                {
                    // The customer is re-read from Sage before the contact helper runs, because
                    // the earlier updates have changed the saved state.
                    soCustomer.Read();

                    CustomerHelper.SetContactsOnCustomer(Parent.Id, customer.Contacts, ref soCustomer, _log);

                    using (var transaction = new PersistentObjectTransaction())
                    {
                        // Marking the object dirty makes Update write it even if the helper's
                        // changes were not tracked.
                        soCustomer.IsDirty = true;
                        soCustomer.Update();
                        transaction.Commit();
                    }
                }

                if (customer.DeliveryAddresses != null && customer.DeliveryAddresses.Count > 0)
                {
                    soCustomer.Read();

                    CustomerHelper.SetDeliveryAddressesOnCustomer(Parent.Id, customer.DeliveryAddresses, ref soCustomer, Parent.Log);

                    using (var transaction = new PersistentObjectTransaction())
                    {
                        soCustomer.IsDirty = true;
                        soCustomer.Update();
                        transaction.Commit();
                    }
                }

                //Assigns the price band when the import file contains a price band id (Sage Price list reference)
                if (!string.IsNullOrEmpty(customer.PriceListReference))
                {
                    // The price band is set from the saved customer's primary key and reference,
                    // so it has to run after the customer has been saved.
                    CustomerHelper.SetCustomerPriceBand(soCustomer.PrimaryKey.GetLong(), soCustomer.Reference, customer.PriceListReference);
                }

                if(!string.IsNullOrEmpty(customer.InvoiceLayout))
                {
                    // Invoice and credit note layouts use the same helper, told apart by the
                    // document type names passed in.
                    CustomerHelper.SetCustomerDocumentLayout(soCustomer.SLCustomerAccount, customer.InvoiceLayout, "Sales Invoice", _log);
                }

                if (!string.IsNullOrEmpty(customer.CreditNoteLayout))
                {
                    CustomerHelper.SetCustomerDocumentLayout(soCustomer.SLCustomerAccount, customer.CreditNoteLayout, "Sales Credit Notes", _log);
                }

                return true;
            }
            catch (Ex10483Exception ex)
            {
                // This Sage exception type gets extra detail from SageExceptionHelper in the
                // message; every other exception is recorded with its type name and message only.
                this.LogError(customer, ex, SageExceptionHelper.GetErrorDetailsFromException(ex));
                return false;
            }
            catch (Exception ex)
            {
                this.LogError(customer, ex);
                return false;
            }

        }

        /// <summary>
        /// Imports one supplier into the Purchase Ledger, following the same match, create, map and
        /// save sequence as ImportCustomer. Unlike the customer path, it has no CreateOnly check,
        /// and it also sets bank details and the payment group. The VAT number goes in before the
        /// main save, and there are no price band, delivery address or layout steps. Exceptions are
        /// caught in one place, which logs them and returns false.
        /// </summary>
        protected bool ImportSupplier(WeltaFen.Objects.Supplier supplier)
        {
            try
            {
                var soSuppliers = Sage.Accounting.PurchaseLedger.PurchaseModuleFactory.Factory.Fetch().Suppliers;
                var newSOSupplier = false;
                Parent.Log.Debug("Processing " + GetFriendlySupplierIdentifier(supplier), LogLevelEnum.Debug);

                if (string.IsNullOrEmpty(supplier.Id))
                {
                    Parent.Log.Warning("An Id was not specified for the supplier, account reference lookup by SupplierId in other tasks will not work. Supplier Name: '" + supplier.GetCompanyName() + "'");
                }

                // Unlike the customer call, no log is passed to the supplier helper.
                supplier.AccountReference = SupplierHelper.GetAccountReference(Company.MMSApp, Parent.Id, supplier, this.AutoGenerateAccountReferences, MatchFields, _sageAutoGenerateSupplierReferencesEnabled);
                Sage.Accounting.PurchaseLedger.Supplier soSupplier = SupplierHelper.GetSupplierByAccountRef(supplier.AccountReference, soSuppliers);

                // An empty reference discards any match, so it never updates an existing supplier.
                if ((soSupplier != null) && String.IsNullOrEmpty(supplier.AccountReference))
                {
                    soSupplier = null;
                }

                if (soSupplier == null)
                {
                    newSOSupplier = true;
                    soSupplier = (Sage.Accounting.PurchaseLedger.Supplier)soSuppliers.AddNew();

                    if (string.IsNullOrEmpty(supplier.AccountReference) && !soSupplier.AutoGeneratingAccountReference)
                    {
                        string errorMessage = string.Format("Unable to import supplier. No account reference specified or auto generate is switched off in Sage 200. Supplier Id: '{0}'", supplier.Id);
                        LogError(supplier, errorMessage);
                        return false;
                    }
                    if (!soSupplier.AutoGeneratingAccountReference)
                    {
                        soSupplier.Reference = supplier.AccountReference;
                    }
                }

                // Only the first bank in the list is used; the loop stops after one pass. A sort
                // code that is not exactly six characters parsing as an integer throws, and the
                // outer catch records it. For example, "123456" passes and "12-345" fails.
                if (supplier.Banks != null)
                {
                    foreach (Bank bank in supplier.Banks)
                    {
                        int sortCode;
                        if (bank.SortCode != null)
                        {
                            if (bank.SortCode.Length != 6 || !int.TryParse(bank.SortCode, out sortCode))
                            {
                                throw new Exception(string.Format("The provided bank sort code '{0}' is not valid, the bank sort code must be a 6 digit number", bank.SortCode ?? string.Empty));
                            }
                        }

                        GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.PrimaryBank.BankSortCode; }, value => { soSupplier.PrimaryBank.BankSortCode = value; }, bank.SortCode);
                        GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.PrimaryBank.BankAccountReference; }, value => { soSupplier.PrimaryBank.BankAccountReference = value; }, bank.AccountNumber);
                        GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.PrimaryBank.BankAccountName; }, value => { soSupplier.PrimaryBank.BankAccountName = value; }, bank.AccountName);
                        GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.PrimaryBank.PaymentReference; }, value => { soSupplier.PrimaryBank.PaymentReference = value; }, bank.BankPaymentReference);
                        break;
                    }
                }

                // The payment group is looked up by index when given, otherwise by description. If
                // no group is found, a warning is logged and the existing group is kept.
                if (supplier.PaymentGroup.HasValue || supplier.PaymentGroupDescription != null)
                {
                    PaymentGroup pg = SupplierHelper.GetPaymentGroup(supplier.PaymentGroup, supplier.PaymentGroupDescription);
                    if (pg != null)
                    {
                        soSupplier.SupplierPaymentGroup.PaymentGroup = pg;
                    }
                    else
                    {
                        LogWarning(supplier, string.Format("Failed to find a payment group with {0}", supplier.PaymentGroup.HasValue ? $@"group index {supplier.PaymentGroup.Value}" : $@"description '{supplier.PaymentGroupDescription}'"));
                    }
                }

                // A blank company name fails only for a new supplier; an existing one keeps its
                // name, with a warning when a blank value was supplied.
                if (soSupplier.IsNew && string.IsNullOrWhiteSpace(supplier.GetCompanyName()))
                {
                    LogError(supplier, "The company name cannot be blank when creating a new supplier in Sage.");
                    return false;
                }

                if (soSupplier.IsNew || supplier.CompanyName != null)
                {
                    if (!soSupplier.IsNew && string.IsNullOrWhiteSpace(supplier.CompanyName))
                    {
                        LogWarning(supplier, "The company name was not updated because the value provided is blank, and company name is a mandatory field in Sage");
                    }
                    else
                    {
                        GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.Name; }, value => { soSupplier.Name = value; }, supplier.GetCompanyName());
                    }
                }

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.ShortName; }, value => { soSupplier.ShortName = value; }, supplier.ShortName);

                // A negative credit limit fails the record, and an absent one is filled from Sage,
                // as for customers.
                if (supplier.CreditLimit.HasValue)
                {
                    if (supplier.CreditLimit.Value >= 0)
                    {
                        soSupplier.SupplierAccount.CreditLimit = Convert.ToDecimal(supplier.CreditLimit);
                    }
                    else
                    {
                        LogError(supplier, "The credit limit cannot be negative.");
                        return false;
                    }
                }
                else
                {
                    supplier.CreditLimit = (double)soSupplier.SupplierAccount.CreditLimit;
                }

                // Unlike the customer path, terms agreed and on-hold are copied back from Sage
                // when the import omits them.
                if (supplier.TermsAgreed.HasValue)
                {
                    if (supplier.TermsAgreed.Value != soSupplier.CreditInfo.TermsAgreed)
                    {
                        soSupplier.CreditInfo.TermsAgreed = supplier.TermsAgreed.Value;
                    }
                }
                else
                {
                    supplier.TermsAgreed = soSupplier.CreditInfo.TermsAgreed;
                }

                if (supplier.PaymentDays.HasValue)
                {
                    soSupplier.PaymentTermsDays = supplier.PaymentDays.Value;
                }
                else
                {
                    supplier.PaymentDays = soSupplier.PaymentTermsDays;
                }

                if (supplier.AccountOnHold.HasValue)
                {
                    soSupplier.OnHold = supplier.AccountOnHold.Value;
                }
                else
                {
                    supplier.AccountOnHold = soSupplier.OnHold;
                }

                // The months value is narrowed to short before it is assigned to Sage.
                if (supplier.KeepTransactionsFor.HasValue)
                {
                    soSupplier.MonthsToKeepTransactions = (short)supplier.KeepTransactionsFor.Value;
                }
                else
                {
                    supplier.KeepTransactionsFor = soSupplier.MonthsToKeepTransactions;
                }

                ReportingCategory requestedCategory = new ReportingCategory(supplier.NominalCode, supplier.CostCentre, supplier.Department);
                NominalCode nominalCode = GeneralHelper.GetNominalCode(new ReportingCategory(soSupplier.DefaultNominalAccountNumber, soSupplier.DefaultNominalCostCentre, soSupplier.DefaultNominalDepartment), null, requestedCategory);
                if (nominalCode != null)
                {
                    soSupplier.DefaultNominalCode = nominalCode.NominalSpecification;
                }



                // The record reports the nominal default in force after GetNominalCode, whether or
                // not it changed.
                supplier.NominalCode = soSupplier.DefaultNominalCode.Reference;
                supplier.CostCentre = soSupplier.DefaultNominalCode.CostCentre;
                supplier.Department = soSupplier.DefaultNominalCode.Department;

                // The VAT number is set before the main save, and a failure is only logged. The
                // supplier is still saved with its previous registration code.
                if (supplier.VatNumber != null && soSupplier.TaxRegistrationCode != supplier.VatNumber)
                {
                    try
                    {
                        soSupplier.TaxRegistrationCode = supplier.VatNumber;
                    }
                    catch (Exception ex)
                    {
                        LogError(supplier, ex, "Unable to set the vat number to " + supplier.VatNumber);
                    }
                }

                // As for customers, currency applies only to new suppliers. An unknown ISO code
                // fails the record after the finally block has reported the account's current
                // currency.
                if (newSOSupplier)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(supplier.Currency))
                        {
                            Sage.Accounting.SystemManager.FinancialCurrency foundCurrency = _currencyHelper.GetCurrencyByIsoCode(supplier.Currency);
                            if (foundCurrency != null)
                            {
                                soSupplier.SupplierAccount.Currency = foundCurrency;
                            }
                            else
                            {
                                LogError(supplier, "The currency '" + supplier.Currency + "' was not found, please ensure that it exists in Sage");
                                return false;
                            }
                        }
                        else
                        {
                            supplier.Currency = _baseCurrency.CurrencyISOCode.Code;
                            soSupplier.SupplierAccount.Currency = _baseCurrency;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError(supplier, ex, "Unable to set the currency to " + supplier.Currency);
                    }
                    finally
                    {
                        //Can grab the actual currency from Sage after setting
                        supplier.Currency = soSupplier.SupplierAccount.Currency.CurrencyISOCode.Code;
                    }
                }

                // An unknown tax code keeps Sage's default, and the finally block reports the code
                // in force.
                try
                {
                    if (supplier.TaxCode.HasValue)
                    {
                        Sage.Accounting.TaxModule.TaxCode foundTaxCode = GeneralHelper.GetTaxCode(supplier.TaxCode.Value);

                        if (foundTaxCode != null)
                        {
                            soSupplier.DefaultTaxCode = foundTaxCode;
                        }
                    }

                }
                catch (Exception ex)
                {
                    LogError(supplier, ex, $"Unable to set the tax code to {supplier.TaxCode}");
                }
                finally
                {
                    //Can grab the actual tax code from Sage after setting
                    supplier.TaxCode = soSupplier.DefaultTaxCode.Code;
                }

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.MainAddress.AddressLine1; }, value => { soSupplier.MainAddress.AddressLine1 = value; }, supplier.SupplierInvoiceAddress.Address1);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.MainAddress.AddressLine2; }, value => { soSupplier.MainAddress.AddressLine2 = value; }, supplier.SupplierInvoiceAddress.Address2);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.MainAddress.AddressLine3; }, value => { soSupplier.MainAddress.AddressLine3 = value; }, supplier.SupplierInvoiceAddress.Address3);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.MainAddress.PostCode; }, value => { soSupplier.MainAddress.PostCode = value; }, supplier.SupplierInvoiceAddress.Postcode);
                
                // The supplier prefers CountryCode over the invoice address Country, the reverse
                // of the customer path. The name is converted through CountryHelper.NameToCode,
                // and one result sets both the account and main address country.
                var supplierAddressCountry = Core.Helpers.CountryHelper.NameToCode(supplier.CountryCode != null ? supplier.CountryCode : supplier.SupplierInvoiceAddress.Country);
                if (!string.IsNullOrEmpty(supplierAddressCountry))
                {
                    soSupplier.CountryCode = soSupplier.MainAddress.CountryCode = GeneralHelper.GetCountryCode(supplierAddressCountry);
                }
                soSupplier.MainAddress.AddressLine4 = !string.IsNullOrEmpty(supplier.SupplierInvoiceAddress.Town) ? supplier.SupplierInvoiceAddress.Town : !string.IsNullOrEmpty(soSupplier.MainAddress.AddressLine4) ? soSupplier.MainAddress.AddressLine4 : string.Empty;

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.DefaultContact.ContactName; }, value => { soSupplier.DefaultContact.ContactName = value; }, supplier.Name);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.DefaultContact.ContactAddress.AddressLine1; }, value => { soSupplier.DefaultContact.ContactAddress.AddressLine1 = value; }, supplier.SupplierInvoiceAddress.Address1);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.DefaultContact.ContactAddress.AddressLine2; }, value => { soSupplier.DefaultContact.ContactAddress.AddressLine2 = value; }, supplier.SupplierInvoiceAddress.Address2);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.DefaultContact.ContactAddress.AddressLine3; }, value => { soSupplier.DefaultContact.ContactAddress.AddressLine3 = value; }, supplier.SupplierInvoiceAddress.Address3);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => { return soSupplier.DefaultContact.ContactAddress.PostCode; }, value => { soSupplier.DefaultContact.ContactAddress.PostCode = value; }, supplier.SupplierInvoiceAddress.Postcode);
                soSupplier.DefaultContact.ContactAddress.CountryCode = soSupplier.CountryCode;

                // Numbers are joined from country, area and local parts as in the customer path,
                // and stay null when all three parts are null.
                string telephone = null;
                if (supplier.SupplierInvoiceAddress.TelephoneCountryCode != null || supplier.SupplierInvoiceAddress.TelephoneAreaCode != null || supplier.SupplierInvoiceAddress.Telephone != null)
                {
                    telephone = string.Format("{0}{1}{2}", supplier.SupplierInvoiceAddress.TelephoneCountryCode != null ? supplier.SupplierInvoiceAddress.TelephoneCountryCode : string.Empty, supplier.SupplierInvoiceAddress.TelephoneAreaCode != null ? supplier.SupplierInvoiceAddress.TelephoneAreaCode : string.Empty, supplier.SupplierInvoiceAddress.Telephone != null ? supplier.SupplierInvoiceAddress.Telephone : string.Empty);
                }
                string mobile = null;
                if (supplier.SupplierInvoiceAddress.MobileCountryCode != null || supplier.SupplierInvoiceAddress.MobileAreaCode != null || supplier.SupplierInvoiceAddress.Mobile != null)
                {
                    mobile = string.Format("{0}{1}{2}", supplier.SupplierInvoiceAddress.MobileCountryCode != null ? supplier.SupplierInvoiceAddress.MobileCountryCode : string.Empty, supplier.SupplierInvoiceAddress.MobileAreaCode != null ? supplier.SupplierInvoiceAddress.MobileAreaCode : string.Empty, supplier.SupplierInvoiceAddress.Mobile != null ? supplier.SupplierInvoiceAddress.Mobile : string.Empty);
                }
                string fax = null;
                if (supplier.SupplierInvoiceAddress.FaxCountryCode != null || supplier.SupplierInvoiceAddress.FaxAreaCode != null || supplier.SupplierInvoiceAddress.Fax != null)
                {
                    fax = string.Format("{0}{1}{2}", supplier.SupplierInvoiceAddress.FaxCountryCode != null ? supplier.SupplierInvoiceAddress.FaxCountryCode : string.Empty, supplier.SupplierInvoiceAddress.FaxAreaCode != null ? supplier.SupplierInvoiceAddress.FaxAreaCode : string.Empty, supplier.SupplierInvoiceAddress.Fax != null ? supplier.SupplierInvoiceAddress.Fax : string.Empty);
                }

                // As with customers, a value the update helper does not place is inserted as a new
                // entry on the default contact.
                if (!SupplierHelper.UpdateContactValue(telephone, soSupplier.DefaultContact.Telephones))
                {
                    SupplierHelper.InsertContactValue(soSupplier.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Telephone, telephone);
                }

                if (!SupplierHelper.UpdateContactValue(mobile, soSupplier.DefaultContact.Mobiles))
                {
                    SupplierHelper.InsertContactValue(soSupplier.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Mobile, mobile);
                }

                if (!SupplierHelper.UpdateContactValue(fax, soSupplier.DefaultContact.Faxes))
                {
                    SupplierHelper.InsertContactValue(soSupplier.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Fax, fax);
                }

                if (!SupplierHelper.UpdateContactValue(supplier.SupplierInvoiceAddress.Email, soSupplier.DefaultContact.Emails))
                {
                    SupplierHelper.InsertContactValue(soSupplier.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Email, supplier.SupplierInvoiceAddress.Email);
                }

                if (!SupplierHelper.UpdateContactValue(supplier.SupplierInvoiceAddress.Website, soSupplier.DefaultContact.Websites))
                {
                    SupplierHelper.InsertContactValue(soSupplier.DefaultContact, Sage.Accounting.ContactNumberTypeEnum.Website, supplier.SupplierInvoiceAddress.Website);
                }

                soSupplier.DefaultContact.ContactAddress.AddressLine4 = !string.IsNullOrEmpty(soSupplier.MainAddress.AddressLine4) ? soSupplier.MainAddress.AddressLine4 : string.Empty;

                // The main save that creates a new supplier. The reference is read back after
                // commit and linked to the Id in Truth when an Id exists.
                using (var transaction = new PersistentObjectTransaction())
                {
                    soSupplier.Update();
                    transaction.Commit();

                    supplier.AccountReference = soSupplier.Reference;
                    if (!string.IsNullOrEmpty(supplier.Id))
                    {
                        Truth.InsertRecord(supplier, supplier.AccountReference, supplier.Id, Parent.Id);
                    }
                }

                // Analysis codes get their own transaction once the supplier exists.
                if (supplier.AnalysisCodes != null && supplier.AnalysisCodes.Count > 0)
                {
                    TraderHelper.SetAnalysisCodes(soSupplier, supplier.AnalysisCodes);

                    using (var transaction = new PersistentObjectTransaction())
                    {
                        soSupplier.Update();
                        transaction.Commit();
                    }
                }

                // Unlike the customer path, the supplier is not re-read before the contact helper
                // runs. IsDirty forces the update to write.
                if (supplier.Contacts != null && supplier.Contacts.Count > 0)
                {
                    SupplierHelper.SetContactsOnSupplier(supplier.Contacts, ref soSupplier);

                    using (var transaction = new PersistentObjectTransaction())
                    {
                        soSupplier.IsDirty = true;
                        soSupplier.Update();
                        transaction.Commit();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Every failure, including a bad sort code, ends here. It is recorded on the
                // supplier and the method falls through to return false.
                this.LogError(supplier, ex);
            }

            return false;
        }

        /// <summary>
        /// The Errors entry uses errorName, which defaults to "Import Error", and the message,
        /// while the log line names the record.
        /// </summary>
        protected void LogError(WeltaFen.Objects.Customer record, string errorMessage, string errorName = "Import Error")
        {
            _log.Error("Error processing " + GetFriendlyCustomerIdentifier(record) + ": " + errorMessage);
            record.Errors.Add(new WeltaFen.Objects.Error(errorName, errorMessage));
        }

        /// <summary>
        /// The Errors entry takes the exception's type name and message, and the full exception
        /// goes to the log.
        /// </summary>
        protected void LogError(WeltaFen.Objects.Customer record, Exception ex)
        {
            _log.Error("Error processing " + GetFriendlyCustomerIdentifier(record), ex);
            record.Errors.Add(new WeltaFen.Objects.Error(ex.GetType().Name, ex.Message));
        }

        /// <summary>
        /// The custom message goes only to the log line. The Errors entry still uses the
        /// exception's type name and message.
        /// </summary>
        protected void LogError(WeltaFen.Objects.Customer record, Exception ex, string errorMessage)
        {
            _log.Error("Error processing " + GetFriendlyCustomerIdentifier(record) + ": " + errorMessage, ex);
            record.Errors.Add(new WeltaFen.Objects.Error(ex.GetType().Name, ex.Message));
        }

        /// <summary>
        /// Warnings only go to the log and are not added to the record's Errors, so they do not
        /// mark the record as failed.
        /// </summary>
        protected void LogWarning(WeltaFen.Objects.Customer record, string warningMessage)
        {
            _log.Warning("Issue processing " + GetFriendlyCustomerIdentifier(record) + ": " + warningMessage);
        }

        /// <summary>
        /// Picks one identifier in this order: account reference, then company name, then Id. For
        /// example, with no reference and company "Acme Ltd", the text is the type's friendly name
        /// followed by " with company name 'Acme Ltd'". With none of the three, only the type name
        /// is returned.
        /// </summary>
        protected virtual string GetFriendlyCustomerIdentifier(WeltaFen.Objects.Customer record)
        {
            string retVal = record.GetType().GetFriendlyName();
            if (!string.IsNullOrEmpty(record.AccountReference))
            {
                retVal += " with account reference " + record.AccountReference;
            }
            else if (!string.IsNullOrEmpty(record.GetCompanyName()))
            {
                retVal += " with company name '" + record.GetCompanyName() + "'";
            }
            else if (!string.IsNullOrEmpty(record.Id))
            {
                retVal += " with Id " + record.Id;
            }
            return retVal;
        }

        /// <summary>
        /// Supplier twin of the customer LogError. The entry takes errorName, default "Import
        /// Error", and the message.
        /// </summary>
        protected void LogError(WeltaFen.Objects.Supplier record, string errorMessage, string errorName = "Import Error")
        {
            _log.Error("Error processing " + GetFriendlySupplierIdentifier(record) + ": " + errorMessage);
            record.Errors.Add(new WeltaFen.Objects.Error(errorName, errorMessage));
        }

        /// <summary>
        /// Records the exception's type name and message on the supplier.
        /// </summary>
        protected void LogError(WeltaFen.Objects.Supplier record, Exception ex)
        {
            _log.Error("Error processing " + GetFriendlySupplierIdentifier(record), ex);
            record.Errors.Add(new WeltaFen.Objects.Error(ex.GetType().Name, ex.Message));
        }

        /// <summary>
        /// The custom message is logged, but the Errors entry uses the exception's own type name
        /// and message.
        /// </summary>
        protected void LogError(WeltaFen.Objects.Supplier record, Exception ex, string errorMessage)
        {
            _log.Error("Error processing " + GetFriendlySupplierIdentifier(record) + ": " + errorMessage, ex);
            record.Errors.Add(new WeltaFen.Objects.Error(ex.GetType().Name, ex.Message));
        }

        /// <summary>
        /// Writes to the log only. Nothing is added to the supplier's Errors.
        /// </summary>
        protected void LogWarning(WeltaFen.Objects.Supplier record, string warningMessage)
        {
            _log.Warning("Issue processing " + GetFriendlySupplierIdentifier(record) + ": " + warningMessage);
        }

        /// <summary>
        /// Uses the same order as the customer version: reference, then company name, then Id, and
        /// otherwise the type name alone.
        /// </summary>
        protected virtual string GetFriendlySupplierIdentifier(WeltaFen.Objects.Supplier record)
        {
            string retVal = record.GetType().GetFriendlyName();
            if (!string.IsNullOrEmpty(record.AccountReference))
            {
                retVal += " with account reference " + record.AccountReference;
            }
            else if (!string.IsNullOrEmpty(record.GetCompanyName()))
            {
                retVal += " with company name '" + record.GetCompanyName() + "'";
            }
            else if (!string.IsNullOrEmpty(record.Id))
            {
                retVal += " with Id " + record.Id;
            }
            return retVal;
        }
    }
}
