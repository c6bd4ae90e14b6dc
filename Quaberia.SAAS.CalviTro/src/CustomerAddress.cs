/*
 * Holds one customer address record as a data contract: each value sits in a private nullable
 * field behind a public property, and no logic links one value to another. DataContractSerializer
 * reads and writes the properties marked DataMember in their Order sequence, and writes
 * CustomerCode first because it has no Order. Members marked IsRequired must be present in
 * incoming XML, while the other members are left out of the output when they are null. Incoming
 * elements the contract does not know are kept in ExtensionData, so they survive a read and write
 * round trip. Each data member setter stores a value only when it differs from the current one,
 * then calls RaisePropertyChanged so listeners hear only of real changes.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    
    
    /// <summary>
    /// Serializable lets field-based formatters copy the private fields, but DataContract makes
    /// DataContractSerializer use only the DataMember properties. Name and Namespace fix the
    /// contract identity the serializer matches against, so changing either one stops it from
    /// matching messages that use the current names. DebuggerStepThrough makes the debugger step
    /// over every accessor here instead of into it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CustomerAddress", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    public class CustomerAddress : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// NonSerialized keeps this field out of formatter-based serialization, so a binary copy of
        /// the object drops any unknown elements gathered by the data contract serializer. It is
        /// reached only through ExtensionData.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Backs CustomerCode and starts as null like every field here, so a new instance
        /// serializes CustomerCode as a nil element until a caller sets it.
        /// </summary>
        private string CustomerCodeField;
        
        /// <summary>
        /// Nullable even though its property is IsRequired: a required member must appear as an
        /// element in the XML, but that element may still be nil, and this field then holds null.
        /// </summary>
        private System.Nullable<int> AddressNoField;

        /// <summary>
        /// OptionalField lets formatter-based deserialization accept a stream that lacks this
        /// field; the field is then left at null. The same mark sits on every field whose property
        /// is not IsRequired.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TownField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountyField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostcodeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FaxField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        /// <summary>
        /// Three-state value: null is kept distinct from false, so a caller reading it must handle
        /// HasValue before using Value. Like the other fields with no OptionalField mark, its
        /// property is IsRequired.
        /// </summary>
        private System.Nullable<bool> IsDefaultStatementAddressField;
        
        private System.Nullable<bool> IsDefaultInvoiceAddressField;
        
        private System.Nullable<bool> IsDefaultDeliveryAddressField;
        
        private System.Nullable<bool> IsDeliveryAddressField;
        
        private System.Nullable<bool> SuppressAccountNameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeliveryRouteField;

        /// <summary>
        /// Holds a modEnumsExportCode or null; when null, the property's EmitDefaultValue=false
        /// keeps the element out of the output altogether.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsExportCode> ExportCodeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryCodeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsECTransaction> ECTransactionCodeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsECTransport> ECTransportCodeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsECDelivery> ECDeliveryCodeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BranchIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxRegistrationNoField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactTitleField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactInitialsField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactForenameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactSurnameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactSaluteField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactJobTitleField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactPhoneExtensionField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactHomePhoneField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactMobileNumberField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultSalesAnalysisField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllocatedUserField;

        /// <summary>
        /// A nullable DateTime; null means no value and drops the element on output, whereas any
        /// DateTime, even DateTime.MinValue, is written because only null counts as the default of
        /// a nullable.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> RecallTimeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SecurityLevelNoField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CCEmailField;
        
        /// <summary>
        /// One of the required nullable flags that sit among optional members; it keeps its null,
        /// true or false exactly as received or set, with no defaulting here.
        /// </summary>
        private System.Nullable<bool> DateStampNotesIfChangedField;
        
        private System.Nullable<bool> DoNotEmailField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateAllocatedField;
        
        private System.Nullable<bool> DoNotUseField;
        
        /// <summary>
        /// Stored and sent like the other flags; this class only carries it and acts on none of its
        /// values itself.
        /// </summary>
        private System.Nullable<bool> InsertIfNotFoundField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppendToNotesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotesField;

        /// <summary>
        /// First of twenty numbered free string slots. Each slot has its own field, property and
        /// Order, so adding a slot means adding all three and picking an Order that keeps the
        /// sequence the other side expects.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar3Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar4Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar5Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar6Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar7Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar8Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar9Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar10Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar11Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar12Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar13Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar14Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar15Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar16Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar17Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar18Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar19Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar20Field;

        /// <summary>
        /// The numbered number slots mix types: 1 to 3 and 7 to 11 are double, 4 to 6 are decimal.
        /// The type decides both the XML schema type written and how the setter compares values.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber3Field;

        /// <summary>
        /// Decimal instead of double, so values such as 0.1 are held exactly in base ten instead of
        /// as a binary approximation.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber4Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber5Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber6Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber7Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber8Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber9Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber10Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomUserNumber11Field;

        /// <summary>
        /// First of fifteen optional date slots; each is a full DateTime, time of day included, and
        /// nothing here truncates to a date.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate3Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate4Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate5Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate6Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate7Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate8Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate9Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate10Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate11Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate12Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate13Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate14Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate15Field;

        /// <summary>
        /// Stored as a full DateTime, the same as the date slots; nothing in this class strips the
        /// date part or keeps only the time.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserTime1Field;
        
        /// <summary>
        /// The twelve flag fields carry no OptionalField, unlike the other custom slots, and their
        /// properties are IsRequired. Incoming XML must therefore include all twelve elements, even
        /// if nil.
        /// </summary>
        private System.Nullable<bool> CustomUserFlag1Field;
        
        private System.Nullable<bool> CustomUserFlag2Field;
        
        private System.Nullable<bool> CustomUserFlag3Field;
        
        private System.Nullable<bool> CustomUserFlag4Field;
        
        private System.Nullable<bool> CustomUserFlag5Field;
        
        private System.Nullable<bool> CustomUserFlag6Field;
        
        private System.Nullable<bool> CustomUserFlag7Field;
        
        private System.Nullable<bool> CustomUserFlag8Field;
        
        private System.Nullable<bool> CustomUserFlag9Field;
        
        private System.Nullable<bool> CustomUserFlag10Field;
        
        private System.Nullable<bool> CustomUserFlag11Field;
        
        private System.Nullable<bool> CustomUserFlag12Field;

        /// <summary>
        /// First of ten optional text slots, stored and compared exactly like the CustomUserChar
        /// slots and placed after the flags in the Order sequence.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText3Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText4Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText5Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText6Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText7Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText8Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText9Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserText10Field;

        /// <summary>
        /// Optional nullable int; null is omitted on output, but 0 is written, since only null is
        /// the default of a nullable.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PrimaryKeyField;
        
        /// <summary>
        /// A required nullable flag placed near the end of the sequence, between PrimaryKey and
        /// ErrorMessage.
        /// </summary>
        private System.Nullable<bool> PartialDataField;

        /// <summary>
        /// Optional string that closes the field list; null keeps it out of the output.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;

        /// <summary>
        /// DataContractSerializer fills this with the elements it does not recognise while reading,
        /// and writes them back when the same object is serialized again, so data from a wider
        /// contract is not lost in transit. Browsable(false) hides it from property grids and
        /// designers.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            // Unlike the data members, this setter neither checks for a change nor raises
            // PropertyChanged, so replacing the extension data goes unnoticed by listeners.
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Has no Order, so the serializer writes it ahead of every ordered member. IsRequired
        /// makes reading XML that lacks this element throw SerializationException, and a null value
        /// is written as a nil element instead of being left out.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CustomerCode {
            get {
                return this.CustomerCodeField;
            }
            set {
                // Compares references, not text: assigning the same string instance does nothing,
                // but an equal string built separately, such as the same code read twice from
                // input, replaces the field and raises the event. Null replaced by null counts as
                // no change.
                if ((object.ReferenceEquals(this.CustomerCodeField, value) != true)) {
                    this.CustomerCodeField = value;
                    this.RaisePropertyChanged("CustomerCode");
                }
            }
        }
        
        /// <summary>
        /// Required with Order 1, so it is written straight after CustomerCode; a null value still
        /// produces an element, marked nil.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.Nullable<int> AddressNo {
            get {
                return this.AddressNoField;
            }
            set {
                // Nullable<int>.Equals compares by value and treats two nulls as equal: setting 5
                // over 5 raises nothing, while setting 0 over null raises AddressNo, because null
                // and 0 differ.
                if ((this.AddressNoField.Equals(value) != true)) {
                    this.AddressNoField = value;
                    this.RaisePropertyChanged("AddressNo");
                }
            }
        }
        
        /// <summary>
        /// EmitDefaultValue=false leaves out the element when the value is null, so a receiver sees
        /// it absent instead of nil. Any non-null string is written as given.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                // Same reference test as CustomerCode: only a different string instance, or a move
                // between null and a string, stores the value and notifies listeners.
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        /// <summary>
        /// Order 3, straight after Address. The Order values in this class run without gaps from 1
        /// to 116, so inserting a member means shifting the numbers after it or choosing a value
        /// that keeps the intended place.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Town {
            get {
                return this.TownField;
            }
            set {
                if ((object.ReferenceEquals(this.TownField, value) != true)) {
                    this.TownField = value;
                    this.RaisePropertyChanged("Town");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 4; it is stored as given and not validated against Town or
        /// Postcode.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string County {
            get {
                return this.CountyField;
            }
            set {
                if ((object.ReferenceEquals(this.CountyField, value) != true)) {
                    this.CountyField = value;
                    this.RaisePropertyChanged("County");
                }
            }
        }
        
        /// <summary>
        /// Stored as given, with no format check or normalisation, so spacing and letter case reach
        /// the serializer unchanged.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string Postcode {
            get {
                return this.PostcodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PostcodeField, value) != true)) {
                    this.PostcodeField = value;
                    this.RaisePropertyChanged("Postcode");
                }
            }
        }
        
        /// <summary>
        /// Held separately from CountryCode at Order 17; the class never derives one from the
        /// other, so a caller must set both when both matter.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string Country {
            get {
                return this.CountryField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryField, value) != true)) {
                    this.CountryField = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 7; like the other contact numbers it is free text with no
        /// format check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string Phone {
            get {
                return this.PhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneField, value) != true)) {
                    this.PhoneField = value;
                    this.RaisePropertyChanged("Phone");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 8, stored and notified exactly like Phone.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string Fax {
            get {
                return this.FaxField;
            }
            set {
                if ((object.ReferenceEquals(this.FaxField, value) != true)) {
                    this.FaxField = value;
                    this.RaisePropertyChanged("Fax");
                }
            }
        }
        
        /// <summary>
        /// Free text with no address validation, stored and sent unchanged; CCEmail at Order 37 is
        /// a separate member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        /// <summary>
        /// First of five required flags at Orders 10 to 14. Each must appear in incoming XML, and a
        /// null value is written as nil, not omitted.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public System.Nullable<bool> IsDefaultStatementAddress {
            get {
                return this.IsDefaultStatementAddressField;
            }
            set {
                // Nullable<bool>.Equals: setting true over true raises nothing, setting false over
                // null raises IsDefaultStatementAddress, and clearing a value back to null
                // notifies as well.
                if ((this.IsDefaultStatementAddressField.Equals(value) != true)) {
                    this.IsDefaultStatementAddressField = value;
                    this.RaisePropertyChanged("IsDefaultStatementAddress");
                }
            }
        }
        
        /// <summary>
        /// This class does nothing to keep the default flags consistent with each other; any mix of
        /// true, false and null can be set and sent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.Nullable<bool> IsDefaultInvoiceAddress {
            get {
                return this.IsDefaultInvoiceAddressField;
            }
            set {
                if ((this.IsDefaultInvoiceAddressField.Equals(value) != true)) {
                    this.IsDefaultInvoiceAddressField = value;
                    this.RaisePropertyChanged("IsDefaultInvoiceAddress");
                }
            }
        }
        
        /// <summary>
        /// Required like its neighbours, so omitting it from incoming XML fails deserialization,
        /// even though the value itself may be null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public System.Nullable<bool> IsDefaultDeliveryAddress {
            get {
                return this.IsDefaultDeliveryAddressField;
            }
            set {
                if ((this.IsDefaultDeliveryAddressField.Equals(value) != true)) {
                    this.IsDefaultDeliveryAddressField = value;
                    this.RaisePropertyChanged("IsDefaultDeliveryAddress");
                }
            }
        }
        
        /// <summary>
        /// Kept separate from IsDefaultDeliveryAddress; setting one never changes the other.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.Nullable<bool> IsDeliveryAddress {
            get {
                return this.IsDeliveryAddressField;
            }
            set {
                if ((this.IsDeliveryAddressField.Equals(value) != true)) {
                    this.IsDeliveryAddressField = value;
                    this.RaisePropertyChanged("IsDeliveryAddress");
                }
            }
        }
        
        /// <summary>
        /// Last of the required flags in this block, at Order 14; the members after it through
        /// Order 37 are all optional.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public System.Nullable<bool> SuppressAccountName {
            get {
                return this.SuppressAccountNameField;
            }
            set {
                if ((this.SuppressAccountNameField.Equals(value) != true)) {
                    this.SuppressAccountNameField = value;
                    this.RaisePropertyChanged("SuppressAccountName");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 15, left out of the output when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string DeliveryRoute {
            get {
                return this.DeliveryRouteField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryRouteField, value) != true)) {
                    this.DeliveryRouteField = value;
                    this.RaisePropertyChanged("DeliveryRoute");
                }
            }
        }
        
        /// <summary>
        /// A nullable modEnumsExportCode; the setter compares by underlying enum value, so
        /// assigning the same member again raises nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public System.Nullable<modEnumsExportCode> ExportCode {
            get {
                return this.ExportCodeField;
            }
            set {
                // Nullable<T>.Equals on an enum compares underlying values, so two distinct names
                // defined with the same number also count as unchanged.
                if ((this.ExportCodeField.Equals(value) != true)) {
                    this.ExportCodeField = value;
                    this.RaisePropertyChanged("ExportCode");
                }
            }
        }
        
        /// <summary>
        /// Plain string, not an enum like ExportCode, so any text can be stored; nothing here ties
        /// it to Country.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string CountryCode {
            get {
                return this.CountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryCodeField, value) != true)) {
                    this.CountryCodeField = value;
                    this.RaisePropertyChanged("CountryCode");
                }
            }
        }
        
        /// <summary>
        /// First of three nullable enum members at Orders 18 to 20; each is omitted on output when
        /// null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public System.Nullable<modEnumsECTransaction> ECTransactionCode {
            get {
                return this.ECTransactionCodeField;
            }
            set {
                if ((this.ECTransactionCodeField.Equals(value) != true)) {
                    this.ECTransactionCodeField = value;
                    this.RaisePropertyChanged("ECTransactionCode");
                }
            }
        }
        
        /// <summary>
        /// Independent of ECTransactionCode and ECDeliveryCode; the class sets, checks and sends
        /// each one on its own.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public System.Nullable<modEnumsECTransport> ECTransportCode {
            get {
                return this.ECTransportCodeField;
            }
            set {
                if ((this.ECTransportCodeField.Equals(value) != true)) {
                    this.ECTransportCodeField = value;
                    this.RaisePropertyChanged("ECTransportCode");
                }
            }
        }
        
        /// <summary>
        /// Last of the enum block, followed by the string members BranchID and TaxRegistrationNo.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public System.Nullable<modEnumsECDelivery> ECDeliveryCode {
            get {
                return this.ECDeliveryCodeField;
            }
            set {
                if ((this.ECDeliveryCodeField.Equals(value) != true)) {
                    this.ECDeliveryCodeField = value;
                    this.RaisePropertyChanged("ECDeliveryCode");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 21, stored as given.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string BranchID {
            get {
                return this.BranchIDField;
            }
            set {
                if ((object.ReferenceEquals(this.BranchIDField, value) != true)) {
                    this.BranchIDField = value;
                    this.RaisePropertyChanged("BranchID");
                }
            }
        }
        
        /// <summary>
        /// Stored as given, with no format or check-digit validation in this class.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string TaxRegistrationNo {
            get {
                return this.TaxRegistrationNoField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxRegistrationNoField, value) != true)) {
                    this.TaxRegistrationNoField = value;
                    this.RaisePropertyChanged("TaxRegistrationNo");
                }
            }
        }
        
        /// <summary>
        /// Contact is a single string sent alongside the split name parts at Orders 24 to 28;
        /// nothing here builds one from the others or keeps them in step.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string Contact {
            get {
                return this.ContactField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactField, value) != true)) {
                    this.ContactField = value;
                    this.RaisePropertyChanged("Contact");
                }
            }
        }
        
        /// <summary>
        /// First of the split contact name parts; each is optional and left out when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string ContactTitle {
            get {
                return this.ContactTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactTitleField, value) != true)) {
                    this.ContactTitleField = value;
                    this.RaisePropertyChanged("ContactTitle");
                }
            }
        }
        
        /// <summary>
        /// Stored independently of ContactForename; initials are not derived from it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string ContactInitials {
            get {
                return this.ContactInitialsField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactInitialsField, value) != true)) {
                    this.ContactInitialsField = value;
                    this.RaisePropertyChanged("ContactInitials");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 26, set and notified on its own.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string ContactForename {
            get {
                return this.ContactForenameField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactForenameField, value) != true)) {
                    this.ContactForenameField = value;
                    this.RaisePropertyChanged("ContactForename");
                }
            }
        }
        
        /// <summary>
        /// Order 27, followed by ContactSalute; both are optional.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public string ContactSurname {
            get {
                return this.ContactSurnameField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactSurnameField, value) != true)) {
                    this.ContactSurnameField = value;
                    this.RaisePropertyChanged("ContactSurname");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 28, the last of the name parts.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string ContactSalute {
            get {
                return this.ContactSaluteField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactSaluteField, value) != true)) {
                    this.ContactSaluteField = value;
                    this.RaisePropertyChanged("ContactSalute");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 29, stored as given.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string ContactJobTitle {
            get {
                return this.ContactJobTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactJobTitleField, value) != true)) {
                    this.ContactJobTitleField = value;
                    this.RaisePropertyChanged("ContactJobTitle");
                }
            }
        }
        
        /// <summary>
        /// Held separately from Phone; the class does not join the extension to any number.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string ContactPhoneExtension {
            get {
                return this.ContactPhoneExtensionField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactPhoneExtensionField, value) != true)) {
                    this.ContactPhoneExtensionField = value;
                    this.RaisePropertyChanged("ContactPhoneExtension");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 31; like every phone member it carries no format check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string ContactHomePhone {
            get {
                return this.ContactHomePhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactHomePhoneField, value) != true)) {
                    this.ContactHomePhoneField = value;
                    this.RaisePropertyChanged("ContactHomePhone");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 32, the last of the contact block.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string ContactMobileNumber {
            get {
                return this.ContactMobileNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactMobileNumberField, value) != true)) {
                    this.ContactMobileNumberField = value;
                    this.RaisePropertyChanged("ContactMobileNumber");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 33, carried without interpretation.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public string DefaultSalesAnalysis {
            get {
                return this.DefaultSalesAnalysisField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultSalesAnalysisField, value) != true)) {
                    this.DefaultSalesAnalysisField = value;
                    this.RaisePropertyChanged("DefaultSalesAnalysis");
                }
            }
        }
        
        /// <summary>
        /// Separate from DateAllocated at Order 40; setting one never touches the other, so a
        /// caller must keep them in step if both matter.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string AllocatedUser {
            get {
                return this.AllocatedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.AllocatedUserField, value) != true)) {
                    this.AllocatedUserField = value;
                    this.RaisePropertyChanged("AllocatedUser");
                }
            }
        }
        
        /// <summary>
        /// Optional DateTime at Order 35; the full date and time and its Kind are passed to the
        /// serializer as held.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
        public System.Nullable<System.DateTime> RecallTime {
            get {
                return this.RecallTimeField;
            }
            set {
                // DateTime equality compares ticks only, so replacing a Local value with a Utc
                // value of the same ticks counts as unchanged: the field keeps the old Kind and no
                // event fires.
                if ((this.RecallTimeField.Equals(value) != true)) {
                    this.RecallTimeField = value;
                    this.RaisePropertyChanged("RecallTime");
                }
            }
        }
        
        /// <summary>
        /// Optional int at Order 36; null is omitted, while 0 or a negative number is written,
        /// since nothing here limits the range.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public System.Nullable<int> SecurityLevelNo {
            get {
                return this.SecurityLevelNoField;
            }
            set {
                if ((this.SecurityLevelNoField.Equals(value) != true)) {
                    this.SecurityLevelNoField = value;
                    this.RaisePropertyChanged("SecurityLevelNo");
                }
            }
        }
        
        /// <summary>
        /// Second e-mail string, independent of Email at Order 9 and equally unchecked.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=37)]
        public string CCEmail {
            get {
                return this.CCEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.CCEmailField, value) != true)) {
                    this.CCEmailField = value;
                    this.RaisePropertyChanged("CCEmail");
                }
            }
        }
        
        /// <summary>
        /// Required flag at Order 38, in the middle of a run of otherwise optional members, so
        /// incoming XML must carry it even when its neighbours are absent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public System.Nullable<bool> DateStampNotesIfChanged {
            get {
                return this.DateStampNotesIfChangedField;
            }
            set {
                if ((this.DateStampNotesIfChangedField.Equals(value) != true)) {
                    this.DateStampNotesIfChangedField = value;
                    this.RaisePropertyChanged("DateStampNotesIfChanged");
                }
            }
        }
        
        /// <summary>
        /// Required at Order 39, between the required DateStampNotesIfChanged and the optional
        /// DateAllocated.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=39)]
        public System.Nullable<bool> DoNotEmail {
            get {
                return this.DoNotEmailField;
            }
            set {
                if ((this.DoNotEmailField.Equals(value) != true)) {
                    this.DoNotEmailField = value;
                    this.RaisePropertyChanged("DoNotEmail");
                }
            }
        }
        
        /// <summary>
        /// Optional DateTime; the same ticks-only equality as RecallTime applies when it is set.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=40)]
        public System.Nullable<System.DateTime> DateAllocated {
            get {
                return this.DateAllocatedField;
            }
            set {
                if ((this.DateAllocatedField.Equals(value) != true)) {
                    this.DateAllocatedField = value;
                    this.RaisePropertyChanged("DateAllocated");
                }
            }
        }
        
        /// <summary>
        /// Required flag at Order 41; this class only stores it and does not block use of the
        /// object when it is true.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=41)]
        public System.Nullable<bool> DoNotUse {
            get {
                return this.DoNotUseField;
            }
            set {
                if ((this.DoNotUseField.Equals(value) != true)) {
                    this.DoNotUseField = value;
                    this.RaisePropertyChanged("DoNotUse");
                }
            }
        }
        
        /// <summary>
        /// Required flag at Order 42; like DoNotUse it is only carried here, with no effect inside
        /// this class.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=42)]
        public System.Nullable<bool> InsertIfNotFound {
            get {
                return this.InsertIfNotFoundField;
            }
            set {
                if ((this.InsertIfNotFoundField.Equals(value) != true)) {
                    this.InsertIfNotFoundField = value;
                    this.RaisePropertyChanged("InsertIfNotFound");
                }
            }
        }
        
        /// <summary>
        /// Kept apart from Notes at Order 44; the class never merges the two strings.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=43)]
        public string AppendToNotes {
            get {
                return this.AppendToNotesField;
            }
            set {
                if ((object.ReferenceEquals(this.AppendToNotesField, value) != true)) {
                    this.AppendToNotesField = value;
                    this.RaisePropertyChanged("AppendToNotes");
                }
            }
        }
        
        /// <summary>
        /// Optional string at Order 44; any length is stored and sent unchanged.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=44)]
        public string Notes {
            get {
                return this.NotesField;
            }
            set {
                if ((object.ReferenceEquals(this.NotesField, value) != true)) {
                    this.NotesField = value;
                    this.RaisePropertyChanged("Notes");
                }
            }
        }
        
        /// <summary>
        /// Starts the block of twenty optional string slots at Orders 45 to 64; each slot is
        /// independent, and none is checked for length or content.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=45)]
        public string CustomUserChar1 {
            get {
                return this.CustomUserChar1Field;
            }
            set {
                // Setting null over a string raises CustomUserChar1, and on the next serialization
                // the element disappears, because EmitDefaultValue=false leaves out null.
                if ((object.ReferenceEquals(this.CustomUserChar1Field, value) != true)) {
                    this.CustomUserChar1Field = value;
                    this.RaisePropertyChanged("CustomUserChar1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=46)]
        public string CustomUserChar2 {
            get {
                return this.CustomUserChar2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar2Field, value) != true)) {
                    this.CustomUserChar2Field = value;
                    this.RaisePropertyChanged("CustomUserChar2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=47)]
        public string CustomUserChar3 {
            get {
                return this.CustomUserChar3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar3Field, value) != true)) {
                    this.CustomUserChar3Field = value;
                    this.RaisePropertyChanged("CustomUserChar3");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=48)]
        public string CustomUserChar4 {
            get {
                return this.CustomUserChar4Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar4Field, value) != true)) {
                    this.CustomUserChar4Field = value;
                    this.RaisePropertyChanged("CustomUserChar4");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=49)]
        public string CustomUserChar5 {
            get {
                return this.CustomUserChar5Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar5Field, value) != true)) {
                    this.CustomUserChar5Field = value;
                    this.RaisePropertyChanged("CustomUserChar5");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=50)]
        public string CustomUserChar6 {
            get {
                return this.CustomUserChar6Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar6Field, value) != true)) {
                    this.CustomUserChar6Field = value;
                    this.RaisePropertyChanged("CustomUserChar6");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=51)]
        public string CustomUserChar7 {
            get {
                return this.CustomUserChar7Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar7Field, value) != true)) {
                    this.CustomUserChar7Field = value;
                    this.RaisePropertyChanged("CustomUserChar7");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=52)]
        public string CustomUserChar8 {
            get {
                return this.CustomUserChar8Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar8Field, value) != true)) {
                    this.CustomUserChar8Field = value;
                    this.RaisePropertyChanged("CustomUserChar8");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=53)]
        public string CustomUserChar9 {
            get {
                return this.CustomUserChar9Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar9Field, value) != true)) {
                    this.CustomUserChar9Field = value;
                    this.RaisePropertyChanged("CustomUserChar9");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=54)]
        public string CustomUserChar10 {
            get {
                return this.CustomUserChar10Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar10Field, value) != true)) {
                    this.CustomUserChar10Field = value;
                    this.RaisePropertyChanged("CustomUserChar10");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=55)]
        public string CustomUserChar11 {
            get {
                return this.CustomUserChar11Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar11Field, value) != true)) {
                    this.CustomUserChar11Field = value;
                    this.RaisePropertyChanged("CustomUserChar11");
                }
            }
        }
        
        /// <summary>
        /// Same pattern as the other slots: a new string instance always notifies, even when its
        /// text matches the stored one.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=56)]
        public string CustomUserChar12 {
            get {
                return this.CustomUserChar12Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar12Field, value) != true)) {
                    this.CustomUserChar12Field = value;
                    this.RaisePropertyChanged("CustomUserChar12");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=57)]
        public string CustomUserChar13 {
            get {
                return this.CustomUserChar13Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar13Field, value) != true)) {
                    this.CustomUserChar13Field = value;
                    this.RaisePropertyChanged("CustomUserChar13");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=58)]
        public string CustomUserChar14 {
            get {
                return this.CustomUserChar14Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar14Field, value) != true)) {
                    this.CustomUserChar14Field = value;
                    this.RaisePropertyChanged("CustomUserChar14");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=59)]
        public string CustomUserChar15 {
            get {
                return this.CustomUserChar15Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar15Field, value) != true)) {
                    this.CustomUserChar15Field = value;
                    this.RaisePropertyChanged("CustomUserChar15");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=60)]
        public string CustomUserChar16 {
            get {
                return this.CustomUserChar16Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar16Field, value) != true)) {
                    this.CustomUserChar16Field = value;
                    this.RaisePropertyChanged("CustomUserChar16");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=61)]
        public string CustomUserChar17 {
            get {
                return this.CustomUserChar17Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar17Field, value) != true)) {
                    this.CustomUserChar17Field = value;
                    this.RaisePropertyChanged("CustomUserChar17");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=62)]
        public string CustomUserChar18 {
            get {
                return this.CustomUserChar18Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar18Field, value) != true)) {
                    this.CustomUserChar18Field = value;
                    this.RaisePropertyChanged("CustomUserChar18");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=63)]
        public string CustomUserChar19 {
            get {
                return this.CustomUserChar19Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar19Field, value) != true)) {
                    this.CustomUserChar19Field = value;
                    this.RaisePropertyChanged("CustomUserChar19");
                }
            }
        }
        
        /// <summary>
        /// Last string slot at Order 64; the number block begins at Order 65.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=64)]
        public string CustomUserChar20 {
            get {
                return this.CustomUserChar20Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar20Field, value) != true)) {
                    this.CustomUserChar20Field = value;
                    this.RaisePropertyChanged("CustomUserChar20");
                }
            }
        }
        
        /// <summary>
        /// First double slot, at Order 65. Null is omitted, but 0.0 is written, because only null
        /// is the default of a nullable double.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=65)]
        public System.Nullable<double> CustomUserNumber1 {
            get {
                return this.CustomUserNumber1Field;
            }
            set {
                // double.Equals treats NaN as equal to NaN, so assigning NaN twice raises
                // CustomUserNumber1 once; 0.0 and -0.0 also compare equal, so the sign change is
                // not stored.
                if ((this.CustomUserNumber1Field.Equals(value) != true)) {
                    this.CustomUserNumber1Field = value;
                    this.RaisePropertyChanged("CustomUserNumber1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=66)]
        public System.Nullable<double> CustomUserNumber2 {
            get {
                return this.CustomUserNumber2Field;
            }
            set {
                if ((this.CustomUserNumber2Field.Equals(value) != true)) {
                    this.CustomUserNumber2Field = value;
                    this.RaisePropertyChanged("CustomUserNumber2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=67)]
        public System.Nullable<double> CustomUserNumber3 {
            get {
                return this.CustomUserNumber3Field;
            }
            set {
                if ((this.CustomUserNumber3Field.Equals(value) != true)) {
                    this.CustomUserNumber3Field = value;
                    this.RaisePropertyChanged("CustomUserNumber3");
                }
            }
        }
        
        /// <summary>
        /// First decimal slot, Orders 68 to 70; the XML carries it as a decimal, not a double.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=68)]
        public System.Nullable<decimal> CustomUserNumber4 {
            get {
                return this.CustomUserNumber4Field;
            }
            set {
                // Decimal equality ignores scale: setting 1.00m over 1.0m counts as unchanged, so
                // the field keeps 1.0m and no event fires.
                if ((this.CustomUserNumber4Field.Equals(value) != true)) {
                    this.CustomUserNumber4Field = value;
                    this.RaisePropertyChanged("CustomUserNumber4");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=69)]
        public System.Nullable<decimal> CustomUserNumber5 {
            get {
                return this.CustomUserNumber5Field;
            }
            set {
                if ((this.CustomUserNumber5Field.Equals(value) != true)) {
                    this.CustomUserNumber5Field = value;
                    this.RaisePropertyChanged("CustomUserNumber5");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=70)]
        public System.Nullable<decimal> CustomUserNumber6 {
            get {
                return this.CustomUserNumber6Field;
            }
            set {
                if ((this.CustomUserNumber6Field.Equals(value) != true)) {
                    this.CustomUserNumber6Field = value;
                    this.RaisePropertyChanged("CustomUserNumber6");
                }
            }
        }
        
        /// <summary>
        /// Back to double after the three decimal slots; the slot numbers do not show the type
        /// change, so check the declared type before assigning.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=71)]
        public System.Nullable<double> CustomUserNumber7 {
            get {
                return this.CustomUserNumber7Field;
            }
            set {
                if ((this.CustomUserNumber7Field.Equals(value) != true)) {
                    this.CustomUserNumber7Field = value;
                    this.RaisePropertyChanged("CustomUserNumber7");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=72)]
        public System.Nullable<double> CustomUserNumber8 {
            get {
                return this.CustomUserNumber8Field;
            }
            set {
                if ((this.CustomUserNumber8Field.Equals(value) != true)) {
                    this.CustomUserNumber8Field = value;
                    this.RaisePropertyChanged("CustomUserNumber8");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=73)]
        public System.Nullable<double> CustomUserNumber9 {
            get {
                return this.CustomUserNumber9Field;
            }
            set {
                if ((this.CustomUserNumber9Field.Equals(value) != true)) {
                    this.CustomUserNumber9Field = value;
                    this.RaisePropertyChanged("CustomUserNumber9");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=74)]
        public System.Nullable<double> CustomUserNumber10 {
            get {
                return this.CustomUserNumber10Field;
            }
            set {
                if ((this.CustomUserNumber10Field.Equals(value) != true)) {
                    this.CustomUserNumber10Field = value;
                    this.RaisePropertyChanged("CustomUserNumber10");
                }
            }
        }
        
        /// <summary>
        /// Last number slot at Order 75, followed by the fifteen date slots.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=75)]
        public System.Nullable<double> CustomUserNumber11 {
            get {
                return this.CustomUserNumber11Field;
            }
            set {
                if ((this.CustomUserNumber11Field.Equals(value) != true)) {
                    this.CustomUserNumber11Field = value;
                    this.RaisePropertyChanged("CustomUserNumber11");
                }
            }
        }
        
        /// <summary>
        /// First date slot at Order 76; DateTime.MinValue is a real value here and is written,
        /// unlike null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=76)]
        public System.Nullable<System.DateTime> CustomUserDate1 {
            get {
                return this.CustomUserDate1Field;
            }
            set {
                // Ticks-only comparison: two values that differ only in Kind count as equal, so
                // the stored Kind stays as first set.
                if ((this.CustomUserDate1Field.Equals(value) != true)) {
                    this.CustomUserDate1Field = value;
                    this.RaisePropertyChanged("CustomUserDate1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=77)]
        public System.Nullable<System.DateTime> CustomUserDate2 {
            get {
                return this.CustomUserDate2Field;
            }
            set {
                if ((this.CustomUserDate2Field.Equals(value) != true)) {
                    this.CustomUserDate2Field = value;
                    this.RaisePropertyChanged("CustomUserDate2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=78)]
        public System.Nullable<System.DateTime> CustomUserDate3 {
            get {
                return this.CustomUserDate3Field;
            }
            set {
                if ((this.CustomUserDate3Field.Equals(value) != true)) {
                    this.CustomUserDate3Field = value;
                    this.RaisePropertyChanged("CustomUserDate3");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=79)]
        public System.Nullable<System.DateTime> CustomUserDate4 {
            get {
                return this.CustomUserDate4Field;
            }
            set {
                if ((this.CustomUserDate4Field.Equals(value) != true)) {
                    this.CustomUserDate4Field = value;
                    this.RaisePropertyChanged("CustomUserDate4");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=80)]
        public System.Nullable<System.DateTime> CustomUserDate5 {
            get {
                return this.CustomUserDate5Field;
            }
            set {
                if ((this.CustomUserDate5Field.Equals(value) != true)) {
                    this.CustomUserDate5Field = value;
                    this.RaisePropertyChanged("CustomUserDate5");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=81)]
        public System.Nullable<System.DateTime> CustomUserDate6 {
            get {
                return this.CustomUserDate6Field;
            }
            set {
                if ((this.CustomUserDate6Field.Equals(value) != true)) {
                    this.CustomUserDate6Field = value;
                    this.RaisePropertyChanged("CustomUserDate6");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=82)]
        public System.Nullable<System.DateTime> CustomUserDate7 {
            get {
                return this.CustomUserDate7Field;
            }
            set {
                if ((this.CustomUserDate7Field.Equals(value) != true)) {
                    this.CustomUserDate7Field = value;
                    this.RaisePropertyChanged("CustomUserDate7");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=83)]
        public System.Nullable<System.DateTime> CustomUserDate8 {
            get {
                return this.CustomUserDate8Field;
            }
            set {
                if ((this.CustomUserDate8Field.Equals(value) != true)) {
                    this.CustomUserDate8Field = value;
                    this.RaisePropertyChanged("CustomUserDate8");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=84)]
        public System.Nullable<System.DateTime> CustomUserDate9 {
            get {
                return this.CustomUserDate9Field;
            }
            set {
                if ((this.CustomUserDate9Field.Equals(value) != true)) {
                    this.CustomUserDate9Field = value;
                    this.RaisePropertyChanged("CustomUserDate9");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=85)]
        public System.Nullable<System.DateTime> CustomUserDate10 {
            get {
                return this.CustomUserDate10Field;
            }
            set {
                if ((this.CustomUserDate10Field.Equals(value) != true)) {
                    this.CustomUserDate10Field = value;
                    this.RaisePropertyChanged("CustomUserDate10");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=86)]
        public System.Nullable<System.DateTime> CustomUserDate11 {
            get {
                return this.CustomUserDate11Field;
            }
            set {
                if ((this.CustomUserDate11Field.Equals(value) != true)) {
                    this.CustomUserDate11Field = value;
                    this.RaisePropertyChanged("CustomUserDate11");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=87)]
        public System.Nullable<System.DateTime> CustomUserDate12 {
            get {
                return this.CustomUserDate12Field;
            }
            set {
                if ((this.CustomUserDate12Field.Equals(value) != true)) {
                    this.CustomUserDate12Field = value;
                    this.RaisePropertyChanged("CustomUserDate12");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=88)]
        public System.Nullable<System.DateTime> CustomUserDate13 {
            get {
                return this.CustomUserDate13Field;
            }
            set {
                if ((this.CustomUserDate13Field.Equals(value) != true)) {
                    this.CustomUserDate13Field = value;
                    this.RaisePropertyChanged("CustomUserDate13");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=89)]
        public System.Nullable<System.DateTime> CustomUserDate14 {
            get {
                return this.CustomUserDate14Field;
            }
            set {
                if ((this.CustomUserDate14Field.Equals(value) != true)) {
                    this.CustomUserDate14Field = value;
                    this.RaisePropertyChanged("CustomUserDate14");
                }
            }
        }
        
        /// <summary>
        /// Last date slot, at Order 90.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=90)]
        public System.Nullable<System.DateTime> CustomUserDate15 {
            get {
                return this.CustomUserDate15Field;
            }
            set {
                if ((this.CustomUserDate15Field.Equals(value) != true)) {
                    this.CustomUserDate15Field = value;
                    this.RaisePropertyChanged("CustomUserDate15");
                }
            }
        }
        
        /// <summary>
        /// Order 91, between the date slots and the required flags; despite the name it holds and
        /// sends a full DateTime.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=91)]
        public System.Nullable<System.DateTime> CustomUserTime1 {
            get {
                return this.CustomUserTime1Field;
            }
            set {
                if ((this.CustomUserTime1Field.Equals(value) != true)) {
                    this.CustomUserTime1Field = value;
                    this.RaisePropertyChanged("CustomUserTime1");
                }
            }
        }
        
        /// <summary>
        /// First of twelve required flags at Orders 92 to 103; each must appear in incoming XML and
        /// is written as nil when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=92)]
        public System.Nullable<bool> CustomUserFlag1 {
            get {
                return this.CustomUserFlag1Field;
            }
            set {
                // Same three-state check as the other flags: null to false or false to null each
                // raise CustomUserFlag1.
                if ((this.CustomUserFlag1Field.Equals(value) != true)) {
                    this.CustomUserFlag1Field = value;
                    this.RaisePropertyChanged("CustomUserFlag1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=93)]
        public System.Nullable<bool> CustomUserFlag2 {
            get {
                return this.CustomUserFlag2Field;
            }
            set {
                if ((this.CustomUserFlag2Field.Equals(value) != true)) {
                    this.CustomUserFlag2Field = value;
                    this.RaisePropertyChanged("CustomUserFlag2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=94)]
        public System.Nullable<bool> CustomUserFlag3 {
            get {
                return this.CustomUserFlag3Field;
            }
            set {
                if ((this.CustomUserFlag3Field.Equals(value) != true)) {
                    this.CustomUserFlag3Field = value;
                    this.RaisePropertyChanged("CustomUserFlag3");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=95)]
        public System.Nullable<bool> CustomUserFlag4 {
            get {
                return this.CustomUserFlag4Field;
            }
            set {
                if ((this.CustomUserFlag4Field.Equals(value) != true)) {
                    this.CustomUserFlag4Field = value;
                    this.RaisePropertyChanged("CustomUserFlag4");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=96)]
        public System.Nullable<bool> CustomUserFlag5 {
            get {
                return this.CustomUserFlag5Field;
            }
            set {
                if ((this.CustomUserFlag5Field.Equals(value) != true)) {
                    this.CustomUserFlag5Field = value;
                    this.RaisePropertyChanged("CustomUserFlag5");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=97)]
        public System.Nullable<bool> CustomUserFlag6 {
            get {
                return this.CustomUserFlag6Field;
            }
            set {
                if ((this.CustomUserFlag6Field.Equals(value) != true)) {
                    this.CustomUserFlag6Field = value;
                    this.RaisePropertyChanged("CustomUserFlag6");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=98)]
        public System.Nullable<bool> CustomUserFlag7 {
            get {
                return this.CustomUserFlag7Field;
            }
            set {
                if ((this.CustomUserFlag7Field.Equals(value) != true)) {
                    this.CustomUserFlag7Field = value;
                    this.RaisePropertyChanged("CustomUserFlag7");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=99)]
        public System.Nullable<bool> CustomUserFlag8 {
            get {
                return this.CustomUserFlag8Field;
            }
            set {
                if ((this.CustomUserFlag8Field.Equals(value) != true)) {
                    this.CustomUserFlag8Field = value;
                    this.RaisePropertyChanged("CustomUserFlag8");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=100)]
        public System.Nullable<bool> CustomUserFlag9 {
            get {
                return this.CustomUserFlag9Field;
            }
            set {
                if ((this.CustomUserFlag9Field.Equals(value) != true)) {
                    this.CustomUserFlag9Field = value;
                    this.RaisePropertyChanged("CustomUserFlag9");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=101)]
        public System.Nullable<bool> CustomUserFlag10 {
            get {
                return this.CustomUserFlag10Field;
            }
            set {
                if ((this.CustomUserFlag10Field.Equals(value) != true)) {
                    this.CustomUserFlag10Field = value;
                    this.RaisePropertyChanged("CustomUserFlag10");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=102)]
        public System.Nullable<bool> CustomUserFlag11 {
            get {
                return this.CustomUserFlag11Field;
            }
            set {
                if ((this.CustomUserFlag11Field.Equals(value) != true)) {
                    this.CustomUserFlag11Field = value;
                    this.RaisePropertyChanged("CustomUserFlag11");
                }
            }
        }
        
        /// <summary>
        /// Last required flag at Order 103; the ten optional text slots follow.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=103)]
        public System.Nullable<bool> CustomUserFlag12 {
            get {
                return this.CustomUserFlag12Field;
            }
            set {
                if ((this.CustomUserFlag12Field.Equals(value) != true)) {
                    this.CustomUserFlag12Field = value;
                    this.RaisePropertyChanged("CustomUserFlag12");
                }
            }
        }
        
        /// <summary>
        /// First optional text slot at Order 104; the text slots run to Order 113 and behave like
        /// the CustomUserChar slots.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=104)]
        public string CustomUserText1 {
            get {
                return this.CustomUserText1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText1Field, value) != true)) {
                    this.CustomUserText1Field = value;
                    this.RaisePropertyChanged("CustomUserText1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=105)]
        public string CustomUserText2 {
            get {
                return this.CustomUserText2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText2Field, value) != true)) {
                    this.CustomUserText2Field = value;
                    this.RaisePropertyChanged("CustomUserText2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=106)]
        public string CustomUserText3 {
            get {
                return this.CustomUserText3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText3Field, value) != true)) {
                    this.CustomUserText3Field = value;
                    this.RaisePropertyChanged("CustomUserText3");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=107)]
        public string CustomUserText4 {
            get {
                return this.CustomUserText4Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText4Field, value) != true)) {
                    this.CustomUserText4Field = value;
                    this.RaisePropertyChanged("CustomUserText4");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=108)]
        public string CustomUserText5 {
            get {
                return this.CustomUserText5Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText5Field, value) != true)) {
                    this.CustomUserText5Field = value;
                    this.RaisePropertyChanged("CustomUserText5");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=109)]
        public string CustomUserText6 {
            get {
                return this.CustomUserText6Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText6Field, value) != true)) {
                    this.CustomUserText6Field = value;
                    this.RaisePropertyChanged("CustomUserText6");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=110)]
        public string CustomUserText7 {
            get {
                return this.CustomUserText7Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText7Field, value) != true)) {
                    this.CustomUserText7Field = value;
                    this.RaisePropertyChanged("CustomUserText7");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=111)]
        public string CustomUserText8 {
            get {
                return this.CustomUserText8Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText8Field, value) != true)) {
                    this.CustomUserText8Field = value;
                    this.RaisePropertyChanged("CustomUserText8");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=112)]
        public string CustomUserText9 {
            get {
                return this.CustomUserText9Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText9Field, value) != true)) {
                    this.CustomUserText9Field = value;
                    this.RaisePropertyChanged("CustomUserText9");
                }
            }
        }
        
        /// <summary>
        /// Last text slot, at Order 113.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=113)]
        public string CustomUserText10 {
            get {
                return this.CustomUserText10Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserText10Field, value) != true)) {
                    this.CustomUserText10Field = value;
                    this.RaisePropertyChanged("CustomUserText10");
                }
            }
        }
        
        /// <summary>
        /// Optional nullable int at Order 114, omitted when null; the setter compares by value, so
        /// 7 over 7 raises nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=114)]
        public System.Nullable<int> PrimaryKey {
            get {
                return this.PrimaryKeyField;
            }
            set {
                if ((this.PrimaryKeyField.Equals(value) != true)) {
                    this.PrimaryKeyField = value;
                    this.RaisePropertyChanged("PrimaryKey");
                }
            }
        }
        
        /// <summary>
        /// Required flag at Order 115; a sender must include it, even as nil, or reading fails.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=115)]
        public System.Nullable<bool> PartialData {
            get {
                return this.PartialDataField;
            }
            set {
                if ((this.PartialDataField.Equals(value) != true)) {
                    this.PartialDataField = value;
                    this.RaisePropertyChanged("PartialData");
                }
            }
        }
        
        /// <summary>
        /// The member with the highest Order, 116, so it is written after everything else, and it
        /// is omitted when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=116)]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        /// <summary>
        /// A field-like event: each subscriber's handler, and so its target object, stays
        /// referenced by this instance until it unsubscribes. It is not a DataMember, so the data
        /// contract serializer neither writes nor restores subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Every data member setter calls this with its own property name as a literal, so renaming
        /// a property without changing that string sends listeners a name they do not know.
        /// Protected lets derived types raise the event too.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // With no subscribers the call is skipped, so setting properties on an unbound object
            // costs only the equality test.
            if ((propertyChanged != null)) {
                // Sender is this instance, and the event args carry only the property name;
                // listeners must read the property again to get the new value.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
