using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for Company.
    /// </summary>
    [Serializable]
    public class Company : ICloneable
    {
        /// <summary>
        /// Gets or sets the products.
        /// </summary>
        /// <value>The products.</value>
        public ProductCollection Products { get; set; }
        /// <summary>
        /// Gets or sets the styles.
        /// </summary>
        /// <value>The styles.</value>
        public StyleCollection Styles { get; set; }

        /// <summary>
        /// Gets or sets the inventories.
        /// </summary>
        /// <value>The inventories.</value>
        public InventoryCollection Inventories { get; set; }

        /// <summary>
        /// Gets or sets the customers.
        /// </summary>
        /// <value>The customers.</value>
        public CustomerCollection Customers { get; set; }

        /// <summary>
        /// Gets or sets the suppliers.
        /// </summary>
        /// <value>The suppliers.</value>
        public SupplierCollection Suppliers { get; set; }

        /// <summary>
        /// Gets or sets the sales orders.
        /// </summary>
        /// <value>The sales orders.</value>
        public SalesOrderCollection SalesOrders { get; set; }

        /// <summary>
        /// Gets or sets the purchase orders.
        /// </summary>
        /// <value>The purchase orders.</value>
        public PurchaseOrderCollection PurchaseOrders { get; set; }

        /// <summary>
        /// Gets or sets the invoices.
        /// </summary>
        /// <value>The invoices.</value>
        public InvoiceCollection Invoices { get; set; }

        /// <summary>
        /// Gets or sets the product groups.
        /// </summary>
        /// <value>The product groups.</value>
        public ProductGroupCollection ProductGroups { get; set; }

        /// <summary>
        /// Gets or sets the transactions.
        /// </summary>
        /// <value>The transactions.</value>
        public TransactionCollection Transactions { get; set; }
        /// <summary>
        /// Gets or sets the tax rates.
        /// </summary>
        /// <value>The tax rates.</value>
        public TaxRateCollection TaxRates { get; set; }
        /// <summary>
        /// Gets or sets the currencies.
        /// </summary>
        /// <value>The currencies.</value>
        public CurrencyCollection Currencies { get; set; }
        /// <summary>
        /// Gets or sets the price lists.
        /// </summary>
        /// <value>The price lists.</value>
        public PriceListCollection PriceLists { get; set; }
        /// <summary>
        /// Gets or sets the discount groups.
        /// </summary>
        /// <value>The discount groups.</value>
        public DiscountGroupCollection DiscountGroups { get; set; }
        /// <summary>
        /// Gets or sets the stock transactions.
        /// </summary>
        /// <value>The stock transactions.</value>
        public StockTransactionCollection StockTransactions { get; set; }
        /// <summary>
        /// Gets or sets the payment allocations.
        /// </summary>
        /// <value>The payment allocations.</value>
        public PaymentAllocationCollection PaymentAllocations { get; set; }
        /// <summary>
        /// Gets or sets the allocation sessions.
        /// </summary>
        /// <value>The allocation sessions.</value>
        public AllocationSessionCollection AllocationSessions { get; set; }

        /// <summary>
        /// Gets or sets the statements.
        /// </summary>
        /// <value>The statements.</value>
        public StatementCollection Statements { get; set; }

        /// <summary>
        /// Gets or sets the goods notes.
        /// </summary>
        /// <value>The goods notes.</value>
        public GoodsNoteCollection GoodsNotes { get; set; }

        /// <summary>
        /// Gets or sets the despatch notes.
        /// </summary>
        /// <value>The despatch notes.</value>
        public DespatchNoteCollection DespatchNotes { get; set; }

        /// <summary>
        /// Gets or sets the return notes.
        /// </summary>
        /// <value>The return notes.</value>
        public ReturnNoteCollection ReturnNotes { get; set; }

        /// <summary>
        /// Gets or sets the receipt notes.
        /// </summary>
        /// <value>The receipt notes.</value>
        public ReceiptNoteCollection ReceiptNotes { get; set; }

        /// <summary>
        /// Empty receipt notes are left out of XML.
        /// </summary>
        public bool ShouldSerializeReceiptNotes()
        {
            return ReceiptNotes != null && ReceiptNotes.Count > 0;
        }

        /// <summary>
        /// Gets or sets the Purchase Invoices.
        /// </summary>
        /// <value>The Purchase Invoices.</value>
        public PurchaseInvoiceCollection PurchaseInvoices { get; set; }

        /// <summary>
        /// Empty purchase invoices are left out of XML.
        /// </summary>
        public bool ShouldSerializePurchaseInvoices()
        {
            return PurchaseInvoices != null && PurchaseInvoices.Count > 0;
        }

        /// <summary>
        /// Gets or sets the Employee payments.
        /// </summary>
        /// <value>The employee payments.</value>
        public EmployeePaymentCollection EmployeePayments { get; set; } 

        /// <summary>
        /// Gets or sets the Employee deductions.
        /// </summary>
        /// <value>The employee deductions.</value>
        public EmployeeDeductionCollection EmployeeDeductions { get; set; }

        /// <summary>
        /// Gets or sets the Employee absence.
        /// </summary>
        /// <value>The employee absence.</value>
        public EmployeeAbsenceCollection EmployeeAbsences { get; set; }

        /// <summary>
        /// Gets or sets the projects.
        /// </summary>
        /// <value>The projects.</value>
        public ProjectCollection Projects { get; set; }

        /// <summary>
        /// Gets or sets the locations.
        /// </summary>
        /// <value>The locations.</value>
        public LocationCollection Locations { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Company"/> class.
        /// </summary>
        public Company()
        {
            // Every collection starts empty, so Count and the Clear methods can use them without
            // null checks as long as no setter assigns null.
            Products = new ProductCollection();
            Styles = new StyleCollection();
            Inventories = new InventoryCollection();
            Customers = new CustomerCollection();
            Suppliers = new SupplierCollection();
            SalesOrders = new SalesOrderCollection();
            PurchaseOrders = new PurchaseOrderCollection();
            Invoices = new InvoiceCollection();
            ProductGroups = new ProductGroupCollection();
            Transactions = new TransactionCollection();
            TaxRates = new TaxRateCollection();
            Currencies = new CurrencyCollection();
            PriceLists = new PriceListCollection();
            DiscountGroups = new DiscountGroupCollection();
            StockTransactions = new StockTransactionCollection();
            PaymentAllocations = new PaymentAllocationCollection();
            AllocationSessions = new AllocationSessionCollection();
            Statements = new StatementCollection();
            GoodsNotes = new GoodsNoteCollection();
            DespatchNotes = new DespatchNoteCollection();
            ReceiptNotes = new ReceiptNoteCollection();
            PurchaseInvoices = new PurchaseInvoiceCollection();
            EmployeePayments = new EmployeePaymentCollection();
            EmployeeDeductions = new EmployeeDeductionCollection();
            EmployeeAbsences = new EmployeeAbsenceCollection();
            Projects = new ProjectCollection();
            Locations = new LocationCollection();
        }

        /// <summary>
        /// Clears the company collections and all of it's objects.
        /// </summary>
        public void Clear()
        {
            // Input is cleared first, then output; ClearOutput also reaches collections that
            // ClearInput skips, such as Styles and TaxRates.
            ClearInput();
            ClearOutput();
        }

        /// <summary>
        /// Gets the company count.
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            // Throws if any listed collection has been set to null. Only these collections are
            // counted: Statements, GoodsNotes, ReturnNotes, ReceiptNotes, PurchaseInvoices,
            // EmployeeAbsences, Locations, DiscountGroups and others are left out, so a Company
            // holding only those counts as 0.
            return 0 +
                Products.Count +
                Styles.Count +
                Inventories.Count +
                Customers.Count +
                Suppliers.Count +
                SalesOrders.Count +
                PurchaseOrders.Count +
                Invoices.Count +
                ProductGroups.Count +
                Transactions.Count +
                TaxRates.Count +
                Currencies.Count +
                PriceLists.Count +
                StockTransactions.Count +
                PaymentAllocations.Count +
                AllocationSessions.Count +
                DespatchNotes.Count +
                EmployeePayments.Count +
                EmployeeDeductions.Count +
                Projects.Count;
        }

        /// <summary>
        /// Clears the input.
        /// </summary>
        public void ClearInput()
        {
            // For each input collection the items, the posted items and the error flag are reset
            // together.
            Customers.Clear();
            Customers.PostedItems.Clear();
            Customers.HasErrors = false;
            Suppliers.Clear();
            Suppliers.PostedItems.Clear();
            Suppliers.HasErrors = false;
            Products.Clear();
            Products.PostedItems.Clear();
            Products.HasErrors = false;
            SalesOrders.Clear();
            SalesOrders.PostedItems.Clear();
            SalesOrders.HasErrors = false;
            PurchaseOrders.Clear();
            PurchaseOrders.PostedItems.Clear();
            PurchaseOrders.HasErrors = false;
            Invoices.Clear();
            Invoices.PostedItems.Clear();
            Invoices.HasErrors = false;
            Transactions.Clear();
            Transactions.PostedItems.Clear();
            Transactions.HasErrors = false;
            // Stock transactions, payment allocations and allocation sessions keep their items
            // here; only their posted items and flags are reset. Their items are cleared in
            // ClearOutput.
            StockTransactions.PostedItems.Clear();
            StockTransactions.HasErrors = false;
            PaymentAllocations.PostedItems.Clear();
            PaymentAllocations.HasErrors = false;
            AllocationSessions.PostedItems.Clear();
            AllocationSessions.HasErrors = false;
            DespatchNotes.Clear();
            DespatchNotes.HasErrors = false;
            DespatchNotes.PostedItems.Clear();
            EmployeePayments.Clear();
            EmployeePayments.HasErrors = false;
            EmployeePayments.PostedItems.Clear();
            EmployeeDeductions.Clear();
            EmployeeDeductions.HasErrors = false;
            EmployeeDeductions.PostedItems.Clear();
            Projects.Clear();
            Projects.HasErrors = false;
            Projects.PostedItems.Clear();
        }

        /// <summary>
        /// Clears the output.
        /// </summary>
        public void ClearOutput()
        {
            // Products is cleared twice in this list; the second call has no further effect.
            Products.Clear();
            Styles.Clear();
            Inventories.Clear();
            Customers.Clear();
            Suppliers.Clear();
            Products.Clear();
            ProductGroups.Clear();
            TaxRates.Clear();
            PriceLists.Clear();
            StockTransactions.Clear();
            PaymentAllocations.Clear();
            AllocationSessions.Clear();
            DespatchNotes.Clear();
            EmployeePayments.Clear();
            EmployeeDeductions.Clear();
            Projects.Clear();

        }

        /// <summary>
        /// Determines whether this instance is empty.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEmpty()
        {
            // Uses the same partial set as Count and HasPostedItems, so collections outside that
            // set are not seen.
            if (HasPostedItems() || Count() > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether [has posted items].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [has posted items]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasPostedItems()
        {
            // The first collection with posted items ends the check; nulls along the way count as
            // none.
            bool result = false;

            if (Customers != null && Customers.PostedItems != null && Customers.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (Suppliers != null && Suppliers.PostedItems != null && Suppliers.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (Products != null && Products.PostedItems != null && Products.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (Invoices != null && Invoices.PostedItems != null && Invoices.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (SalesOrders != null && SalesOrders.PostedItems != null && SalesOrders.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (PurchaseOrders != null && PurchaseOrders.PostedItems != null && PurchaseOrders.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (Transactions != null && Transactions.PostedItems != null && Transactions.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (StockTransactions != null && StockTransactions.PostedItems != null && StockTransactions.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (PaymentAllocations != null && PaymentAllocations.PostedItems != null && PaymentAllocations.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (AllocationSessions != null && AllocationSessions.PostedItems != null && AllocationSessions.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (DespatchNotes != null && DespatchNotes.PostedItems != null && DespatchNotes.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (EmployeePayments != null && EmployeePayments.PostedItems != null && EmployeePayments.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (EmployeeDeductions != null && EmployeeDeductions.PostedItems != null && EmployeeDeductions.PostedItems.Count > 0)
            {
                result = true;
            }
            else if (Projects != null && Projects.PostedItems != null && Projects.PostedItems.Count > 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The explicit interface form returns the typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Deep copy made by binary serialization, so every object in the graph must be
        /// [Serializable].
        /// </summary>
        public Company Clone()
         {
            Company cloned = null;
            try
            {
                 // The round trip goes through a temporary file on disk rather than memory.
                 string tempFileName = System.IO.Path.GetTempFileName();

                 using (System.IO.FileStream writerFileStream =
                    new System.IO.FileStream(tempFileName, System.IO.FileMode.Create))       
                 {

                     System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                     // The writer stream is closed before reading so the data is flushed and the
                     // file can be reopened.
                     serializer.Serialize(writerFileStream, this);
                 }

                 using (System.IO.FileStream readerFileStream =
                    new System.IO.FileStream(tempFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                 {
                     System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                     // Deserializing builds new objects, so the clone shares no references with
                     // this instance.
                     cloned = (Company)serializer.Deserialize(readerFileStream);
                 }
                 // If either step throws, this delete is skipped and the temporary file stays on
                 // disk.
                 System.IO.File.Delete(tempFileName);
             }
            catch (Exception e)
            { 
                // The exception is swallowed; the only sign of failure is a null return.
                string msg = e.Message;
            }
            // Null when serialization failed, so callers must check for null.
            return cloned;
         }
    }
}
