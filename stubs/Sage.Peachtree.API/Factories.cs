// Stands in for the Sage 50 US SDK's factories and company defaults (Sage.Peachtree.API.Factories): one
// factory per record kind, and the defaults the company was set up with (accounts, terms, price levels,
// ship methods, payment methods, custom field labels), kept in the company's store.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Sage.Peachtree.API.Factories;

namespace Sage.Peachtree.API.Factories
{
    public class AccountFactory : EntityFactoryBase<Account> { internal AccountFactory(Company c) : base(c) { } }
    public class CustomerFactory : EntityFactoryBase<Customer> { internal CustomerFactory(Company c) : base(c) { } }
    public class VendorFactory : EntityFactoryBase<Vendor> { internal VendorFactory(Company c) : base(c) { } }
    public class EmployeeFactory : EntityFactoryBase<Employee> { internal EmployeeFactory(Company c) : base(c) { } }
    public class JobFactory : EntityFactoryBase<Job> { internal JobFactory(Company c) : base(c) { } }
    public class SalesTaxCodeFactory : EntityFactoryBase<SalesTaxCode> { internal SalesTaxCodeFactory(Company c) : base(c) { } }
    public class SalesInvoiceFactory : EntityFactoryBase<SalesInvoice> { internal SalesInvoiceFactory(Company c) : base(c) { } }
    public class SalesOrderFactory : EntityFactoryBase<SalesOrder> { internal SalesOrderFactory(Company c) : base(c) { } }
    public class QuoteFactory : EntityFactoryBase<Quote> { internal QuoteFactory(Company c) : base(c) { } }
    public class CustomerCreditMemoFactory : EntityFactoryBase<CustomerCreditMemo> { internal CustomerCreditMemoFactory(Company c) : base(c) { } }
    public class ReceiptFactory : EntityFactoryBase<Receipt> { internal ReceiptFactory(Company c) : base(c) { } }
    public class AdvanceReceiptFactory : EntityFactoryBase<AdvanceReceipt> { internal AdvanceReceiptFactory(Company c) : base(c) { } }
    public class PaymentFactory : EntityFactoryBase<Payment> { internal PaymentFactory(Company c) : base(c) { } }
    public class PurchaseOrderFactory : EntityFactoryBase<PurchaseOrder> { internal PurchaseOrderFactory(Company c) : base(c) { } }
    public class PurchaseInvoiceFactory : EntityFactoryBase<PurchaseInvoice> { internal PurchaseInvoiceFactory(Company c) : base(c) { } }
    public class VendorCreditMemoFactory : EntityFactoryBase<VendorCreditMemo> { internal VendorCreditMemoFactory(Company c) : base(c) { } }
    public class GeneralJournalEntryFactory : EntityFactoryBase<GeneralJournalEntry> { internal GeneralJournalEntryFactory(Company c) : base(c) { } }

    /// <summary>Items of every type: Create makes the item class asked for.</summary>
    public class InventoryItemFactory : EntityFactoryBase<InventoryItem>
    {
        internal InventoryItemFactory(Company c) : base(c) { }

        internal override Type Concrete { get { return typeof(StockItem); } }

        public T Create<T>() where T : InventoryItem { return (T)New(typeof(T)); }
    }

    /// <summary>Lines are kept inside their transactions: loading one finds it there.</summary>
    public class TransactionLineFactory<T> : EntityFactoryBase<T> where T : TransactionLine
    {
        internal TransactionLineFactory(Company c) : base(c) { }

        internal override IEnumerable<T> All()
        {
            return Company.Factories.Of<Transaction>().All().SelectMany(t => t.AllLines).OfType<T>();
        }

        internal override T Find(Guid guid)
        {
            return All().FirstOrDefault(l => l.Key.Guid == guid);
        }
    }

    public class TransactionLineFactory : TransactionLineFactory<TransactionLine> { internal TransactionLineFactory(Company c) : base(c) { } }
    public class PurchaseOrderLineFactory : TransactionLineFactory<PurchaseOrderLine> { internal PurchaseOrderLineFactory(Company c) : base(c) { } }
    public class SalesInvoiceSalesLineFactory : TransactionLineFactory<SalesInvoiceSalesLine> { internal SalesInvoiceSalesLineFactory(Company c) : base(c) { } }
    public class SalesOrderLineFactory : TransactionLineFactory<SalesOrderLine> { internal SalesOrderLineFactory(Company c) : base(c) { } }

    internal class AnyFactory<T> : EntityFactoryBase<T> where T : Entity
    {
        internal AnyFactory(Company c) : base(c) { }

        internal override Type Concrete { get { return typeof(T).IsAbstract ? typeof(T).Assembly.GetTypes().First(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract) : typeof(T); } }
    }

