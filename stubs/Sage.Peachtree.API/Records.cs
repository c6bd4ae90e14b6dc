// Stands in for the Sage 50 US SDK's record classes (Sage.Peachtree.API): customers, vendors and their
// contacts, accounts, employees, jobs, sales tax codes and inventory items, with the checks the accounts
// program makes before it saves one (required ID and name, lengths, references that must exist).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sage.Peachtree.API.Exceptions;

namespace Sage.Peachtree.API
{
    public enum PhoneNumberKind
    {
        WorkPhone1,
        WorkPhone2,
        Fax1,
        Fax2,
        Mobile1,
        Mobile2,
        Office = WorkPhone1,
        Alternate = WorkPhone2,
        Fax = Fax1,
        Number1 = WorkPhone1,
        Number2 = WorkPhone2,
        Telephone1 = WorkPhone1,
        Telephone2 = WorkPhone2
    }

    public enum GenderEnum { NotSpecified, Male, Female }
    public enum NameToUseOnFormsEnum { ContactName, CompanyName }
    public enum CustomerCreditStatusEnum { NoLimit, NotifyOverLimit, Notify, HoldoverLimit, Hold }
    public enum PaymentTimeFrameEnum { COD, Prepaid, DueInNumberOfDays, DueOnDayOfNextMonth, DueAtEndOfNextMonth }
    public enum VendorForm1099TypeEnum { None, Interest, Miscellenous }
    public enum CostMethod { None, Average, FIFO, LIFO, SpecificUnit }

    public class Address
    {
        public string Address1 { get; set; } = string.Empty;
        public string Address2 { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string Zip { get; set; } = string.Empty;
        public string Country { get; set; } = string.Empty;
        public string SalesTaxCode { get; set; } = string.Empty;

        internal void Check(List<ValidationProblem> problems, string owner)
        {
            Entity.Length(problems, owner + "Address1", Address1, 50);
            Entity.Length(problems, owner + "Address2", Address2, 50);
            Entity.Length(problems, owner + "State", State, 2);
            Entity.Length(problems, owner + "Zip", Zip, 12);
        }
    }

    public class NameAndAddress
    {
        public string Name { get; set; } = string.Empty;
        public Address Address { get; set; } = new Address();
    }

    public class PhoneNumber
    {
        public PhoneNumberKind Key { get; set; }
        public string Number { get; set; } = string.Empty;
    }

    /// <summary>The phone numbers of a contact, one of each kind.</summary>
    public class PhoneNumberCollection : List<PhoneNumber>
    {
        public PhoneNumberCollection()
        {
        }

        internal void Fill()
        {
            if (Count == 0)
            {
                foreach (PhoneNumberKind kind in new[] { PhoneNumberKind.WorkPhone1, PhoneNumberKind.WorkPhone2, PhoneNumberKind.Fax1, PhoneNumberKind.Fax2, PhoneNumberKind.Mobile1, PhoneNumberKind.Mobile2 })
                {
                    Add(new PhoneNumber { Key = kind });
                }
            }
        }
    }

    /// <summary>A contact of a customer or vendor (bill to, ship to, or one of its other contacts).</summary>
    public class Contact
    {
        public EntityReference<Contact> Key { get; set; }

