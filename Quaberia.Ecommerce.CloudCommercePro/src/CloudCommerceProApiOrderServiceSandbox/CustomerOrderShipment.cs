namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerOrderShipment", Namespace="http://tempuri.org/")]
    public class CustomerOrderShipment : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ShippingCourierType CourierField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UsernameField;

        private int NoItemsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RuleUsedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TariffUsedField;

        private int WeightGMField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomerOrderDispatch DispatchField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomerOrder CustomerOrderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Customer CustomerField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Address DeliveryAddressField;

        private int IDField;

        private int CourierTypeField;

        private int CustomerOrderIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LabelURLField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ManifestIDField;

        private System.DateTime ShipmentDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShipmentIDField;

        private int StatusIDField;

        private IStatusID StatusIDEnumField;

        private int UserIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondaryParameterField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ShippingCourierType Courier {
            get {
                return this.CourierField;
            }
            set {
                if ((this.CourierField.Equals(value) != true)) {
                    this.CourierField = value;
                    this.RaisePropertyChanged("Courier");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.UsernameField, value) != true)) {
                    this.UsernameField = value;
                    this.RaisePropertyChanged("Username");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int NoItems {
            get {
                return this.NoItemsField;
            }
            set {
                if ((this.NoItemsField.Equals(value) != true)) {
                    this.NoItemsField = value;
                    this.RaisePropertyChanged("NoItems");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string RuleUsed {
            get {
                return this.RuleUsedField;
            }
            set {
                if ((object.ReferenceEquals(this.RuleUsedField, value) != true)) {
                    this.RuleUsedField = value;
                    this.RaisePropertyChanged("RuleUsed");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string TariffUsed {
            get {
                return this.TariffUsedField;
            }
            set {
                if ((object.ReferenceEquals(this.TariffUsedField, value) != true)) {
                    this.TariffUsedField = value;
                    this.RaisePropertyChanged("TariffUsed");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int WeightGM {
            get {
                return this.WeightGMField;
            }
            set {
                if ((this.WeightGMField.Equals(value) != true)) {
                    this.WeightGMField = value;
                    this.RaisePropertyChanged("WeightGM");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public CustomerOrderDispatch Dispatch {
            get {
                return this.DispatchField;
            }
            set {
                if ((object.ReferenceEquals(this.DispatchField, value) != true)) {
                    this.DispatchField = value;
                    this.RaisePropertyChanged("Dispatch");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public CustomerOrder CustomerOrder {
            get {
                return this.CustomerOrderField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerOrderField, value) != true)) {
                    this.CustomerOrderField = value;
                    this.RaisePropertyChanged("CustomerOrder");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public Customer Customer {
            get {
                return this.CustomerField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerField, value) != true)) {
                    this.CustomerField = value;
                    this.RaisePropertyChanged("Customer");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public Address DeliveryAddress {
            get {
                return this.DeliveryAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryAddressField, value) != true)) {
                    this.DeliveryAddressField = value;
                    this.RaisePropertyChanged("DeliveryAddress");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public int CourierType {
            get {
                return this.CourierTypeField;
            }
            set {
                if ((this.CourierTypeField.Equals(value) != true)) {
                    this.CourierTypeField = value;
                    this.RaisePropertyChanged("CourierType");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public int CustomerOrderID {
            get {
                return this.CustomerOrderIDField;
            }
            set {
                if ((this.CustomerOrderIDField.Equals(value) != true)) {
                    this.CustomerOrderIDField = value;
                    this.RaisePropertyChanged("CustomerOrderID");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string LabelURL {
            get {
                return this.LabelURLField;
            }
            set {
                if ((object.ReferenceEquals(this.LabelURLField, value) != true)) {
                    this.LabelURLField = value;
                    this.RaisePropertyChanged("LabelURL");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string ManifestID {
            get {
                return this.ManifestIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ManifestIDField, value) != true)) {
                    this.ManifestIDField = value;
                    this.RaisePropertyChanged("ManifestID");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public System.DateTime ShipmentDate {
            get {
                return this.ShipmentDateField;
            }
            set {
                if ((this.ShipmentDateField.Equals(value) != true)) {
                    this.ShipmentDateField = value;
                    this.RaisePropertyChanged("ShipmentDate");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ShipmentID {
            get {
                return this.ShipmentIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ShipmentIDField, value) != true)) {
                    this.ShipmentIDField = value;
                    this.RaisePropertyChanged("ShipmentID");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public int StatusID {
            get {
                return this.StatusIDField;
            }
            set {
                if ((this.StatusIDField.Equals(value) != true)) {
                    this.StatusIDField = value;
                    this.RaisePropertyChanged("StatusID");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public IStatusID StatusIDEnum {
            get {
                return this.StatusIDEnumField;
            }
            set {
                if ((this.StatusIDEnumField.Equals(value) != true)) {
                    this.StatusIDEnumField = value;
                    this.RaisePropertyChanged("StatusIDEnum");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public int UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((this.UserIDField.Equals(value) != true)) {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string SecondaryParameter {
            get {
                return this.SecondaryParameterField;
            }
            set {
                if ((object.ReferenceEquals(this.SecondaryParameterField, value) != true)) {
                    this.SecondaryParameterField = value;
                    this.RaisePropertyChanged("SecondaryParameter");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
