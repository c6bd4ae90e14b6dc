using Sage.Accounting;
using Sage.Accounting.Commercials;
using Sage.Accounting.NominalLedger;
using Sage.Accounting.PersistentObjects;
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.SystemManager;
using Sage.Accounting.TaxModule;
using Sage.Accounting.TradeLedger;
using Sage.Common.DataAccess;
using Sage.Accounting.Common;
using Sage.ObjectStore;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Objects;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V12.Helpers;
using CustomerHelper = WeltaFen.Sage200V12.Helpers.CustomerHelper;
using System.ComponentModel;
using Customer = WeltaFen.Objects.Customer;

namespace WeltaFen.Sage200V12
{
    public abstract class BaseAccountImportTask<T> : BaseImportTask<T>
        where T : BaseObject
    {
        #region Properties

        [Category("Account Settings")]
        [DisplayName("Match Accounts On")]
        [TypeConverter(typeof(WeltaFen.Sage200V10.Objects.MatchFieldsListTypeConverter))]
        [Description("Select the fields to use when matching customers in Sage. This is used when an Account Reference is not supplied in the import.")]
        public List<MatchFieldsEnum> MatchFields { get; set; }

        [Category("Account Settings")]
        [DisplayName("Auto Generate References")]
        [Description("Settings for auto generating account references")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ReferenceGenerationSettings AutoGenerateAccountReferences { get; set; }

        #endregion Properties

        #region Private Fields

        private CurrencyHelper _currencyHelper;
        private FinancialCurrency _baseCurrency;

        #endregion Private Fields

        #region Protected Fields

        protected bool _segmentedAddressesEnabled = false;
        protected bool _sageAutoGenerateCustomerReferencesEnabled = false;

        #endregion Protected Fields

        #region Constructor

        public BaseAccountImportTask(String dataType) : base(dataType)
        {
            MatchFields = new List<MatchFieldsEnum>();
            AutoGenerateAccountReferences = new ReferenceGenerationSettings();
        }

        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Must be called before ImportCustomer, since it relies on the currency
        /// helper, base currency and ledger flags loaded here.
        /// </summary>
        protected void Initialise()
        {
            //Validate reference generation settings
            string validationError;
            // Invalid reference generation settings stop the whole task before any record is
            // touched.
            if (!AutoGenerateAccountReferences.Validate(out validationError))
                throw new Exception(validationError);

            _currencyHelper = new CurrencyHelper();

            _baseCurrency = _currencyHelper.GetBaseCurrency();

            // The ledger-level auto generation flags are read once per run and passed to reference
            // lookup for every record.
            _sageAutoGenerateCustomerReferencesEnabled = ((TradeLedger)SalesLedgerFactory.Factory.Fetch()).GenerateAccountReference;
            _segmentedAddressesEnabled = SystemSettingFactory.Factory.Fetch().UseSegmentedAddress;
        }

        /// <summary>
        /// Resets all state loaded by Initialise, so Initialise must be called again before the
        /// next import.
        /// </summary>
        protected void Deinitialise()
        {
            _segmentedAddressesEnabled = false;
            _sageAutoGenerateCustomerReferencesEnabled = false;
            _currencyHelper = null;
            _baseCurrency = null;
        }

        /// <summary>
        /// Imports one customer and returns true only when every step succeeds; any unexpected
        /// exception is logged against the record and returns false. Earlier commits are not undone
        /// when a later step fails.
        /// </summary>
        protected bool ImportCustomer(Customer customer)
        {
            Sage.Accounting.SalesLedger.Customers soCustomerCollection = SalesModuleFactory.Factory.Fetch().Customers;
            bool isNew = false;

            try
            {
                #region Processing / Logging

                _log.Debug("Processing " + GetFriendlyCustomerIdentifier(customer), LogLevelEnum.Task);

                if (string.IsNullOrEmpty(customer.Id))
                    _log.Warning("An Id was not specified for the customer, account reference lookup by CustomerId in other tasks will not work. Customer Name: '" + customer.GetCompanyName() + "'");

                #endregion Processing / Logging

                customer.AccountReference = CustomerHelper.GetAccountReference(Company.MMSApp, Parent.Id, customer, AutoGenerateAccountReferences, MatchFields, _sageAutoGenerateCustomerReferencesEnabled, _log);

                //check whether the customer exists
                Sage.Accounting.SalesLedger.Customer soCustomer = CustomerHelper.GetCustomerByAccountRef(customer.AccountReference, soCustomerCollection);

                //if the customer is found but the account reference is empty
                if (soCustomer != null && string.IsNullOrEmpty(customer.AccountReference))
                {
                    // A match found for an empty reference is discarded so a fresh record is
                    // created instead; without this, an empty key could pick up an existing
                    // account and overwrite it.
                    soCustomer = null; //Don't allow the record to be read back in same transaction
                }

                //if the customer doesnt already exist, create a new one
                if (soCustomer == null)
                {
                    isNew = true;

                    //As Sage returns a reference when adding new, create a new record from scratch 
                    soCustomer = (Sage.Accounting.SalesLedger.Customer)soCustomerCollection.AddNew();

                    //if the reference is empty, and we are not auto generating
                    if (string.IsNullOrEmpty(customer.AccountReference)
                        && !soCustomer.AutoGeneratingAccountReference)
                    {
                        LogError(customer, "No account reference was specified in the XML and auto generate is switched off in both Quaberia and Sage 200.", "Import Error");
                        return false;
                    }

                    //as long as we are not auto generating, we can change the reference
                    if (!soCustomer.AutoGeneratingAccountReference)
                        soCustomer.Reference = customer.AccountReference;
                }
                else
                {
                    //if this is for creating only, exit early
                    if (customer.CreateOnly.HasValue && (bool)customer.CreateOnly)
                    {
                        var warningMessage = "The customer already exists in Sage, but was not updated due to the CreateOnly flag being set to true.";
                        customer.Errors.Add(new Error("Import Error", warningMessage));
                        _log.Warning("Unable to import customer with Id " + customer.Id + ": " + warningMessage);
                        return false;
                    }
                }

                // A new account needs a name, so a blank one stops the import before any commit;
                // this check uses GetCompanyName, which may differ from the raw CompanyName field.
                if (soCustomer.IsNew && string.IsNullOrWhiteSpace(customer.GetCompanyName()))
                {
                    LogError(customer, "The company name cannot be blank when creating a new customer in Sage.", "Import Error");
                    return false;
                }

                if (soCustomer.IsNew || customer.CompanyName != null)
                {
                    // On an existing account a blank name is skipped with a warning instead of
                    // failing, because the ledger treats the name as mandatory and would reject an
                    // empty value.
                    if (soCustomer.IsNew == false && string.IsNullOrWhiteSpace(customer.CompanyName))
                    {
                        LogWarning(customer, "The company name was not updated because the value provided is blank, and company name is a mandatory field in Sage");
                    }
                    else
                    {
                        GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.Name, value => soCustomer.Name = value, customer.GetCompanyName());
                    }
                }

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.ShortName, value => soCustomer.ShortName = value, customer.ShortName);

                if (customer.CreditLimit.HasValue)
                {
                    // Zero is accepted; a negative limit rejects the whole record before any
                    // commit.
                    if (customer.CreditLimit.Value >= 0)
                    {
                        soCustomer.CustomerAccount.CreditLimit = Convert.ToDecimal(customer.CreditLimit);
                    }
                    else
                    {
                        LogError(customer, "The credit limit cannot be negative.", "Import Error");
                        return false;
                    }
                }
                else //Always return the credit limit
                {
                    // Fields left empty on input are filled from the ledger, so the record passed
                    // back always carries the values actually in use.
                    customer.CreditLimit = (double)soCustomer.CustomerAccount.CreditLimit;
                }

                if (customer.AccountType.HasValue)
                    soCustomer.TradingAccount.TradingAccountType = (TradingAccountTypeEnum)customer.AccountType.Value;
                else //Always return the account type
                {
                    customer.AccountType = (AccountTypeEnum)soCustomer.TradingAccount.TradingAccountType;
                }

                if (customer.SettlementDiscount.HasValue)
                    soCustomer.EarlySettlementDiscountPercent = (decimal)customer.SettlementDiscount;
                else//Always return the settlement discount
                {
                    customer.SettlementDiscount = (double)soCustomer.EarlySettlementDiscountPercent;
                }

                if (customer.SettlementDays.HasValue)
                    soCustomer.EarlySettlementDiscountDays = (short)customer.SettlementDays;
                else//Always return the settlement days
                {
                    customer.SettlementDays = soCustomer.EarlySettlementDiscountDays;
                }

                if (customer.PaymentDays.HasValue)
                    soCustomer.PaymentTermsDays = (short)customer.PaymentDays;
                else//Always return the payment days
                {
                    customer.PaymentDays = soCustomer.PaymentTermsDays;
                }

                if (customer.PaymentBasis.HasValue)
                {
                    soCustomer.PaymentTermsBasis = (PaymentTermsBasis)((int)customer.PaymentBasis);
                }
                else//Always return the payment basis
                {
                    customer.PaymentBasis = (PaymentTermsBasis)((int)soCustomer.PaymentTermsBasis);
                }

                if (customer.AccountOnHold.HasValue)
                {
                    soCustomer.OnHold = customer.AccountOnHold.Value;
                }

                if (soCustomer.CreditInfo != null)
                {
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.CreditInfo.CreditReference, (value) => soCustomer.CreditInfo.CreditReference = value, customer.CreditReference);
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.CreditInfo.TradingTerms, (value) => soCustomer.CreditInfo.TradingTerms = value, customer.Terms);
                }

