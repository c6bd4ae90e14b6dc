/*
 * Imports customer records into Sage 200 Evolution by mapping each input Customer onto a
 * Pastel.Evolution.Customer. PreValidateSettings checks the code-generation settings, and
 * PreValidateRecord rejects records with uncoded delivery addresses. ProcessRecord resolves or
 * generates the account code and decides between updating and creating. It then applies plain,
 * lookup and custom fields through the SetField and SetLookupField helpers, saves, and copies the
 * resulting ID back onto the input. PostProcessRecord creates any missing delivery address codes
 * and attaches the input's delivery addresses to the Sage customer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageEvolutionV7.Helpers;
using Quaberia.ERP.SageEvolutionV7.Model;
using Quaberia.ERP.SageEvolutionV7.Objects;
using Quaberia.ERP.SageEvolutionV7.TypeConverters;

namespace Quaberia.ERP.SageEvolutionV7.Tasks
{
    /// <summary>
    /// A task for importing customers from XML.
    /// </summary>
    [Quaberia.Core.Attributes.Task("Import Customers", "Workflow")]
    [HelpLink("sage-200-evolution/import-customers.html")]
    public class ImportCustomers : BaseImportTask<Customer, Pastel.Evolution.Customer>
    {
        
        /// <summary>
        /// Gets or sets the settings for automatic code generation.
        /// </summary>
        /// <value>
        /// The code generation settings.
        /// </value>
        [Category("Import Settings")]
        [DisplayName("Auto Generate Codes")]
        [Description("Settings to control the automatic generation of codes for new records.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CodeGenerationSettings AutoGenerateCodes { get; set; }

        /// <summary>
        /// Gets or sets the fields to use when trying to find an existing customer based on the fields in the XML.
        /// </summary>
        /// <value>
        /// The fields to match customers on.
        /// </value>
        [Category("Import Settings")]
        [DisplayName("Match Customers On")]
        [Description("Select the fields to use to matching existing customers in Sage 200 Evolution. This will be used when a Code is not specified in the XML.")]
        [TypeConverter(typeof(MatchFieldsListTypeConverter))]
        public List<MatchFieldsEnum> MatchFields { get; set; }

        /// <summary>
        /// Fresh settings objects are created because PreValidateSettings and ProcessRecord
        /// dereference AutoGenerateCodes and pass MatchFields on, so a null value would fail there.
        /// </summary>
        public ImportCustomers() : base("customers")
        {
            Name = "Import Customers";
            AutoGenerateCodes = new CodeGenerationSettings();
            MatchFields = new List<MatchFieldsEnum>();
            PreventReprocessing = false;
        }

        /// <summary>
        /// Only the code generation settings are validated here. The error text produced by
        /// Validate is logged through the parent, and false is returned to mark the settings
        /// invalid.
        /// </summary>
        protected override bool PreValidateSettings()
        {
            string error;
            if (!AutoGenerateCodes.Validate(out error))
            {
                Parent.Log.Error(error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null or empty delivery address list passes. If any address has a null or empty Code,
        /// the whole record is rejected; for example, addresses coded "MAIN" and "" fail.
        /// PostProcessRecord relies on this because it looks up and keys each address by its code.
        /// </summary>
        protected override bool PreValidateRecord(Customer record)
        {
            if (record.DeliveryAddresses != null && record.DeliveryAddresses.Any(d => string.IsNullOrEmpty(d.Code)))
            {
            	LogError(record, $"A Code must be provided for each delivery address");
                return false;
            }

            return true;
        }

        protected override Pastel.Evolution.Customer ProcessRecord(Customer input)
        {
            // Based on the MatchFields setting, attempt to find an existing customer
            bool isNewRecord = false;

            Pastel.Evolution.Customer customer;
            // MatchCustomer receives the input, the match fields and the log. A true result means
            // input.Code is checked against Sage below. A false result leads either to a generated
            // code or to an exception.
            if (!CustomerHelper.MatchCustomer(input, MatchFields, Parent.Log))
            {
                // If no code is present based on the MatchFields setting, auto-generate a code if enabled
                if (AutoGenerateCodes.AutoGenerateCodes)
                {
                    // The alphabetic part is taken from the input according to the configured
                    // convention. It is combined with the configured alphabetic length, numeric
                    // length and mask to build the account reference, which overwrites input.Code.
                    input.Code = CustomerHelper.GenerateAccountReference(
                        CustomerHelper.GetAlphabeticCodeSegment(input, AutoGenerateCodes.CodeConvention),
                        AutoGenerateCodes.AlphabeticLength,
                        AutoGenerateCodes.NumericLength,
                        AutoGenerateCodes.Mask,
                        1);

                    // A generated code is always treated as a new customer, so no FindByCode check
                    // is made for it.
                    isNewRecord = true;
                }
                else
                {
                    // Thrown rather than logged, so nothing is saved for this record. The message
                    // names the ExternalId match and both settings involved.
                    throw new Exception("No Code was provided for the customer, it could not be determined based on ExternalId or the 'Match Customers On' setting, and the 'Auto Generate Codes' setting is disabled");
                }
            }
            else
            {
                // FindByCode returns -1 when no customer has this code. In that case a matched or
                // supplied code still produces a new customer with that code, and any other result
                // means the existing record is updated.
                isNewRecord = Pastel.Evolution.Customer.FindByCode(input.Code) == -1;
            }

            if (!isNewRecord)
            {
                Parent.Log.Debug("Updating existing customer '" + input.Code + "'");
                // Loads the existing customer by its code so the setters below change that record
                // in place.
                customer = new Pastel.Evolution.Customer(input.Code);

                // Currency is never changed on an existing customer: the stored currency code
                // overwrites input.Currency, so later readers of the input see what Sage kept.
                // When the customer has no currency, the input value stays as supplied but is not
                // applied.
                if (customer.Currency != null)
                {
                    input.Currency = new LookupByCodeObject
                    {
                        Code = customer.Currency.Code
                    };

                }
            }
            else
            {
                // A new customer gets only its code at construction; everything else is filled in
                // by the same setters used for updates.
                Parent.Log.Debug("Creating new customer '" + input.Code + "'");

                customer = new Pastel.Evolution.Customer
                {
                    Code = input.Code
                };

                // Currency is resolved only on creation, from its code to an ID through
                // Currency.FindByCode, and is assigned to CurrencyID. The explicit int type
                // argument matches that ID.
                SetLookupField<int>(input.Currency, l => Pastel.Evolution.Currency.FindByCode(l), v => customer.CurrencyID = v, "Currency");
            }

            // Each call passes the input value, a setter onto the Sage customer, a getter for its
            // current value, a write-back onto the input, and the field name. String fields are
            // assigned as they are.
            SetField(input.Description, v => customer.Description = v, () => customer.Description, v => input.Description = v, "Description");
            SetField(input.AccountDescription, v => customer.AccountDescription = v, () => customer.AccountDescription, v => input.AccountDescription = v, "AccountDescription");
            // Setters for value-type fields unwrap v.Value, which throws InvalidOperationException
            // if they are ever invoked with a null value.
            SetField(input.Active, v => customer.Active = v.Value, () => customer.Active, v => input.Active = v, "Active");
            SetField(input.Addressee, v => customer.Addressee = v, () => customer.Addressee, v => input.Addressee = v, "Addressee");
            SetField(input.AgeingMethod, v => customer.AgeingMethod = v.Value, () => customer.AgeingMethod, v => input.AgeingMethod = v, "AgeingMethod");
            SetField(input.AgentID, v => customer.AgentID = v.Value, () => customer.AgentID, v => input.AgentID = v, "AgentID");
            SetField(input.AutomaticDiscount, v => customer.AutomaticDiscount = v.Value, () => customer.AutomaticDiscount, v => input.AutomaticDiscount = v, "AutomaticDiscount");
            SetField(input.BankAccountNo, v => customer.BankAccountNo = v, () => customer.BankAccountNo, v => input.BankAccountNo = v, "BankAccountNo");
            SetField(input.BankAccountType, v => customer.BankAccountType = v.Value, () => customer.BankAccountType, v => input.BankAccountType = v, "BankAccountType");
            SetField(input.BankBranchCode, v => customer.BankBranchCode = v, () => customer.BankBranchCode, v => input.BankBranchCode = v, "BankBranchCode");
            SetField(input.BankReferenceNo, v => customer.BankReferenceNo = v, () => customer.BankReferenceNo, v => input.BankReferenceNo = v, "BankReferenceNo");
            SetField(input.CellPhone, v => customer.CellPhone = v, () => customer.CellPhone, v => input.CellPhone = v, "CellPhone");
            SetField(input.ChargeTax, v => customer.ChargeTax = v.Value, () => customer.ChargeTax, v => input.ChargeTax = v, "ChargeTax");
            SetField(input.CheckTerms, v => customer.CheckTerms = v.Value, () => customer.CheckTerms, v => input.CheckTerms = v, "CheckTerms");
            SetField(input.ContactPerson, v => customer.ContactPerson = v, () => customer.ContactPerson, v => input.ContactPerson = v, "ContactPerson");
            SetField(input.CreditLimit, v => customer.CreditLimit = v.Value, () => customer.CreditLimit, v => input.CreditLimit = v, "CreditLimit");
            SetField(input.DefaultIncidentTypeID, v => customer.DefaultIncidentTypeID = v.Value, () => customer.DefaultIncidentTypeID, v => input.DefaultIncidentTypeID = v, "DefaultIncidentTypeID");
            SetField(input.DeliverTo, v => customer.DeliverTo = v, () => customer.DeliverTo, v => input.DeliverTo = v, "DeliverTo");
            SetField(input.ElectronicDocumentAcceptance, v => customer.ElectronicDocumentAcceptance = v.Value, () => customer.ElectronicDocumentAcceptance, v => input.ElectronicDocumentAcceptance = v, "ElectronicDocumentAcceptance");
            SetField(input.EmailAddress, v => customer.EmailAddress = v, () => customer.EmailAddress, v => input.EmailAddress = v, "EmailAddress");
            SetField(input.EmailSourceDocument, v => customer.EmailSourceDocument = v.Value, () => customer.EmailSourceDocument, v => input.EmailSourceDocument = v, "EmailSourceDocument");
            SetField(input.EmailStatement, v => customer.EmailStatement = v.Value, () => customer.EmailStatement, v => input.EmailStatement = v, "EmailStatement");
            SetField(input.Fax, v => customer.Fax = v, () => customer.Fax, v => input.Fax = v, "Fax");
            SetField(input.IdNumber, v => customer.IDNumber = v, () => customer.IDNumber, v => input.IdNumber = v, "IdNumber");
            SetField(input.Initials, v => customer.Initials = v, () => customer.Initials, v => input.Initials = v, "Initials");
            SetField(input.InterestRate, v => customer.InterestRate = v.Value, () => customer.InterestRate, v => input.InterestRate = v, "InterestRate");
            SetField(input.IsCashDebtor, v => customer.IsCashDebtor = v.Value, () => customer.IsCashDebtor, v => input.IsCashDebtor = v, "IsCashDebtor");
            SetField(input.IsOnHold, v => customer.IsOnHold = v.Value, () => customer.IsOnHold, v => input.IsOnHold = v, "IsOnHold");
            // The null-conditional passes null for a missing address instead of throwing. The
            // write-back wraps the Sage address in a new Address for the input.
            SetField(input.PhysicalAddress?.ToSageAddress(), v => customer.PhysicalAddress = v, () => customer.PhysicalAddress, v => input.PhysicalAddress = new Address(v), "PhysicalAddress");
            SetField(input.PostalAddress?.ToSageAddress(), v => customer.PostalAddress = v, () => customer.PostalAddress, v => input.PostalAddress = new Address(v), "PostalAddress");
            SetField(input.PrintSourceDocument, v => customer.PrintSourceDocument = v.Value, () => customer.PrintSourceDocument, v => input.PrintSourceDocument = v, "PrintSourceDocument");
            SetField(input.PrintStatement, v => customer.PrintStatement = v.Value, () => customer.PrintStatement, v => input.PrintStatement = v, "PrintStatement");
            SetField(input.PromptTaxNumber, v => customer.PromptTaxNumber = v.Value, () => customer.PromptTaxNumber, v => input.PromptTaxNumber = v, "PromptTaxNumber");
            SetField(input.Registration, v => customer.Registration = v, () => customer.Registration, v => input.Registration = v, "Registration");
            SetField(input.SettlementDiscount, v => customer.SettlementDiscount = v.Value, () => customer.SettlementDiscount, v => input.SettlementDiscount = v, "SettlementDiscount");
            SetField(input.StatementZipPassword, v => customer.StatementZipPassword = v, () => customer.StatementZipPassword, v => input.StatementZipPassword = v, "StatementZipPassword");
            SetField(input.TaxNumber, v => customer.TaxNumber = v, () => customer.TaxNumber, v => input.TaxNumber = v, "TaxNumber");
            SetField(input.Telephone, v => customer.Telephone = v, () => customer.Telephone, v => input.Telephone = v, "Telephone");
            SetField(input.Telephone2, v => customer.Telephone2 = v, () => customer.Telephone2, v => input.Telephone2 = v, "Telephone2");
            SetField(input.Title, v => customer.Title = v, () => customer.Title, v => input.Title = v, "Title");
            SetField(input.UseEmail, v => customer.UseEmail = v.Value, () => customer.UseEmail, v => input.UseEmail = v, "UseEmail");
            SetField(input.Webpage, v => customer.Webpage = v, () => customer.Webpage, v => input.Webpage = v, "Webpage");
            // Lookup values are resolved to Sage records here. Most lookups return an ID, which is
            // assigned to the matching ID property of the customer.
            SetLookupField(input.Area, l => Pastel.Evolution.Area.FindByCode(l), v => customer.AreaID = v, "Area");
            // Bank, and DefaultPriceList below, are found by name rather than by code.
            SetLookupField(input.Bank, l => Pastel.Evolution.Bank.FindByName(l), v => customer.BankID = v, "Bank");
            SetLookupField(input.Branch, l => Pastel.Evolution.Branch.FindByCode(l), v => customer.BranchID = v, "Branch");
            SetLookupField(input.DefaultPriceList, l => Pastel.Evolution.PriceList.FindByName(l), v => customer.DefaultPriceListID = v, "DefaultPriceList");
            // Settlement terms, and the main account below, use GetByCode and assign the returned
            // object rather than an ID.
            SetLookupField(input.DefaultSettlementTerms, l => Pastel.Evolution.SettlementTerms.GetByCode(l), v => customer.DefaultSettlementTerms = v, "DefaultSettlementTerms");
            SetLookupField(input.DefaultTaxRate, l => Pastel.Evolution.TaxRate.FindByCode(l), v => customer.DefaultTaxRateID = v, "DefaultTaxRate");
            SetLookupField(input.Group, l => Pastel.Evolution.CustomerGroup.FindByCode(l), v => customer.GroupID = v, "Group");
            SetLookupField(input.MainAccount, l => Pastel.Evolution.Customer.GetByCode(l), v => customer.MainAccount = v, "MainAccount");
            SetLookupField(input.SalesRepresentative, l => Pastel.Evolution.SalesRepresentative.FindByCode(l), v => customer.SalesRepID = v, "SalesRepresentative");

            // User-defined fields are copied onto the customer before Save so they are stored by
            // the same save.
            CustomFieldHelper.SetCustomFields(customer.UserFields, input, Parent.Log);

            // Save runs only after every field has been set. The ID is read afterwards so that a
            // newly created customer's ID is copied onto the input; the Sage customer itself is
            // returned.
            customer.Save();

            // Copy the ID so we can pass it on if required
            input.Id = customer.ID;

            return customer;
        }

        /// <summary>
        /// Takes the input and a Sage customer, and does nothing when the input has no delivery
        /// addresses.
        /// </summary>
        protected override void PostProcessRecord(Customer input, Pastel.Evolution.Customer customer)
        {
            if (input.DeliveryAddresses != null && input.DeliveryAddresses.Count > 0)
            {
                foreach (DeliveryAddress address in input.DeliveryAddresses)
                {
                    // FindByCode returns -1 when the delivery address code is unknown. The code
                    // record is then created with the input's description and saved before the
                    // address uses it.
                    if (Pastel.Evolution.DeliveryAddressCode.FindByCode(address.Code) == -1)
                    {
                        Pastel.Evolution.DeliveryAddressCode adCode = new Pastel.Evolution.DeliveryAddressCode()
                        {
                            Code = address.Code,
                            Description = address.Description
                        };
                        adCode.Save();
                    }

                    // Each address is converted to the Sage format and added to the customer's
                    // collection under its code; this happens whether the code already existed or
                    // was just created.
                    customer.DeliveryAddresses.Add(address.Code, address.ToSageAddress());
                }
            }
        }
    }
}
