/*
 * Defines two serializable data contracts, SalesPayment and SalesAllocation, that the
 * DataContractSerializer reads and writes as message elements; a SalesAllocation can also carry a
 * nested SalesPayment alongside invoice, receipt and credit note objects. Each class keeps its
 * values in private fields behind properties, and every data member setter writes its field and
 * calls the class's protected RaisePropertyChanged only when the incoming value differs from the
 * stored one. The data member attributes decide which elements must be present on read, which are
 * left out when null, and the order of elements on the wire. Each class also keeps an extension
 * data bag, so elements it does not recognise are held on read and written back out.
 */
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SalesPayment", Namespace="http://tempuri.org/")]
    public partial class SalesPayment : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds elements found on read that match no data member here, so a read-modify-write
        /// cycle sends them back unchanged; it is excluded from binary serialization and has no
        /// data member attribute, so it never appears as an element itself.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Backs the required ID member; an int cannot be absent, so an instance whose ID was never
        /// set is written with 0, while a message missing the element fails to read.
        /// </summary>
        private int IDField;
        
        private System.DateTime DateField;
        
        private int CustomerIDField;
        
        private int OrderIDField;
        
        /// <summary>
        /// OptionalField lets binary deserialization accept a stream that lacks this field and
        /// leave it null instead of failing; the same marking is applied to every string backing
        /// field in both classes.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SageAccountRefField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNameField;
        
        /// <summary>
        /// Backs the required transactionType member; its setter compares the old and new values
        /// with Equals rather than by reference.
        /// </summary>
        private TransactionType transactionTypeField;
        
        private int SalesChannelIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesChannelField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankNominalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesNominalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CarriageNominalField;
        
        /// <summary>
        /// The three carriage amounts are stored independently: no code here derives Carriage from
        /// CarriageNet plus CarriageVat, so setting CarriageNet to 10 and CarriageVat to 2 leaves
        /// Carriage at whatever was last assigned, 0 by default.
        /// </summary>
        private decimal CarriageNetField;
        
        private decimal CarriageVatField;
        
        private decimal CarriageField;
        
        /// <summary>
        /// NetAmount, VatAmount and Amount are likewise separate values with no computed link
        /// between them; any totalling has to be done by whoever fills the object.
        /// </summary>
        private decimal NetAmountField;
        
        private decimal VatAmountField;
        
        private decimal AmountField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountingPrimaryReferenceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountingSecondaryReferenceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencyCodeField;
        
        /// <summary>
        /// Hidden from property grids through Browsable(false); its setter raises no
        /// PropertyChanged, unlike every data member setter in the class.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Carries no Order, so the serializer places it before all members that have one; the
        /// other members run from Order 1 to 20, and renumbering any of them changes the element
        /// sequence the other side expects.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                // Value-typed members use Equals, so assigning the value already stored is a no-op
                // that raises nothing; only a real change stores the value and notifies.
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        /// <summary>
        /// DateTime.Equals compares ticks only, so assigning the same instant with a different Kind
        /// counts as no change: the old Kind is kept and no event fires.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int CustomerID {
            get {
                return this.CustomerIDField;
            }
            set {
                if ((this.CustomerIDField.Equals(value) != true)) {
                    this.CustomerIDField = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int OrderID {
            get {
                return this.OrderIDField;
            }
            set {
                if ((this.OrderIDField.Equals(value) != true)) {
                    this.OrderIDField = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        
        /// <summary>
        /// EmitDefaultValue=false means a null string is left out of the output entirely rather
        /// than written as an empty or nil element; the other optional strings behave the same way.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string SageAccountRef {
            get {
                return this.SageAccountRefField;
            }
            set {
                // Strings are compared by reference here, so a different string instance with the
                // same text, such as one built at run time, is still stored and still raises
                // PropertyChanged.
                if ((object.ReferenceEquals(this.SageAccountRefField, value) != true)) {
                    this.SageAccountRefField = value;
                    this.RaisePropertyChanged("SageAccountRef");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string CustomerName {
            get {
                return this.CustomerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerNameField, value) != true)) {
                    this.CustomerNameField = value;
                    this.RaisePropertyChanged("CustomerName");
                }
            }
        }
        
        /// <summary>
        /// The element name comes from the property name, so this lower-case name is also the wire
        /// name; renaming the property, or the string passed below, breaks the contract or
        /// notifications for bound listeners.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public TransactionType transactionType {
            get {
                return this.transactionTypeField;
            }
            set {
                if ((this.transactionTypeField.Equals(value) != true)) {
                    this.transactionTypeField = value;
                    this.RaisePropertyChanged("transactionType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public int SalesChannelID {
            get {
                return this.SalesChannelIDField;
            }
            set {
                if ((this.SalesChannelIDField.Equals(value) != true)) {
                    this.SalesChannelIDField = value;
                    this.RaisePropertyChanged("SalesChannelID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string SalesChannel {
            get {
                return this.SalesChannelField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesChannelField, value) != true)) {
                    this.SalesChannelField = value;
                    this.RaisePropertyChanged("SalesChannel");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string BankNominal {
            get {
                return this.BankNominalField;
            }
            set {
                if ((object.ReferenceEquals(this.BankNominalField, value) != true)) {
                    this.BankNominalField = value;
                    this.RaisePropertyChanged("BankNominal");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string SalesNominal {
            get {
                return this.SalesNominalField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesNominalField, value) != true)) {
                    this.SalesNominalField = value;
                    this.RaisePropertyChanged("SalesNominal");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string CarriageNominal {
            get {
                return this.CarriageNominalField;
            }
            set {
                if ((object.ReferenceEquals(this.CarriageNominalField, value) != true)) {
                    this.CarriageNominalField = value;
                    this.RaisePropertyChanged("CarriageNominal");
                }
            }
        }
        
        /// <summary>
        /// decimal.Equals compares numeric value, not scale, so when 10.0m is stored, assigning
        /// 10.00m is treated as unchanged: the field keeps 10.0 and no event is raised.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public decimal CarriageNet {
            get {
                return this.CarriageNetField;
            }
            set {
                if ((this.CarriageNetField.Equals(value) != true)) {
                    this.CarriageNetField = value;
                    this.RaisePropertyChanged("CarriageNet");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public decimal CarriageVat {
            get {
                return this.CarriageVatField;
            }
            set {
                if ((this.CarriageVatField.Equals(value) != true)) {
                    this.CarriageVatField = value;
                    this.RaisePropertyChanged("CarriageVat");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public decimal Carriage {
            get {
                return this.CarriageField;
            }
            set {
                if ((this.CarriageField.Equals(value) != true)) {
                    this.CarriageField = value;
                    this.RaisePropertyChanged("Carriage");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public decimal NetAmount {
            get {
                return this.NetAmountField;
            }
            set {
                if ((this.NetAmountField.Equals(value) != true)) {
                    this.NetAmountField = value;
                    this.RaisePropertyChanged("NetAmount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public decimal VatAmount {
            get {
                return this.VatAmountField;
            }
            set {
                if ((this.VatAmountField.Equals(value) != true)) {
                    this.VatAmountField = value;
                    this.RaisePropertyChanged("VatAmount");
                }
            }
        }
        
        /// <summary>
        /// Amount sits at Order 17 here but at Order 4 in SalesAllocation, so the two contracts do
        /// not share an element sequence even for the members they have in common.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public decimal Amount {
            get {
                return this.AmountField;
            }
            set {
                if ((this.AmountField.Equals(value) != true)) {
                    this.AmountField = value;
                    this.RaisePropertyChanged("Amount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string AccountingPrimaryReference {
            get {
                return this.AccountingPrimaryReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountingPrimaryReferenceField, value) != true)) {
                    this.AccountingPrimaryReferenceField = value;
                    this.RaisePropertyChanged("AccountingPrimaryReference");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string AccountingSecondaryReference {
            get {
                return this.AccountingSecondaryReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountingSecondaryReferenceField, value) != true)) {
                    this.AccountingSecondaryReferenceField = value;
                    this.RaisePropertyChanged("AccountingSecondaryReference");
                }
            }
        }
        
        /// <summary>
        /// CurrencyCode is the last ordered member (Order 20); an absent or null code is simply not
        /// written, and no default currency is filled in here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrencyCodeField, value) != true)) {
                    this.CurrencyCodeField = value;
                    this.RaisePropertyChanged("CurrencyCode");
                }
            }
        }
        
        /// <summary>
        /// Raised synchronously from inside each data member setter after the field has already
        /// been updated, so handlers that read the property see the new value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Shared by every data member setter in this class; the name passed must match the
        /// property's name exactly for name-based listeners such as data binding to react.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate into a local first means a handler removed on another thread
            // between the null check and the call cannot turn the call into a null reference.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SalesAllocation", Namespace="http://tempuri.org/")]
    public partial class SalesAllocation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// SalesAllocation repeats the payment's field-plus-notifying-setter shape but drops the
        /// carriage, net and VAT amounts and adds references to four related documents; this bag
        /// keeps unrecognised elements just as the payment's does.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Required on read; a never-set ID is written out as 0.
        /// </summary>
        private int IDField;
        
        private System.DateTime DateField;
        
        private int CustomerIDField;
        
        private int OrderIDField;
        
        /// <summary>
        /// Only one amount is kept for an allocation, placed at Order 4 directly after OrderID.
        /// </summary>
        private decimal AmountField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SageAccountRefField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNameField;
        
        /// <summary>
        /// Required like the payment's field of the same name, but at Order 7 rather than 6.
        /// </summary>
        private TransactionType transactionTypeField;
        
        private int SalesChannelIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesChannelField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankNominalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesNominalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountingPrimaryReferenceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountingSecondaryReferenceField;
        
        /// <summary>
        /// The four document references are optional: each null one is omitted from the output, and
        /// any that are set are written as nested elements inside the allocation.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private SalesInvoice SalesInvoiceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private SalesReceipt SalesReceiptField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private SalesCreditNote SalesCreditNoteField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private SalesPayment SalesPaymentField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencyCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// As in SalesPayment, ID has no Order and is serialized ahead of the ordered members.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                // Setting the ID already held raises nothing; only a different value is stored and
                // reported.
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        /// <summary>
        /// Only ticks are compared, so changing just the Kind of an equal instant leaves the stored
        /// Date untouched.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int CustomerID {
            get {
                return this.CustomerIDField;
            }
            set {
                if ((this.CustomerIDField.Equals(value) != true)) {
                    this.CustomerIDField = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int OrderID {
            get {
                return this.OrderIDField;
            }
            set {
                if ((this.OrderIDField.Equals(value) != true)) {
                    this.OrderIDField = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        
        /// <summary>
        /// A required decimal compared with decimal.Equals, so 5.0m and 5.00m count as the same
        /// value and the first stored scale is kept.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public decimal Amount {
            get {
                return this.AmountField;
            }
            set {
                if ((this.AmountField.Equals(value) != true)) {
                    this.AmountField = value;
                    this.RaisePropertyChanged("Amount");
                }
            }
        }
        
        /// <summary>
        /// Omitted from the output when null; a message without this element reads back as null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string SageAccountRef {
            get {
                return this.SageAccountRefField;
            }
            set {
                // Reference comparison: an equal string held in a separate instance is still
                // assigned and still reported.
                if ((object.ReferenceEquals(this.SageAccountRefField, value) != true)) {
                    this.SageAccountRefField = value;
                    this.RaisePropertyChanged("SageAccountRef");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string CustomerName {
            get {
                return this.CustomerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerNameField, value) != true)) {
                    this.CustomerNameField = value;
                    this.RaisePropertyChanged("CustomerName");
                }
            }
        }
        
        /// <summary>
        /// Lower-case property name doubles as the element name, so it must stay spelled this way
        /// on both sides.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public TransactionType transactionType {
            get {
                return this.transactionTypeField;
            }
            set {
                if ((this.transactionTypeField.Equals(value) != true)) {
                    this.transactionTypeField = value;
                    this.RaisePropertyChanged("transactionType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public int SalesChannelID {
            get {
                return this.SalesChannelIDField;
            }
            set {
                if ((this.SalesChannelIDField.Equals(value) != true)) {
                    this.SalesChannelIDField = value;
                    this.RaisePropertyChanged("SalesChannelID");
                }
            }
        }
        
        /// <summary>
        /// Optional text alongside the required SalesChannelID; nothing here keeps the two
        /// consistent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string SalesChannel {
            get {
                return this.SalesChannelField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesChannelField, value) != true)) {
                    this.SalesChannelField = value;
                    this.RaisePropertyChanged("SalesChannel");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string BankNominal {
            get {
                return this.BankNominalField;
            }
            set {
                if ((object.ReferenceEquals(this.BankNominalField, value) != true)) {
                    this.BankNominalField = value;
                    this.RaisePropertyChanged("BankNominal");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string SalesNominal {
            get {
                return this.SalesNominalField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesNominalField, value) != true)) {
                    this.SalesNominalField = value;
                    this.RaisePropertyChanged("SalesNominal");
                }
            }
        }
        
        /// <summary>
        /// The two accounting references are independent optional strings, written only when
        /// non-null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string AccountingPrimaryReference {
            get {
                return this.AccountingPrimaryReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountingPrimaryReferenceField, value) != true)) {
                    this.AccountingPrimaryReferenceField = value;
                    this.RaisePropertyChanged("AccountingPrimaryReference");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string AccountingSecondaryReference {
            get {
                return this.AccountingSecondaryReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountingSecondaryReferenceField, value) != true)) {
                    this.AccountingSecondaryReferenceField = value;
                    this.RaisePropertyChanged("AccountingSecondaryReference");
                }
            }
        }
        
        /// <summary>
        /// Reference equality means only assigning a different object, or null, raises
        /// PropertyChanged; changing properties on the SalesInvoice already held raises nothing on
        /// the allocation.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public SalesInvoice SalesInvoice {
            get {
                return this.SalesInvoiceField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesInvoiceField, value) != true)) {
                    this.SalesInvoiceField = value;
                    this.RaisePropertyChanged("SalesInvoice");
                }
            }
        }
        
        /// <summary>
        /// Same rules as SalesInvoice: null is omitted on write, and edits inside the held receipt
        /// are not reported at this level.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public SalesReceipt SalesReceipt {
            get {
                return this.SalesReceiptField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesReceiptField, value) != true)) {
                    this.SalesReceiptField = value;
                    this.RaisePropertyChanged("SalesReceipt");
                }
            }
        }
        
        /// <summary>
        /// Optional like the other document references; nothing here limits how many of the four
        /// references are set at once.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public SalesCreditNote SalesCreditNote {
            get {
                return this.SalesCreditNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesCreditNoteField, value) != true)) {
                    this.SalesCreditNoteField = value;
                    this.RaisePropertyChanged("SalesCreditNote");
                }
            }
        }
        
        /// <summary>
        /// Holds a full SalesPayment, written with all of that payment's own members nested inside
        /// the allocation's element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public SalesPayment SalesPayment {
            get {
                return this.SalesPaymentField;
            }
            set {
                // Replacing the payment with another object raises the event here, but changes the
                // payment itself raises go only to the payment's own subscribers.
                if ((object.ReferenceEquals(this.SalesPaymentField, value) != true)) {
                    this.SalesPaymentField = value;
                    this.RaisePropertyChanged("SalesPayment");
                }
            }
        }
        
        /// <summary>
        /// Last ordered member (Order 18); left out when null, so a reader sees null rather than a
        /// default code.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrencyCodeField, value) != true)) {
                    this.CurrencyCodeField = value;
                    this.RaisePropertyChanged("CurrencyCode");
                }
            }
        }
        
        /// <summary>
        /// Fires after the field has been updated, on whatever thread ran the setter.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Called only from the setters of this class, and only after a real change has been
        /// stored.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Taking a local copy keeps a handler removed concurrently from causing a null call
            // between the check and the invoke.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // Each call allocates a new PropertyChangedEventArgs carrying the name, and
                // handlers run synchronously before the setter returns.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