                //update terms agreed if different
                if (customer.TermsAgreed.HasValue)
                {
                    // TermsAgreed is only written when it changes; unlike the supplier path, an
                    // unset value is not filled back from the ledger.
                    if (customer.TermsAgreed.Value != soCustomer.CreditInfo.TermsAgreed)
                    {
                        soCustomer.CreditInfo.TermsAgreed = customer.TermsAgreed.Value;
                    }
                }

                if (customer.DiscountGroupReference != null)
                {
                    var soCustomerDiscountGroup = new PersistentCustomerDiscountGroups();

                    soCustomer.CustomerAccount.CustomerDiscountGroupDbKey = GeneralHelper.GetPersistentObjectDbKey(soCustomerDiscountGroup, customer.DiscountGroupReference, "Name");
                }

                //discount order value
                if (customer.OrderValueDiscountReference != null)
                {
                    var soOrderValueDiscount = new PersistentOrderValueDiscounts();

                    soCustomer.CustomerAccount.OrderValueDiscountDbKey = GeneralHelper.GetPersistentObjectDbKey(soOrderValueDiscount, customer.OrderValueDiscountReference, "Name");
                }

                //Create the reporting categories
                var givenNominalCodes = new ReportingCategory(customer.NominalCode, customer.CostCentre, customer.Department);
                var currentNominalCodes = new ReportingCategory(soCustomer.DefaultNominalAccountNumber, soCustomer.DefaultNominalCostCentre, soCustomer.DefaultNominalDepartment);

