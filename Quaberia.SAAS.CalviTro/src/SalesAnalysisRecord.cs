/*
 * Holds one sales analysis record as a mutable object that DataContractSerializer turns into XML
 * elements and reads back, and that also supports binary serialization through
 * SerializableAttribute. Each public property wraps one private field, and the DataMember settings
 * on it decide whether the element must be present, whether a default is left out, and where it
 * sits in the output. Every setter first compares the new value with the stored one and only on a
 * change stores it and calls RaisePropertyChanged, so any PropertyChanged handler sees just real
 * changes. Elements the contract does not know are kept in ExtensionData, so reading a record and
 * writing it back does not drop them.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using Quaberia.SAAS.CalviTro;
    
    
    /// <summary>
    /// The contract name and namespace set here must match the incoming XML exactly; if either
    /// differs, DataContractSerializer rejects the root element instead of filling this type.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SalesAnalysisRecord", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SalesAnalysisRecord : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// NonSerialized keeps the extension data out of binary serialization. Unknown XML elements
        /// are therefore kept only on the data contract path, not in a binary stream.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets binary deserialization accept a stream that lacks this field and
        /// leave it null rather than throwing. Fields without it, such as the required members,
        /// must be present in any binary stream being read.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HomeCurrencySymbolField;
        
        /// <summary>
        /// Backs the required AnalysisCode member; it has no OptionalField mark, in line with the
        /// required members below.
        /// </summary>
        private string AnalysisCodeField;
        
        /// <summary>
        /// Nullable, so an analysis type that was never set stays null and, with EmitDefaultValue
        /// false on the property, is left out of the XML.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<modEnumsSalesAnalysisType> AnalysisTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        /// <summary>
        /// Required boolean members use Nullable&lt;bool&gt;, so a value that was never set stays
        /// null rather than turning into false.
        /// </summary>
        private global::System.Nullable<bool> HomeDefaultField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SortKeyField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey1Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey2Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey3Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DebitNominalCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditNominalCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxNominalCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeField;
        
        /// <summary>
        /// Holds a reference to a separate FinancialSummary object; the record's setter compares
        /// references only, so changes made inside that object raise nothing here.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private FinancialSummary FinancialSummaryField;
        
        private global::System.Nullable<bool> ForceCostingField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<int> SecurityLevelField;
        
        private global::System.Nullable<bool> AnalysisMatrixField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<int> DoNotUseField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotesField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppendToNotesField;
        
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
        private global::System.Nullable<decimal> CustomUserNumber1Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<decimal> CustomUserNumber2Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<decimal> CustomUserNumber3Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<System.DateTime> CustomUserDate1Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<System.DateTime> CustomUserDate2Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<System.DateTime> CustomUserDate3Field;
        
        private global::System.Nullable<bool> CustomUserFlag1Field;
        
        private global::System.Nullable<bool> CustomUserFlag2Field;
        
        private global::System.Nullable<bool> CustomUserFlag3Field;
        
        /// <summary>
        /// Unlike the other value members, this enum is not nullable, so an unset record carries
        /// the enum's zero value and, being required, still writes that value out.
        /// </summary>
        private modEnumsInsertEdit InsertEditField;
        
        /// <summary>
        /// Nullable key, so a record that has no key value yet keeps null here and the PrimaryKey
        /// element is left out of the XML.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Nullable<int> PrimaryKeyField;
        
        private global::System.Nullable<bool> PartialDataField;
        
        /// <summary>
        /// Holds the text of the ErrorMessage member; with EmitDefaultValue false a null value
        /// writes no element.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        /// <summary>
        /// Browsable false hides this from property grids and designers; the serializer reads and
        /// writes it directly to keep elements the contract does not define.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// This member has no Order, so it takes the default of -1 and is written before every
        /// ordered member, ahead of AnalysisCode at Order 1. EmitDefaultValue false means a null
        /// symbol writes no element at all.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HomeCurrencySymbol {
            get {
                return this.HomeCurrencySymbolField;
            }
            set {
                // String setters compare references, not text: assigning a different string object
                // with the same characters still stores it and raises PropertyChanged, while
                // assigning the same instance again does nothing.
                if ((object.ReferenceEquals(this.HomeCurrencySymbolField, value) != true)) {
                    this.HomeCurrencySymbolField = value;
                    this.RaisePropertyChanged("HomeCurrencySymbol");
                }
            }
        }
        
        /// <summary>
        /// IsRequired true means deserialization throws a SerializationException when the
        /// AnalysisCode element is missing, and on write the element is always emitted, as a nil
        /// element when the value is null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string AnalysisCode {
            get {
                return this.AnalysisCodeField;
            }
            set {
                // Same reference check as the other string setters; assigning null over null
                // raises no event.
                if ((object.ReferenceEquals(this.AnalysisCodeField, value) != true)) {
                    this.AnalysisCodeField = value;
                    this.RaisePropertyChanged("AnalysisCode");
                }
            }
        }
        
        /// <summary>
        /// EmitDefaultValue false with a nullable enum leaves out only null. A set value is always
        /// written, even the enum's zero value, because the default of the nullable type is null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public global::System.Nullable<modEnumsSalesAnalysisType> AnalysisType {
            get {
                return this.AnalysisTypeField;
            }
            set {
                // Nullable Equals treats two nulls as equal and null as different from any value.
                // Setting null when the field is null does nothing, while setting any value over
                // null stores it and raises the event.
                if ((this.AnalysisTypeField.Equals(value) != true)) {
                    this.AnalysisTypeField = value;
                    this.RaisePropertyChanged("AnalysisType");
                }
            }
        }
        
        /// <summary>
        /// Optional text member at position 3; a null name writes no element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// Required at Order 4, so a null HomeDefault is still written as a nil element, and an
        /// input without the element fails to deserialize.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public global::System.Nullable<bool> HomeDefault {
            get {
                return this.HomeDefaultField;
            }
            set {
                // For a bool field holding false, assigning false raises nothing, but assigning
                // null changes HasValue and so stores null and raises the event.
                if ((this.HomeDefaultField.Equals(value) != true)) {
                    this.HomeDefaultField = value;
                    this.RaisePropertyChanged("HomeDefault");
                }
            }
        }
        
        /// <summary>
        /// SortKey and the three UserKey members below are optional strings, written in order 5 to
        /// 8 only when they are not null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string SortKey {
            get {
                return this.SortKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.SortKeyField, value) != true)) {
                    this.SortKeyField = value;
                    this.RaisePropertyChanged("SortKey");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string UserKey1 {
            get {
                return this.UserKey1Field;
            }
            set {
                if ((object.ReferenceEquals(this.UserKey1Field, value) != true)) {
                    this.UserKey1Field = value;
                    this.RaisePropertyChanged("UserKey1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string UserKey2 {
            get {
                return this.UserKey2Field;
            }
            set {
                if ((object.ReferenceEquals(this.UserKey2Field, value) != true)) {
                    this.UserKey2Field = value;
                    this.RaisePropertyChanged("UserKey2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string UserKey3 {
            get {
                return this.UserKey3Field;
            }
            set {
                if ((object.ReferenceEquals(this.UserKey3Field, value) != true)) {
                    this.UserKey3Field = value;
                    this.RaisePropertyChanged("UserKey3");
                }
            }
        }
        
        /// <summary>
        /// Per-record currency symbol at Order 9, distinct from HomeCurrencySymbol, which has no
        /// Order and is written first.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string CurrencySymbol {
            get {
                return this.CurrencySymbolField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrencySymbolField, value) != true)) {
                    this.CurrencySymbolField = value;
                    this.RaisePropertyChanged("CurrencySymbol");
                }
            }
        }
        
        /// <summary>
        /// The three nominal code members and TaxCode follow at Orders 10 to 13; each is left out
        /// of the XML when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string DebitNominalCode {
            get {
                return this.DebitNominalCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.DebitNominalCodeField, value) != true)) {
                    this.DebitNominalCodeField = value;
                    this.RaisePropertyChanged("DebitNominalCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string CreditNominalCode {
            get {
                return this.CreditNominalCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditNominalCodeField, value) != true)) {
                    this.CreditNominalCodeField = value;
                    this.RaisePropertyChanged("CreditNominalCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string TaxNominalCode {
            get {
                return this.TaxNominalCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxNominalCodeField, value) != true)) {
                    this.TaxNominalCodeField = value;
                    this.RaisePropertyChanged("TaxNominalCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string TaxCode {
            get {
                return this.TaxCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxCodeField, value) != true)) {
                    this.TaxCodeField = value;
                    this.RaisePropertyChanged("TaxCode");
                }
            }
        }
        
        /// <summary>
        /// The nested FinancialSummary is written as a child element at Order 14 using its own
        /// contract, and only when the reference is not null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public FinancialSummary FinancialSummary {
            get {
                return this.FinancialSummaryField;
            }
            set {
                // Replacing the summary with another object raises the event; changing values
                // inside the same object does not, so bound views must watch that object
                // themselves.
                if ((object.ReferenceEquals(this.FinancialSummaryField, value) != true)) {
                    this.FinancialSummaryField = value;
                    this.RaisePropertyChanged("FinancialSummary");
                }
            }
        }
        
        /// <summary>
        /// ForceCosting and AnalysisMatrix are required like HomeDefault: always emitted, nil when
        /// null, and mandatory on input.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public global::System.Nullable<bool> ForceCosting {
            get {
                return this.ForceCostingField;
            }
            set {
                if ((this.ForceCostingField.Equals(value) != true)) {
                    this.ForceCostingField = value;
                    this.RaisePropertyChanged("ForceCosting");
                }
            }
        }
        
        /// <summary>
        /// Optional integer at Order 16; null leaves the element out, while a value of 0 is still
        /// written because the default of the nullable type is null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public global::System.Nullable<int> SecurityLevel {
            get {
                return this.SecurityLevelField;
            }
            set {
                if ((this.SecurityLevelField.Equals(value) != true)) {
                    this.SecurityLevelField = value;
                    this.RaisePropertyChanged("SecurityLevel");
                }
            }
        }
        
        /// <summary>
        /// Second required nullable flag in this group; same write and read rules as ForceCosting.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public global::System.Nullable<bool> AnalysisMatrix {
            get {
                return this.AnalysisMatrixField;
            }
            set {
                if ((this.AnalysisMatrixField.Equals(value) != true)) {
                    this.AnalysisMatrixField = value;
                    this.RaisePropertyChanged("AnalysisMatrix");
                }
            }
        }
        
        /// <summary>
        /// The DoNotUse member follows the same optional nullable integer rules as SecurityLevel;
        /// nothing in this class reads its value.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public global::System.Nullable<int> DoNotUse {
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
        /// Notes and AppendToNotes are separate optional strings; this class does not combine them,
        /// it only stores and writes whichever is not null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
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
        /// Written after Notes at Order 20; a null value writes no element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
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
        /// The eight CustomUserChar members, Orders 21 to 28, all follow the same rule: optional,
        /// and left out when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string CustomUserChar1 {
            get {
                return this.CustomUserChar1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar1Field, value) != true)) {
                    this.CustomUserChar1Field = value;
                    this.RaisePropertyChanged("CustomUserChar1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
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
        
        /// <summary>
        /// The three CustomUserNumber members are optional nullable decimals; null leaves the
        /// element out, while 0 is written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public global::System.Nullable<decimal> CustomUserNumber1 {
            get {
                return this.CustomUserNumber1Field;
            }
            set {
                // Decimal equality ignores scale: if the field holds 1.0 and 1.00 is assigned,
                // Equals returns true, so the field keeps 1.0, no event fires, and the XML still
                // shows 1.0.
                if ((this.CustomUserNumber1Field.Equals(value) != true)) {
                    this.CustomUserNumber1Field = value;
                    this.RaisePropertyChanged("CustomUserNumber1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public global::System.Nullable<decimal> CustomUserNumber2 {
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public global::System.Nullable<decimal> CustomUserNumber3 {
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
        /// The three CustomUserDate members are optional nullable DateTime values, left out of the
        /// XML when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public global::System.Nullable<System.DateTime> CustomUserDate1 {
            get {
                return this.CustomUserDate1Field;
            }
            set {
                // DateTime equality compares ticks only and ignores Kind, so assigning the same
                // moment with a different Kind is treated as no change; the stored value keeps its
                // old Kind and no event fires.
                if ((this.CustomUserDate1Field.Equals(value) != true)) {
                    this.CustomUserDate1Field = value;
                    this.RaisePropertyChanged("CustomUserDate1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public global::System.Nullable<System.DateTime> CustomUserDate2 {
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public global::System.Nullable<System.DateTime> CustomUserDate3 {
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
        
        /// <summary>
        /// The three CustomUserFlag members are required, unlike the optional custom text, number
        /// and date members above: they are always written, nil when null, and must appear on
        /// input.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public global::System.Nullable<bool> CustomUserFlag1 {
            get {
                return this.CustomUserFlag1Field;
            }
            set {
                if ((this.CustomUserFlag1Field.Equals(value) != true)) {
                    this.CustomUserFlag1Field = value;
                    this.RaisePropertyChanged("CustomUserFlag1");
                }
            }
        }
        
        /// <summary>
        /// Same required rules as CustomUserFlag1, at Order 36.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=36)]
        public global::System.Nullable<bool> CustomUserFlag2 {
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
        
        /// <summary>
        /// Last of the required custom flags, at Order 37.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=37)]
        public global::System.Nullable<bool> CustomUserFlag3 {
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
        
        /// <summary>
        /// Required and not nullable, so the element is always written with the current enum value,
        /// and input without it fails to deserialize.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public modEnumsInsertEdit InsertEdit {
            get {
                return this.InsertEditField;
            }
            set {
                // Equals on the enum value compares the underlying value, so assigning the current
                // value again raises nothing.
                if ((this.InsertEditField.Equals(value) != true)) {
                    this.InsertEditField = value;
                    this.RaisePropertyChanged("InsertEdit");
                }
            }
        }
        
        /// <summary>
        /// Optional at Order 39; a null key is left out of the XML, while any set value, including
        /// 0, is written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=39)]
        public global::System.Nullable<int> PrimaryKey {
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
        /// Required nullable flag at Order 40; null is written as a nil element, not left out.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=40)]
        public global::System.Nullable<bool> PartialData {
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
        /// Last ordered member at Order 41; a null message writes no element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=41)]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                // Same reference comparison as the other string setters, so only a different
                // string instance triggers storage and notification.
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        /// <summary>
        /// Stays null until a handler subscribes; while it is null, RaisePropertyChanged does
        /// nothing.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Every property setter calls this after storing a changed value. Being protected, it lets
        /// derived types raise notifications under the same property names.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local means the null check and the call use the same list,
            // so a handler removed on another thread in between cannot cause a
            // NullReferenceException.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // With no subscribers the call is skipped, so setters work the same whether or not
            // anything is bound.
            if ((propertyChanged != null)) {
                // Passes this record as the sender and the property's own name, which bound views
                // use to find the property to refresh.
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