        /// <summary>True for a contact made since the record was loaded.</summary>
        [NotStored]
        public bool IsAdded { get; internal set; }
        public string Prefix { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string MiddleInitial { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string Suffix { get; set; } = string.Empty;
        public string CompanyName { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string Notes { get; set; } = string.Empty;
        public GenderEnum Gender { get; set; }
        public NameToUseOnFormsEnum NameToUseOnForms { get; set; }
        public Address Address { get; set; } = new Address();
        public PhoneNumberCollection PhoneNumbers { get; set; } = new PhoneNumberCollection();

        /// <summary>The name the contact is shown by: the company, else the person.</summary>
        public string Name
        {
            get { return NameToUseOnForms == NameToUseOnFormsEnum.CompanyName || string.IsNullOrEmpty(FirstName + LastName) ? CompanyName : (FirstName + " " + LastName).Trim(); }
        }

        internal static Contact New()
        {
            var contact = new Contact { Key = new EntityReference<Contact> { Guid = Guid.NewGuid() }, IsAdded = true };
            contact.PhoneNumbers.Fill();
            return contact;
        }

        internal void Check(List<ValidationProblem> problems, string owner)
        {
            Entity.Length(problems, owner + "MiddleInitial", MiddleInitial, 1);
            Entity.Length(problems, owner + "FirstName", FirstName, 20);
            Entity.Length(problems, owner + "LastName", LastName, 20);
            Entity.Length(problems, owner + "CompanyName", CompanyName, 39);
            Entity.Length(problems, owner + "Email", Email, 64);
            Address.Check(problems, owner);
        }
    }

    public class ContactList : List<Contact>
    {
    }

    public class PaymentTerms
    {
        public PaymentTimeFrameEnum PaymentTimeFrame { get; set; } = PaymentTimeFrameEnum.DueInNumberOfDays;
        public int DueDays { get; set; } = 30;
        public bool UseDiscounts { get; set; }
        public int DiscountDays { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal CreditLimit { get; set; }
        public bool ChargeInterest { get; set; }
        public bool IsStandardTerms { get; set; } = true;
    }

    /// <summary>A custom field of a record: the label the company gave it (Key) and its value.</summary>
    public class CustomFieldValue
    {
        public string Key { get; set; }
        public string Value { get; set; } = string.Empty;
    }

    public class CustomFieldValueCollection : List<CustomFieldValue>
    {
    }

    public class CustomFieldDefinition
    {
        public string Label { get; set; }
        public bool Enabled { get; set; } = true;
        public short Number { get; set; }
    }

    public class CustomFieldDefinitionCollection : List<CustomFieldDefinition>
    {
    }

    /// <summary>A customer or a vendor.</summary>
    public abstract class BusinessEntity : Entity
    {
        public string ID { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string AccountNumber { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string WebSiteURL { get; set; } = string.Empty;
        public string ShipVia { get; set; } = string.Empty;
        public string PaymentMethod { get; set; } = string.Empty;
        public bool IsInactive { get; set; }
        public bool UseEmailToDeliverForms { get; set; }
        public bool ReplaceInventoryItemIDWithPartNumber { get; set; }
        public bool ReplaceInventoryItemIDWithUPC { get; set; }
        public decimal Balance { get; set; }
        public PaymentTerms Terms { get; set; } = new PaymentTerms();
        public EntityReference<Account> CashAccountReference { get; set; }
        public ContactList Contacts { get; set; } = new ContactList();
        public CustomFieldValueCollection CustomFieldValues { get; set; } = new CustomFieldValueCollection();

        [NotStored]
        public bool IsAdded { get { return IsNew; } }

        internal override string StoredId { get { return ID; } }

        public Contact AddContact()
        {
            var contact = Contact.New();
            contact.IsAdded = true;
            Contacts.Add(contact);
            return contact;
        }

        internal override void Initialize()
        {
            foreach (var definition in CustomFieldLabels())
            {
                CustomFieldValues.Add(new CustomFieldValue { Key = definition });
            }
        }

        internal abstract IEnumerable<string> CustomFieldLabels();

        internal override void Check(List<ValidationProblem> problems)
        {
            Required(problems, "ID", ID, 20);
            Length(problems, "Name", Name, 39);
            if (!string.IsNullOrEmpty(ID) && Company.OpenStore().All(Table, Company).Cast<BusinessEntity>().Any(e => e.Key.Guid != Key.Guid && string.Equals(e.ID, ID, StringComparison.OrdinalIgnoreCase)))
            {
                problems.Add(new ValidationProblem("ID", "The ID '" + ID + "' is already in use."));
            }
            Exists<Account>(problems, "CashAccountReference", CashAccountReference, false);
            foreach (var contact in Contacts)
            {
                contact.Check(problems, string.Empty);
            }
        }
    }

    public class Customer : BusinessEntity
    {
        internal override string Table { get { return "Customer"; } }

        public Contact BillToContact { get; set; } = Contact.New();
        public Contact ShipToContact { get; set; } = Contact.New();
        public bool IsProspect { get; set; }
        public string ResaleNumber { get; set; } = string.Empty;
        public string OpenPurchaseOrderNumber { get; set; } = string.Empty;
        public short PriceLevel { get; set; }
        public CustomerCreditStatusEnum CreditStatus { get; set; }
        public DateTime? CustomerSince { get; set; }
        public EntityReference<Employee> SalesRepresentativeReference { get; set; }
        public EntityReference<Account> UsualSalesAccountReference { get; set; }

        /// <summary>The phone numbers of the bill-to contact.</summary>
        [NotStored]
        public PhoneNumberCollection PhoneNumbers { get { return BillToContact.PhoneNumbers; } }

        public DateTime? LastStatementDate { get; set; }

        [NotStored]
        public decimal? AverageDaysToPayInvoices
        {
            get
            {
                var days = Company.Factories.ReceiptFactory.All().Where(r => r.CustomerReference != null && r.CustomerReference.Guid == Key.Guid)
                    .SelectMany(r => r.ReceiptInvoiceLines.Where(l => l.InvoiceReference != null).Select(l => new { r.Date, Invoice = Company.Factories.SalesInvoiceFactory.Find(l.InvoiceReference.Guid) }))
                    .Where(p => p.Invoice != null).Select(p => (decimal)(p.Date - p.Invoice.Date).TotalDays).ToList();
                return days.Count == 0 ? (decimal?)null : Math.Round(days.Average(), 1);
            }
        }

        private IEnumerable<SalesInvoice> Invoices
        {
            get { return Company.Factories.SalesInvoiceFactory.All().Where(i => i.CustomerReference != null && i.CustomerReference.Guid == Key.Guid).OrderBy(i => i.Date); }
        }

        private IEnumerable<Receipt> Receipts
        {
            get { return Company.Factories.ReceiptFactory.All().Where(r => r.CustomerReference != null && r.CustomerReference.Guid == Key.Guid).OrderBy(r => r.Date); }
        }

        [NotStored] public DateTime? LastInvoiceDate { get { return Invoices.Select(i => (DateTime?)i.Date).LastOrDefault(); } }
        [NotStored] public decimal LastInvoiceAmount { get { return Invoices.Select(i => i.Amount).LastOrDefault(); } }
        [NotStored] public DateTime? LastPaymentDate { get { return Receipts.Select(r => (DateTime?)r.Date).LastOrDefault(); } }
        [NotStored] public decimal LastPaymentAmount { get { return Receipts.Select(r => r.Amount).LastOrDefault(); } }

        internal override IEnumerable<string> CustomFieldLabels()
        {
            return Company.Defaults.Receivables.CustomFieldLabels;
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            base.Check(problems);
            BillToContact.Check(problems, string.Empty);
            ShipToContact.Check(problems, string.Empty);
            Exists<Employee>(problems, "SalesRepresentativeReference", SalesRepresentativeReference, false);
            Exists<Account>(problems, "UsualSalesAccountReference", UsualSalesAccountReference, false);
        }
    }

    public class Vendor : BusinessEntity
    {
        internal override string Table { get { return "Vendor"; } }

        public Contact MailToContact { get; set; } = Contact.New();
        public Contact PaymentsContact { get; set; } = Contact.New();
        public Contact PurchaseOrdersContact { get; set; } = Contact.New();
        public Contact ShipmentsContact { get; set; } = Contact.New();
        public string TaxIDNumber { get; set; } = string.Empty;
        public VendorForm1099TypeEnum Form1099Type { get; set; }
        public bool IncludePurchaseRepresentativeOnEmailedForms { get; set; }
        public bool UsingPaymentDefaults { get; set; } = true;
        public DateTime? VendorSince { get; set; }
        public EntityReference<Employee> PurchaseRepresentativeReference { get; set; }
        public EntityReference<Account> ExpenseAccountReference { get; set; }

        private IEnumerable<PurchaseInvoice> Invoices
        {
            get { return Company.Factories.PurchaseInvoiceFactory.All().Where(i => i.VendorReference != null && i.VendorReference.Guid == Key.Guid).OrderBy(i => i.Date); }
        }

        private IEnumerable<Payment> Payments
        {
            get { return Company.Factories.PaymentFactory.All().Where(p => p.VendorReference != null && p.VendorReference.Guid == Key.Guid).OrderBy(p => p.Date); }
        }

        [NotStored] public DateTime? LastInvoiceDate { get { return Invoices.Select(i => (DateTime?)i.Date).LastOrDefault(); } }
        [NotStored] public decimal LastInvoiceAmount { get { return Invoices.Select(i => i.Amount).LastOrDefault(); } }
        [NotStored] public DateTime? LastPaymentDate { get { return Payments.Select(p => (DateTime?)p.Date).LastOrDefault(); } }
        [NotStored] public decimal LastPaymentAmount { get { return Payments.Select(p => p.Amount).LastOrDefault(); } }

        internal override IEnumerable<string> CustomFieldLabels()
        {
            return Company.Defaults.Payables.CustomFieldLabels;
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            base.Check(problems);
            MailToContact.Check(problems, string.Empty);
            Exists<Employee>(problems, "PurchaseRepresentativeReference", PurchaseRepresentativeReference, false);
            Exists<Account>(problems, "ExpenseAccountReference", ExpenseAccountReference, false);
        }
    }

    public enum AccountClassification
    {
        Cash, AccountsReceivable, Inventory, OtherCurrentAssets, FixedAssets, AccumulatedDepreciation, OtherAssets,
        AccountsPayable, OtherCurrentLiabilities, LongTermLiabilities, EquityDoesntClose, EquityGetsClosed, EquityRetainedEarnings,
        Income, CostOfSales, Expenses
    }

    /// <summary>A general ledger account.</summary>
    public class Account : Entity
    {
        internal override string Table { get { return "Account"; } }
        internal override string StoredId { get { return ID; } }

        public string ID { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public AccountClassification Classification { get; set; }
        public bool IsInactive { get; set; }
        public decimal Balance { get; set; }

        internal override void Check(List<ValidationProblem> problems)
        {
            Required(problems, "ID", ID, 15);
            Length(problems, "Description", Description, 30);
        }
    }

    public class Employee : Entity
    {
        internal override string Table { get { return "Employee"; } }
        internal override string StoredId { get { return ID; } }

        public string ID { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public bool IsInactive { get; set; }
        public bool IsSalesRepresentative { get; set; }

        internal override void Check(List<ValidationProblem> problems)
        {
            Required(problems, "ID", ID, 20);
        }
    }

    public class Job : Entity
    {
        internal override string Table { get { return "Job"; } }
        internal override string StoredId { get { return ID; } }

        public string ID { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public bool IsInactive { get; set; }
        public EntityReference<Customer> CustomerReference { get; set; }

        internal override void Check(List<ValidationProblem> problems)
        {
            Required(problems, "ID", ID, 20);
        }
    }

    public class SalesTaxCode : Entity
    {
        internal override string Table { get { return "SalesTaxCode"; } }
        internal override string StoredId { get { return ID; } }

        public string ID { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public decimal Rate { get; set; }

        internal override void Check(List<ValidationProblem> problems)
        {
            Required(problems, "ID", ID, 8);
        }
    }
}
