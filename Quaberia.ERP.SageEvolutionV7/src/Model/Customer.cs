using System;
using System.Collections.Generic;
using Quaberia.ERP.SageEvolutionV7.Interface;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    /// <summary>
    /// Customer Object
    /// </summary>
    [Serializable]
    public class Customer : BaseSageEvolutionObject, ICustomFieldObject
    {
        /// <summary>
        /// Debtors Code
        /// </summary>
        public override string InternalId => Code;
        /// <summary>
        /// Account Description. This is like a nick name.
        /// </summary>
        public string AccountDescription { get; set; }
        /// <summary>
        /// In days (0 = Allow)
        /// </summary>
        public int? AccountTerms { get; set; }
        /// <summary>
        /// Active
        /// </summary>
        public bool? Active { get; set; }
        /// <summary>
        /// Contact person at customer
        /// </summary>
        public string Addressee { get; set; }
        /// <summary>
        /// Ageing Method. AccountAgeingMethod.BeforeMonthEnd or AccountAgeingMethod.AfterMonthEnd
        /// </summary>
        public Pastel.Evolution.AccountAgeingMethod? AgeingMethod { get; set; }
        /// <summary>
        /// The agent ID of the sales rep.
        /// </summary>
        public int? AgentID { get; set; }
        /// <summary>
        /// The sales areaof the county
        /// </summary>
        public LookupByCodeObject Area { get; set; }
        /// <summary>
        /// Automatic Discount
        /// </summary>
        public double? AutomaticDiscount { get; set; }
        /// <summary>
        /// The bank associated with this customer
        /// </summary>
        public LookupByNameObject Bank { get; set; }
        /// <summary>
        /// Bank Acc Number associated with customer
        /// </summary>
        public string BankAccountNo { get; set; }
        /// <summary>
        /// Bank Type. Bank.AccountType.
        /// </summary>
        public Pastel.Evolution.Bank.AccountType? BankAccountType { get; set; }
        /// <summary>
        /// Branch code of bank
        /// </summary>
        public string BankBranchCode { get; set; }
        /// <summary>
        /// Customer bank Id
        /// </summary>
        public int? BankID { get; set; }
        /// <summary>
        /// Bank Reference No of this customer at thesupplier's bank
        /// </summary>
        public string BankReferenceNo { get; set; }
        /// <summary>
        /// The branch associated with this customer
        /// </summary>
        public LookupByCodeObject Branch { get; set; }
        /// <summary>
        /// Mobile Phone Number of contact person at customer
        /// </summary>
        public string CellPhone { get; set; }
        /// <summary>
        /// Calculate Tax on statement
        /// </summary>
        public bool? ChargeTax { get; set; }
        /// <summary>
        /// Does this customer require documents to be printed immediately or after a period of time
        /// </summary>
        public bool? CheckTerms { get; set; }
        /// <summary>
        /// Account Code
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Contact person at customer
        /// </summary>
        public string ContactPerson { get; set; }
        /// <summary>
        /// Credit Limit
        /// </summary>
        public double? CreditLimit { get; set; }
        /// <summary>
        /// Currency
        /// </summary>
        public LookupByCodeObject Currency { get; set; }
        /// <summary>
        /// Incident Type
        /// </summary>
        public int? DefaultIncidentTypeID { get; set; }
        /// <summary>
        /// Default Price List
        /// </summary>
        public LookupByNameObject DefaultPriceList { get; set; }
        /// <summary>
        /// Default Settlement Terms
        /// </summary>
        public LookupByCodeObject DefaultSettlementTerms { get; set; }
        /// <summary>
        /// Default Tax Rate
        /// </summary>
        public LookupByCodeObject DefaultTaxRate { get; set; }
        /// <summary>
        /// Default Deliver To Address
        /// </summary>
        public string DeliverTo { get; set; }
        /// <summary>
        /// A list of delivery addresses
        /// </summary>
        public List<DeliveryAddress> DeliveryAddresses { get; set; }
        /// <summary>
        /// Company Name of Customer
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Does the customer accept start electronic tax documents
        /// </summary>
        public bool? ElectronicDocumentAcceptance { get; set; }
        /// <summary>
        /// Email address of contact person
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// Email source dcouemnt
        /// </summary>
        public bool? EmailSourceDocument { get; set; }
        /// <summary>
        /// Email statement
        /// </summary>
        public bool? EmailStatement { get; set; }
        /// <summary>
        /// Fax number
        /// </summary>
        public string Fax { get; set; }
        /// <summary>
        /// The debtors group
        /// </summary>
        public LookupByCodeObject Group { get; set; }
        /// <summary>
        /// Contact person's ID Number
        /// </summary>
        public string IdNumber { get; set; }
        /// <summary>
        /// Contact person's initials
        /// </summary>
        public string Initials { get; set; }
        /// <summary>
        /// Interest
        /// </summary>
        public double? InterestRate { get; set; }
        /// <summary>
        /// Add KR in SA local User interface; this account is a cash debtor and must bedisplayed in the Cash tills environment
        /// </summary>
        public bool? IsCashDebtor { get; set; }
        /// <summary>
        /// Is the customer is on hold
        /// </summary>
        public bool? IsOnHold { get; set; }
        /// <summary>
        /// The main debtors account
        /// </summary>
        public LookupByCodeObject MainAccount { get; set; }
        /// <summary>
        /// Address of customer
        /// </summary>
        public Address PhysicalAddress { get; set; }
        /// <summary>
        /// Address of customer
        /// </summary>
        public Address PostalAddress { get; set; }
        /// <summary>
        /// Does the customer receive printwd source documents
        /// </summary>
        public bool? PrintSourceDocument { get; set; }
        /// <summary>
        /// Print customers statements
        /// </summary>
        public bool? PrintStatement { get; set; }
        /// <summary>
        /// Prompt for Taxnumber
        /// </summary>
        public bool? PromptTaxNumber { get; set; }
        /// <summary>
        /// Registration No. of Customer
        /// </summary>
        public string Registration { get; set; }
        /// <summary>
        /// The assigned sales rep
        /// </summary>
        public LookupByCodeObject SalesRepresentative { get; set; }
        /// <summary>
        /// Settlement Discount Percentage
        /// </summary>
        public double? SettlementDiscount { get; set; }
        /// <summary>
        /// Zip password for customer statements
        /// </summary>
        public string StatementZipPassword { get; set; }
        /// <summary>
        /// Customer's Tax Number
        /// </summary>
        public string TaxNumber { get; set; }
        /// <summary>
        /// Firs telephone number
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// Second Telephone Number
        /// </summary>
        public string Telephone2 { get; set; }
        /// <summary>
        /// Contact Person's Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Use email Address
        /// </summary>
        public bool? UseEmail { get; set; }
        /// <summary>
        /// Webpage Address
        /// </summary>
        public string Webpage { get; set; }

        /// <summary>
        /// Custom fields
        /// </summary>
        public List<CustomField> CustomFields { get; set; }

        /// <inheritdoc/>
        public override string GetFriendlyIdentifier()
        {
            // Code is checked first because InternalId is also overridden to return Code. Code
            // "C001" gives "customer with Code C001". With an empty Code, a Description "Acme"
            // gives "customer with Description Acme". Only when both are empty does it fall back
            // to the base ExternalId, then Id, then type name. InternalId ignores Id, so it stays
            // null while Code is unset even if Id has a value.
            if (!string.IsNullOrEmpty(Code)) return $"customer with Code {Code}";
            // Description is not unique, so this text can match more than one customer. It is used
            // only when Code is null or empty.
            if (!string.IsNullOrEmpty(Description)) return $"customer with Description {Description}";
            // The base order is ExternalId, then Id, then type name. So a customer known only by
            // Id 42 is reported with that Id.
            return base.GetFriendlyIdentifier();
        }
    }
}