    public class PaymentTermsFactory
    {
        public PaymentTerms Create(PaymentTimeFrameEnum timeFrame, int dueDays, bool useDiscounts, int discountDays, decimal discountPercent, decimal creditLimit, bool chargeInterest)
        {
            return new PaymentTerms { PaymentTimeFrame = timeFrame, DueDays = dueDays, UseDiscounts = useDiscounts, DiscountDays = discountDays, DiscountPercent = discountPercent, CreditLimit = creditLimit, ChargeInterest = chargeInterest, IsStandardTerms = false };
        }
    }
}

namespace Sage.Peachtree.API
{
    public class FactoryCollection
    {
        private readonly Company _company;

        internal FactoryCollection(Company company)
        {
            _company = company;
            AccountFactory = new AccountFactory(company);
            CustomerFactory = new CustomerFactory(company);
            VendorFactory = new VendorFactory(company);
            EmployeeFactory = new EmployeeFactory(company);
            JobFactory = new JobFactory(company);
            SalesTaxCodeFactory = new SalesTaxCodeFactory(company);
            InventoryItemFactory = new InventoryItemFactory(company);
            SalesInvoiceFactory = new SalesInvoiceFactory(company);
            SalesOrderFactory = new SalesOrderFactory(company);
            QuoteFactory = new QuoteFactory(company);
            CustomerCreditMemoFactory = new CustomerCreditMemoFactory(company);
            ReceiptFactory = new ReceiptFactory(company);
            AdvanceReceiptFactory = new AdvanceReceiptFactory(company);
            PaymentFactory = new PaymentFactory(company);
            PurchaseOrderFactory = new PurchaseOrderFactory(company);
            PurchaseInvoiceFactory = new PurchaseInvoiceFactory(company);
            VendorCreditMemoFactory = new VendorCreditMemoFactory(company);
            GeneralJournalEntryFactory = new GeneralJournalEntryFactory(company);
            TransactionLineFactory = new TransactionLineFactory(company);
            PurchaseOrderLineFactory = new PurchaseOrderLineFactory(company);
            SalesInvoiceSalesLineFactory = new SalesInvoiceSalesLineFactory(company);
            SalesOrderLineFactory = new SalesOrderLineFactory(company);
            PaymentTermsFactory = new PaymentTermsFactory();
        }

        public AccountFactory AccountFactory { get; private set; }
        public CustomerFactory CustomerFactory { get; private set; }
        public VendorFactory VendorFactory { get; private set; }
        public EmployeeFactory EmployeeFactory { get; private set; }
        public JobFactory JobFactory { get; private set; }
        public SalesTaxCodeFactory SalesTaxCodeFactory { get; private set; }
        public InventoryItemFactory InventoryItemFactory { get; private set; }
        public SalesInvoiceFactory SalesInvoiceFactory { get; private set; }
        public SalesOrderFactory SalesOrderFactory { get; private set; }
        public QuoteFactory QuoteFactory { get; private set; }
        public CustomerCreditMemoFactory CustomerCreditMemoFactory { get; private set; }
        public ReceiptFactory ReceiptFactory { get; private set; }
        public AdvanceReceiptFactory AdvanceReceiptFactory { get; private set; }
        public PaymentFactory PaymentFactory { get; private set; }
        public PurchaseOrderFactory PurchaseOrderFactory { get; private set; }
        public PurchaseInvoiceFactory PurchaseInvoiceFactory { get; private set; }
        public VendorCreditMemoFactory VendorCreditMemoFactory { get; private set; }
        public GeneralJournalEntryFactory GeneralJournalEntryFactory { get; private set; }
        public TransactionLineFactory TransactionLineFactory { get; private set; }
        public PurchaseOrderLineFactory PurchaseOrderLineFactory { get; private set; }
        public SalesInvoiceSalesLineFactory SalesInvoiceSalesLineFactory { get; private set; }
        public SalesOrderLineFactory SalesOrderLineFactory { get; private set; }
        public PaymentTermsFactory PaymentTermsFactory { get; private set; }

        /// <summary>The record of that kind and key.</summary>
        internal Entity Load(Type type, Guid guid)
        {
            var concrete = type.IsAbstract ? type.Assembly.GetTypes().First(t => type.IsAssignableFrom(t) && !t.IsAbstract) : type;
            var table = ((Entity)Activator.CreateInstance(concrete, true)).Table;
            var record = _company.OpenStore().Load(table, guid, _company);
            if (record == null || !type.IsInstanceOfType(record))
            {
                throw new Exceptions.RecordNotFoundException("The " + type.Name + " record " + guid + " was not found.");
            }
            return record;
        }

        /// <summary>The factory of a record kind.</summary>
        internal EntityFactoryBase<T> Of<T>() where T : Entity
        {
            var factory = GetType().GetProperties().Select(p => p.GetValue(this)).OfType<EntityFactoryBase<T>>().FirstOrDefault();
            return factory ?? new AnyFactory<T>(_company);
        }
    }

    public class ShipViaName
    {
        public string Name { get; set; }
    }

    public class PaymentMethodName
    {
        public string Name { get; set; }
    }

    public class SalesTaxTypeDefinition
    {
        public short Number { get; set; }
        public string Description { get; set; }
        public bool Taxable { get; set; }
    }