                //Get the nominal code
                var nominalCode = GeneralHelper.GetNominalCode(currentNominalCodes, null, givenNominalCodes);

                if (nominalCode != null)
                {
                    soCustomer.DefaultNominalCode = nominalCode.NominalSpecification;
                }

                //Update the Quaberia object
                customer.NominalCode = soCustomer.DefaultNominalCode.Reference;
                customer.CostCentre = soCustomer.DefaultNominalCode.CostCentre;
                customer.Department = soCustomer.DefaultNominalCode.Department;

                if (customer.OverrideTaxCode.HasValue && customer.OverrideTaxCode.Value != soCustomer.UseTaxCodeAsDefault)
                {
                    soCustomer.UseTaxCodeAsDefault = customer.OverrideTaxCode.Value;
                }

                // Currency is applied only to new accounts; on an existing account a supplied
                // currency is ignored, and the record's Currency field is not refreshed from the
                // ledger.
                if (isNew)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(customer.Currency))
                        {
                            var newCurrency = _currencyHelper.GetCurrencyByIsoCode(customer.Currency);

                            if (newCurrency != null)
                            {
                                soCustomer.CustomerAccount.Currency = newCurrency;
                            }
                            else
                            {
                                LogError(customer, "The currency '" + customer.Currency + "' was not found, please ensure that it exists in Sage", "Import Error");
                                return false;
                            }
                        }
                        //If a currency was not passed in, then use the base currency
                        else
                        {
                            //Must return the currency that is used in Sage
                            customer.Currency = _baseCurrency.CurrencyISOCode.Code;
                            soCustomer.CustomerAccount.Currency = _baseCurrency;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError(customer, ex, "Unable to set the currency to " + customer.Currency);
                    }
                    finally
                    {
                        // This runs even when the lookup above failed and was logged, so the
                        // caller always gets back the currency the account actually holds, not the
                        // requested code.
                        customer.Currency = soCustomer.CustomerAccount.Currency.CurrencyISOCode.Code;
                    }
                }

                try
                {
                    if (customer.TaxCode.HasValue)
                    {
                        var soTaxCode = GeneralHelper.GetTaxCode(customer.TaxCode.Value);

                        if (soTaxCode != null)
                        {
                            soCustomer.DefaultTaxCode = soTaxCode;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(customer, ex, string.Format("Unable to set the tax code to {0}", customer.TaxCode));
                }
                finally
                {
                    // Whether or not a tax code was supplied or found, the record is given back
                    // the code the account now holds; an unknown code leaves the existing default
                    // in place without logging an error.
                    customer.TaxCode = (int)soCustomer.DefaultTaxCode.Code;
                }

                //if months to keep transactions is set
                if (customer.KeepTransactionsFor.HasValue)
                {
                    soCustomer.MonthsToKeepTransactions = (short)customer.KeepTransactionsFor.Value;
                }
                else
                {
                    customer.KeepTransactionsFor = soCustomer.MonthsToKeepTransactions;
                }

                //Update the main company address
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainAddress.AddressLine1, value => soCustomer.MainAddress.AddressLine1 = value, customer.CustomerInvoiceAddress.Address1);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainAddress.AddressLine2, value => soCustomer.MainAddress.AddressLine2 = value, customer.CustomerInvoiceAddress.Address2);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainAddress.AddressLine3, value => soCustomer.MainAddress.AddressLine3 = value, customer.CustomerInvoiceAddress.Address3);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainAddress.PostCode, value => soCustomer.MainAddress.PostCode = value, customer.CustomerInvoiceAddress.Postcode);

                var soCountryCode = GeneralHelper.GetCountryCode(customer.CountryCode);

                if (soCountryCode != null)
                {
                    soCustomer.CountryCode = soCountryCode;
                }

                // The invoice address country takes precedence here and CountryCode is the
                // fallback, whereas the account-level country above uses CountryCode alone.
                var countryName = customer.CustomerInvoiceAddress.Country != null ? customer.CustomerInvoiceAddress.Country : customer.CountryCode;
                var countryCode = GeneralHelper.GetCountryCode(countryName);

                if (countryCode != null)
                {
                    soCustomer.MainAddress.CountryCode = countryCode;
                }

                if (_segmentedAddressesEnabled)
                {
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainAddress.City, value => soCustomer.MainAddress.City = value, customer.CustomerInvoiceAddress.Town);
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainAddress.County, value => soCustomer.MainAddress.County = value, customer.CustomerInvoiceAddress.County);

                    //must update the non segmented fields too
                    soCustomer.MainAddress.Country = soCustomer.MainAddress.CountryCode.Name;
                    soCustomer.MainAddress.AddressCountryCode = soCustomer.MainAddress.CountryCode;
                }
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainAddress.AddressLine4, value => soCustomer.MainAddress.AddressLine4 = value, customer.CustomerInvoiceAddress.Address4);

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainTelephoneAreaCode, value => soCustomer.MainTelephoneAreaCode = value, customer.CustomerInvoiceAddress.TelephoneAreaCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainTelephoneCountryCode, value => soCustomer.MainTelephoneCountryCode = value, customer.CustomerInvoiceAddress.TelephoneCountryCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainTelephoneSubscriberNumber, value => soCustomer.MainTelephoneSubscriberNumber = value, customer.CustomerInvoiceAddress.Telephone);

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainFaxAreaCode, value => soCustomer.MainFaxAreaCode = value, customer.CustomerInvoiceAddress.FaxAreaCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainFaxCountryCode, value => soCustomer.MainFaxCountryCode = value, customer.CustomerInvoiceAddress.FaxCountryCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainFaxSubscriberNumber, value => soCustomer.MainFaxSubscriberNumber = value, customer.CustomerInvoiceAddress.Fax);

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.MainWebSite, value => soCustomer.MainWebSite = value, customer.CustomerInvoiceAddress.Website);

                //Set the contact name
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactName, value => soCustomer.DefaultContact.ContactName = value, customer.Name);

                //Set the contact address with the same details as it is usually same
                //The main will be the registered company address and the contact will be the one the supplier is based in
                //We should not set a default contact before the post update as the default will not be saved.
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactAddress.AddressLine1, value => soCustomer.DefaultContact.ContactAddress.AddressLine1 = value, customer.CustomerInvoiceAddress.Address1);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactAddress.AddressLine2, value => soCustomer.DefaultContact.ContactAddress.AddressLine2 = value, customer.CustomerInvoiceAddress.Address2);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactAddress.AddressLine3, value => soCustomer.DefaultContact.ContactAddress.AddressLine3 = value, customer.CustomerInvoiceAddress.Address3);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactAddress.PostCode, value => soCustomer.DefaultContact.ContactAddress.PostCode = value, customer.CustomerInvoiceAddress.Postcode);
                // The contact address country always copies the account country, even when no
                // address lines were supplied.
                soCustomer.DefaultContact.ContactAddress.CountryCode = soCustomer.CountryCode;

                if (_segmentedAddressesEnabled)
                {
                    //set the segmented fields too
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactAddress.City, value => soCustomer.DefaultContact.ContactAddress.City = value, customer.CustomerInvoiceAddress.Town);
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactAddress.County, value => soCustomer.DefaultContact.ContactAddress.County = value, customer.CustomerInvoiceAddress.County);

                    //must SET the non segmented fields too
                    soCustomer.DefaultContact.ContactAddress.Country = soCustomer.DefaultContact.ContactAddress.CountryCode.Name;
                    soCustomer.DefaultContact.ContactAddress.AddressCountryCode = soCustomer.DefaultContact.ContactAddress.CountryCode;
                }

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.ContactAddress.AddressLine4, value => soCustomer.DefaultContact.ContactAddress.AddressLine4 = value, customer.CustomerInvoiceAddress.Address4);

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.FirstName, value => soCustomer.DefaultContact.FirstName = value, customer.CustomerInvoiceAddress.Forename);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.MiddleName, value => soCustomer.DefaultContact.MiddleName = value, customer.CustomerInvoiceAddress.Middlename);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.LastName, value => soCustomer.DefaultContact.LastName = value, customer.CustomerInvoiceAddress.Surname);

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultTelephone.Value, value => soCustomer.DefaultContact.DefaultTelephone.Value = value, customer.CustomerInvoiceAddress.Telephone);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultFax.Value, value => soCustomer.DefaultContact.DefaultFax.Value = value, customer.CustomerInvoiceAddress.Fax);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultMobile.Value, value => soCustomer.DefaultContact.DefaultMobile.Value = value, customer.CustomerInvoiceAddress.Mobile);

                //Detailed telephone components
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultTelephone.ValueAreaCode, value => soCustomer.DefaultContact.DefaultTelephone.ValueAreaCode = value, customer.CustomerInvoiceAddress.TelephoneAreaCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultTelephone.ValueCountryCode, value => soCustomer.DefaultContact.DefaultTelephone.ValueCountryCode = value, customer.CustomerInvoiceAddress.TelephoneCountryCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultTelephone.ValueSubscriberNumber, value => soCustomer.DefaultContact.DefaultTelephone.ValueSubscriberNumber = value, customer.CustomerInvoiceAddress.Telephone);

                //Detailed fax components
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultFax.ValueAreaCode, value => soCustomer.DefaultContact.DefaultFax.ValueAreaCode = value, customer.CustomerInvoiceAddress.FaxAreaCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultFax.ValueCountryCode, value => soCustomer.DefaultContact.DefaultFax.ValueCountryCode = value, customer.CustomerInvoiceAddress.FaxCountryCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultFax.ValueSubscriberNumber, value => soCustomer.DefaultContact.DefaultFax.ValueSubscriberNumber = value, customer.CustomerInvoiceAddress.Fax);

                //Detailed mobile components
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultMobile.ValueAreaCode, value => soCustomer.DefaultContact.DefaultMobile.ValueAreaCode = value, customer.CustomerInvoiceAddress.MobileAreaCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultMobile.ValueCountryCode, value => soCustomer.DefaultContact.DefaultMobile.ValueCountryCode = value, customer.CustomerInvoiceAddress.MobileCountryCode);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultMobile.ValueSubscriberNumber, value => soCustomer.DefaultContact.DefaultMobile.ValueSubscriberNumber = value, customer.CustomerInvoiceAddress.Mobile);

                //Miscellaneous property groups (non segmented)
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultEmail.Value, value => soCustomer.DefaultContact.DefaultEmail.Value = value, customer.CustomerInvoiceAddress.Email);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultMobile.Value, value => soCustomer.DefaultContact.DefaultMobile.Value = value, customer.CustomerInvoiceAddress.Mobile);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => soCustomer.DefaultContact.DefaultWebsite.Value, value => soCustomer.DefaultContact.DefaultWebsite.Value = value, customer.CustomerInvoiceAddress.Website);

                //The salutation is actually stored as an object, even in segmented
                soCustomer.DefaultContact.Salutation = CustomerHelper.GetSalutation(ValueHelper.InsertValue(customer.CustomerInvoiceAddress.Title, soCustomer.DefaultContact.Salutation.Code));

                // OrderPriority must be a single non-digit character and is stored in upper case;
                // for example "a" becomes "A", while "AB" or "3" are only warned about and left
                // unchanged.
                if (!string.IsNullOrWhiteSpace(customer.OrderPriority) && customer.OrderPriority.Length > 0)
                {
                    if (customer.OrderPriority.Length > 1)
                    {
                        string validationError = string.Format("Value provided for OrderPriority '{0}' is too long", customer.OrderPriority);
                        LogWarning(customer, validationError);
                    }
                    else if (Char.IsNumber(customer.OrderPriority[0]))
                    {
                        string validationError = string.Format("Value provided for OrderPriority '{0}' is invalid as a number was used", customer.OrderPriority);
                        LogWarning(customer, validationError);
                    }
                    else
                    {
                        soCustomer.OrderPriority = customer.OrderPriority.ToUpper();
                    }
                }

                if (customer.StatementProduction.HasValue)
                {
                    switch (customer.StatementProduction)
                    {
                        case StatementProductionEnum.Yes:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = StatementLayoutTypeEnum.Always;
                            break;

                        case StatementProductionEnum.No:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = StatementLayoutTypeEnum.Never;
                            break;

                        case StatementProductionEnum.OnInvoice:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = StatementLayoutTypeEnum.OnInvoice;
                            break;

                        case StatementProductionEnum.OnDemand:
                            soCustomer.CustomerStatementSettings.StatementLayoutType = StatementLayoutTypeEnum.OnDemand;
                            break;

                        // Any other value leaves the statement layout as it is.
                        default:
                            break;
                    }
                }

                GeneralHelper.SetFields(soCustomer, customer.CustomFields, _log);

                using (var tran = new PersistentObjectTransaction())
                {
                    // This is the first commit of the record, and the reference read back after it
                    // is the one the ledger assigned; when auto generation is on, that reference
                    // is not known until this point.
                    soCustomer.Update();
                    tran.Commit();

                    //Update the customer object
                    customer.AccountReference = soCustomer.Reference;

                    //Insert new record in the truth table
                    if (!string.IsNullOrEmpty(customer.Id))
                        RunTime.Truth.InsertRecord(customer, customer.AccountReference, customer.Id, Parent.Id);
                }

                //Do a check of the registration and see whether we can update it
                //See Error10741
                if (customer.VatNumber != null)
                {
                    // The VAT number is written only after the first commit, as a separate update,
                    // so that an Ex10741Exception raised by its validation cannot stop the account
                    // itself from being saved.
                    if (soCustomer.TaxRegistrationCode != customer.VatNumber)
                    {
                        try
                        {
                            soCustomer.TaxRegistrationCode = customer.VatNumber;
                            soCustomer.Update();
                        }
                        catch (Sage.Accounting.Exceptions.Ex10741Exception ex)
                        {
                            //Force the update without validation
                            soCustomer.UpdateNoValidation();

                            //Log a warning
                            LogWarning(customer, "Sage produced the following warning when setting the VAT number to '" + customer.VatNumber + "': " + ex.Message);
                        }
                    }
                }

                //Update the customer object - we need to do this outside of the above check as we may have failed to set it above
                customer.VatNumber = soCustomer.TaxRegistrationCode;

                #region Analysis Codes

                // Analysis codes are saved in their own transaction after the main commit, so a
                // failure here is reported after the account itself already exists.
                if (customer.AnalysisCodes != null && customer.AnalysisCodes.Count > 0)
                {
                    GeneralHelper.SetAnalysisCodes(soCustomer, customer.AnalysisCodes);

                    using (var ptran = new PersistentObjectTransaction())
                    {
                        soCustomer.Update();
                        ptran.Commit();
                    }
                }

                #endregion Analysis Codes

                #region Contacts

                if (customer.Contacts != null && customer.Contacts.Count > 0)
                {
                    // The record is read again after the earlier commits so that contact changes
                    // are applied to current state instead of a stale copy.
                    soCustomer.Read();

                    CustomerHelper.SetContactsOnCustomer(Parent.Id, customer.Contacts, ref soCustomer, _log);

                    using (var ptran = new PersistentObjectTransaction())
                    {
                        // IsDirty is forced so that Update persists changes made by the helper
                        // through the ref parameter, even if the object has not flagged them
                        // itself.
                        soCustomer.IsDirty = true;
                        soCustomer.Update();
                        ptran.Commit();
                    }
                }
                #endregion Contacts

                #region Additional Delivery Addresses

                if (customer.DeliveryAddresses != null && customer.DeliveryAddresses.Count > 0)
                {
                    // The record is read again before delivery addresses are applied, so changes
                    // from the contacts commit above are not overwritten.
                    soCustomer.Read();

                    if (!soCustomer.UseAdditionalDeliveryAddresses)
                        soCustomer.UseAdditionalDeliveryAddresses = true;

                    CustomerHelper.SetDeliveryAddressesOnCustomer(Parent.Id, customer.DeliveryAddresses, ref soCustomer, _log);

                    using (var ptran = new PersistentObjectTransaction())
                    {
                        // IsDirty is forced so that Update persists the delivery address changes.
                        soCustomer.IsDirty = true;
                        soCustomer.Update();
                        ptran.Commit();
                    }
                }
                #endregion Additional Delivery Addresses

                #region Price Band

                //To resolve the problem of the price band api throwing the error 'External components have changed the object since Connect Sage200 read it. Please fetch again.'
                //this will match up the translation of "WeltaFen.Sage200.Tasks.Customer"
                if (!string.IsNullOrEmpty(customer.PriceListReference))
                {
                    // The price band is set through the primary key and reference instead of the
                    // loaded object, which avoids the stale object error described above; it runs
                    // after every commit of soCustomer.
                    CustomerHelper.SetCustomerPriceBand(soCustomer.PrimaryKey.GetLong(), soCustomer.Reference, customer.PriceListReference);
                }

                #endregion Price Band

                #region Document layouts

                //Sales Invoice
                if (!string.IsNullOrEmpty(customer.InvoiceLayout))
                {
                    // Layouts are applied through the sales ledger account object and take no part
                    // in the commits above.
                    CustomerHelper.SetCustomerDocumentLayout(soCustomer.SLCustomerAccount, customer.InvoiceLayout, "Sales Invoice", _log);
                }

                //Sales Credit Note
                if (!string.IsNullOrEmpty(customer.CreditNoteLayout))
                {
                    CustomerHelper.SetCustomerDocumentLayout(soCustomer.SLCustomerAccount, customer.CreditNoteLayout, "Sales Credit Notes", _log);
                }

                #endregion Document layouts

                return true;
            }
            catch (Exception ex)
            {
                LogError(customer, ex);
                return false;
            }
        }

        #endregion Protected Methods

        #region Protected Logging Methods

        protected void LogError(Customer record, string errorMessage, string errorName = "Import Error")
        {
            _log.Error("Error processing " + GetFriendlyCustomerIdentifier(record) + ": " + errorMessage);
            record.Errors.Add(new Error(errorName, errorMessage));
        }

        protected void LogError(Customer record, Exception ex)
        {
            _log.Error("Error processing " + GetFriendlyCustomerIdentifier(record), ex);
            record.Errors.Add(new Error(ex.GetType().Name, ex.Message));
        }

        protected void LogError(Customer record, Exception ex, string errorMessage)
        {
            _log.Error("Error processing " + GetFriendlyCustomerIdentifier(record) + ": " + errorMessage, ex);
            record.Errors.Add(new Error(ex.GetType().Name, ex.Message));
        }

        /// <summary>
        /// Warnings go only to the log and are not added to the record's Errors list.
        /// </summary>
        protected void LogWarning(Customer record, string warningMessage)
        {
            _log.Warning("Issue processing " + GetFriendlyCustomerIdentifier(record) + ": " + warningMessage);
        }

        /// <summary>
        /// Picks the most useful label for log messages: account reference first, then company
        /// name, then Id, or just the type name if all are empty.
        /// </summary>
        protected virtual string GetFriendlyCustomerIdentifier(Customer record)
        {
            string friendlyIdentifier = record.GetType().GetFriendlyName();

            if (!String.IsNullOrEmpty(record.AccountReference))
                friendlyIdentifier += " with account reference " + record.AccountReference;
            else if (!String.IsNullOrEmpty(record.GetCompanyName()))
                friendlyIdentifier += " with company name '" + record.GetCompanyName() + "'";
            else if (!String.IsNullOrEmpty(record.Id))
                friendlyIdentifier += " with Id " + record.Id;

            return friendlyIdentifier;
        }

        #endregion Protected Logging Methods
    }
}