    public class GeneralLedgerDefaults
    {
        public EntityReference<Account> CashAccountReference { get; set; }
    }

    public class InventoryDefaults
    {
        public CustomFieldDefinitionCollection CustomFieldDefinitions { get; set; } = new CustomFieldDefinitionCollection();
        public PriceLevelDefinitionCollection PriceLevelDefinitions { get; set; } = new PriceLevelDefinitionCollection();
        public List<string> ShipVias { get; set; } = new List<string>();

        [NotStored]
        public ReadOnlyCollection<ShipViaName> ShipViaNames { get { return ShipVias.Select(n => new ShipViaName { Name = n }).ToList().AsReadOnly(); } }

        [NotStored]
        internal IEnumerable<string> CustomFieldLabels { get { return CustomFieldDefinitions.Where(d => d.Enabled).Select(d => d.Label); } }
    }

    public class ReceivablesDefaults
    {
        public EntityReference<Account> ReceivablesAccountReference { get; set; }
        public PaymentTerms Terms { get; set; } = new PaymentTerms();
        public List<string> PaymentMethods { get; set; } = new List<string>();
        public List<SalesTaxTypeDefinition> SalesTaxTypes { get; set; } = new List<SalesTaxTypeDefinition>();
        public CustomFieldDefinitionCollection CustomFieldDefinitions { get; set; } = new CustomFieldDefinitionCollection();

        [NotStored]
        public ReadOnlyCollection<PaymentMethodName> PaymentMethodNames { get { return PaymentMethods.Select(n => new PaymentMethodName { Name = n }).ToList().AsReadOnly(); } }

        [NotStored]
        public ReadOnlyCollection<SalesTaxTypeDefinition> SalesTaxTypeDefinitions { get { return SalesTaxTypes.AsReadOnly(); } }

        [NotStored]
        internal IEnumerable<string> CustomFieldLabels { get { return CustomFieldDefinitions.Where(d => d.Enabled).Select(d => d.Label); } }
    }

    public class PayablesDefaults
    {
        public EntityReference<Account> PayablesAccountReference { get; set; }
        public PaymentTerms Terms { get; set; } = new PaymentTerms();
        public CustomFieldDefinitionCollection CustomFieldDefinitions { get; set; } = new CustomFieldDefinitionCollection();

        [NotStored]
        internal IEnumerable<string> CustomFieldLabels { get { return CustomFieldDefinitions.Where(d => d.Enabled).Select(d => d.Label); } }
    }

    /// <summary>The company's defaults, as its setup left them; kept in the store.</summary>
    public class CompanyDefaults
    {
        public GeneralLedgerDefaults GeneralLedger { get; set; } = new GeneralLedgerDefaults();
        public InventoryDefaults Inventory { get; set; } = new InventoryDefaults();
        public ReceivablesDefaults Receivables { get; set; } = new ReceivablesDefaults();
        public PayablesDefaults Payables { get; set; } = new PayablesDefaults();

        /// <summary>The defaults a new company starts with.</summary>
        internal static CompanyDefaults New()
        {
            var defaults = new CompanyDefaults();
            for (short level = 1; level <= 10; level++)
            {
                defaults.Inventory.PriceLevelDefinitions.Add(new PriceLevelDefinition { Level = level, Name = "Price Level " + level, Enabled = level <= 5 });
            }
            for (short field = 1; field <= 5; field++)
            {
                defaults.Inventory.CustomFieldDefinitions.Add(new CustomFieldDefinition { Number = field, Label = "Field " + field });
            }
            defaults.Inventory.ShipVias.AddRange(new[] { "Airborne", "Courier", "Hand Deliver", "Mail", "UPS Ground", "Best Way" });
            defaults.Receivables.PaymentMethods.AddRange(new[] { "Cash", "Check", "Credit Card" });
            defaults.Receivables.SalesTaxTypes.Add(new SalesTaxTypeDefinition { Number = 1, Description = "Taxable", Taxable = true });
            defaults.Receivables.SalesTaxTypes.Add(new SalesTaxTypeDefinition { Number = 2, Description = "Exempt", Taxable = false });
            foreach (var label in new[] { "Second Contact", "Reference", "Mailing List?", "Multiple Sites?", "Type of Business" })
            {
                defaults.Receivables.CustomFieldDefinitions.Add(new CustomFieldDefinition { Label = label });
                defaults.Payables.CustomFieldDefinitions.Add(new CustomFieldDefinition { Label = label });
            }
            return defaults;
        }

        internal static CompanyDefaults Load(Company company)
        {
            var xml = company.Store.Defaults;
            return xml == null ? New() : (CompanyDefaults)Serializer.Read(typeof(CompanyDefaults), XElement.Parse(xml));
        }

        /// <summary>Keeps the defaults, as the accounts program's setup screens do.</summary>
        public void Save(Company company)
        {
            company.OpenStore().Defaults = Serializer.Write(this).ToString();
        }
    }
}
