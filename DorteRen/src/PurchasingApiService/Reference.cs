namespace DorteRen.PurchasingApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PurchaseOrderLineItem", Namespace="http://velriren.com")]
    public class PurchaseOrderLineItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ItemIdentifierField;
        
        private System.Nullable<int> LineNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        private System.Nullable<int> QuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UnitOfMeasureField;
        
        private System.Nullable<decimal> UnitCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShipmentMethodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TrackingNumberField;
        
        private System.Nullable<System.DateTime> ShipDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VendorOrderNumberField;
        
        private System.Nullable<bool> IsBackorderedField;
        
        private System.Nullable<System.DateTime> ExpectedShipDateField;
        
        private System.Nullable<int> ReceivedQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GenericSerialNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArrayOfString SerialNumbersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShipToWarehouseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShipToWarehouseBinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PackingSlipField;
        
        private System.Nullable<bool> IsCancelledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CancelReasonField;
        
        private System.Nullable<bool> IsClosedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ItemIdentifier {
            get {
                return this.ItemIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.ItemIdentifierField, value) != true)) {
                    this.ItemIdentifierField = value;
                    this.RaisePropertyChanged("ItemIdentifier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> LineNumber {
            get {
                return this.LineNumberField;
            }
            set {
                if ((this.LineNumberField.Equals(value) != true)) {
                    this.LineNumberField = value;
                    this.RaisePropertyChanged("LineNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<int> Quantity {
            get {
                return this.QuantityField;
            }
            set {
                if ((this.QuantityField.Equals(value) != true)) {
                    this.QuantityField = value;
                    this.RaisePropertyChanged("Quantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string UnitOfMeasure {
            get {
                return this.UnitOfMeasureField;
            }
            set {
                if ((object.ReferenceEquals(this.UnitOfMeasureField, value) != true)) {
                    this.UnitOfMeasureField = value;
                    this.RaisePropertyChanged("UnitOfMeasure");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<decimal> UnitCost {
            get {
                return this.UnitCostField;
            }
            set {
                if ((this.UnitCostField.Equals(value) != true)) {
                    this.UnitCostField = value;
                    this.RaisePropertyChanged("UnitCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string ShipmentMethod {
            get {
                return this.ShipmentMethodField;
            }
            set {
                if ((object.ReferenceEquals(this.ShipmentMethodField, value) != true)) {
                    this.ShipmentMethodField = value;
                    this.RaisePropertyChanged("ShipmentMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string TrackingNumber {
            get {
                return this.TrackingNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.TrackingNumberField, value) != true)) {
                    this.TrackingNumberField = value;
                    this.RaisePropertyChanged("TrackingNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<System.DateTime> ShipDate {
            get {
                return this.ShipDateField;
            }
            set {
                if ((this.ShipDateField.Equals(value) != true)) {
                    this.ShipDateField = value;
                    this.RaisePropertyChanged("ShipDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string VendorOrderNumber {
            get {
                return this.VendorOrderNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.VendorOrderNumberField, value) != true)) {
                    this.VendorOrderNumberField = value;
                    this.RaisePropertyChanged("VendorOrderNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.Nullable<bool> IsBackordered {
            get {
                return this.IsBackorderedField;
            }
            set {
                if ((this.IsBackorderedField.Equals(value) != true)) {
                    this.IsBackorderedField = value;
                    this.RaisePropertyChanged("IsBackordered");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public System.Nullable<System.DateTime> ExpectedShipDate {
            get {
                return this.ExpectedShipDateField;
            }
            set {
                if ((this.ExpectedShipDateField.Equals(value) != true)) {
                    this.ExpectedShipDateField = value;
                    this.RaisePropertyChanged("ExpectedShipDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.Nullable<int> ReceivedQuantity {
            get {
                return this.ReceivedQuantityField;
            }
            set {
                if ((this.ReceivedQuantityField.Equals(value) != true)) {
                    this.ReceivedQuantityField = value;
                    this.RaisePropertyChanged("ReceivedQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string GenericSerialNumber {
            get {
                return this.GenericSerialNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.GenericSerialNumberField, value) != true)) {
                    this.GenericSerialNumberField = value;
                    this.RaisePropertyChanged("GenericSerialNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public ArrayOfString SerialNumbers {
            get {
                return this.SerialNumbersField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialNumbersField, value) != true)) {
                    this.SerialNumbersField = value;
                    this.RaisePropertyChanged("SerialNumbers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ShipToWarehouse {
            get {
                return this.ShipToWarehouseField;
            }
            set {
                if ((object.ReferenceEquals(this.ShipToWarehouseField, value) != true)) {
                    this.ShipToWarehouseField = value;
                    this.RaisePropertyChanged("ShipToWarehouse");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string ShipToWarehouseBin {
            get {
                return this.ShipToWarehouseBinField;
            }
            set {
                if ((object.ReferenceEquals(this.ShipToWarehouseBinField, value) != true)) {
                    this.ShipToWarehouseBinField = value;
                    this.RaisePropertyChanged("ShipToWarehouseBin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string PackingSlip {
            get {
                return this.PackingSlipField;
            }
            set {
                if ((object.ReferenceEquals(this.PackingSlipField, value) != true)) {
                    this.PackingSlipField = value;
                    this.RaisePropertyChanged("PackingSlip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public System.Nullable<bool> IsCancelled {
            get {
                return this.IsCancelledField;
            }
            set {
                if ((this.IsCancelledField.Equals(value) != true)) {
                    this.IsCancelledField = value;
                    this.RaisePropertyChanged("IsCancelled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string CancelReason {
            get {
                return this.CancelReasonField;
            }
            set {
                if ((object.ReferenceEquals(this.CancelReasonField, value) != true)) {
                    this.CancelReasonField = value;
                    this.RaisePropertyChanged("CancelReason");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public System.Nullable<bool> IsClosed {
            get {
                return this.IsClosedField;
            }
            set {
                if ((this.IsClosedField.Equals(value) != true)) {
                    this.IsClosedField = value;
                    this.RaisePropertyChanged("IsClosed");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DropShipAddress", Namespace="http://velriren.com")]
    public class DropShipAddress : PurchasingCompanyAddress {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://velriren.com", ItemName="string")]
    public class ArrayOfString : System.Collections.Generic.List<string> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PurchaseOrderUpdateValues", Namespace="http://velriren.com")]
    public class PurchaseOrderUpdateValues : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        private System.Nullable<int> VendorCompanyIdField;
        
        private System.Nullable<int> VendorContactIdField;
        
        private System.Nullable<int> VendorCompanyAddressIdField;
        
        private System.Nullable<bool> IsDropShippedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShipToWarehouseField;
        
        private System.Nullable<int> ShipToCompanyIdField;
        
        private System.Nullable<int> ShipToCompanyAddressIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PoNumberField;
        
        private System.Nullable<System.DateTime> PurchaseDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VendorOrderNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VendorInvoiceNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingTermsField;
        
        private System.Nullable<decimal> FreightCostField;
        
        private System.Nullable<decimal> TotalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BusinessUnitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EnteredByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShipmentMethodField;
        
        private System.Nullable<System.DateTime> ShipDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TrackingNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingInstructionsField;
        
        private System.Nullable<bool> IsClosedField;
        
        private System.Nullable<System.DateTime> DateClosedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DropShipAddress DropShipAddressField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> VendorCompanyId {
            get {
                return this.VendorCompanyIdField;
            }
            set {
                if ((this.VendorCompanyIdField.Equals(value) != true)) {
                    this.VendorCompanyIdField = value;
                    this.RaisePropertyChanged("VendorCompanyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> VendorContactId {
            get {
                return this.VendorContactIdField;
            }
            set {
                if ((this.VendorContactIdField.Equals(value) != true)) {
                    this.VendorContactIdField = value;
                    this.RaisePropertyChanged("VendorContactId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<int> VendorCompanyAddressId {
            get {
                return this.VendorCompanyAddressIdField;
            }
            set {
                if ((this.VendorCompanyAddressIdField.Equals(value) != true)) {
                    this.VendorCompanyAddressIdField = value;
                    this.RaisePropertyChanged("VendorCompanyAddressId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<bool> IsDropShipped {
            get {
                return this.IsDropShippedField;
            }
            set {
                if ((this.IsDropShippedField.Equals(value) != true)) {
                    this.IsDropShippedField = value;
                    this.RaisePropertyChanged("IsDropShipped");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ShipToWarehouse {
            get {
                return this.ShipToWarehouseField;
            }
            set {
                if ((object.ReferenceEquals(this.ShipToWarehouseField, value) != true)) {
                    this.ShipToWarehouseField = value;
                    this.RaisePropertyChanged("ShipToWarehouse");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<int> ShipToCompanyId {
            get {
                return this.ShipToCompanyIdField;
            }
            set {
                if ((this.ShipToCompanyIdField.Equals(value) != true)) {
                    this.ShipToCompanyIdField = value;
                    this.RaisePropertyChanged("ShipToCompanyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<int> ShipToCompanyAddressId {
            get {
                return this.ShipToCompanyAddressIdField;
            }
            set {
                if ((this.ShipToCompanyAddressIdField.Equals(value) != true)) {
                    this.ShipToCompanyAddressIdField = value;
                    this.RaisePropertyChanged("ShipToCompanyAddressId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string PoNumber {
            get {
                return this.PoNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PoNumberField, value) != true)) {
                    this.PoNumberField = value;
                    this.RaisePropertyChanged("PoNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<System.DateTime> PurchaseDate {
            get {
                return this.PurchaseDateField;
            }
            set {
                if ((this.PurchaseDateField.Equals(value) != true)) {
                    this.PurchaseDateField = value;
                    this.RaisePropertyChanged("PurchaseDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string VendorOrderNumber {
            get {
                return this.VendorOrderNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.VendorOrderNumberField, value) != true)) {
                    this.VendorOrderNumberField = value;
                    this.RaisePropertyChanged("VendorOrderNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string VendorInvoiceNumber {
            get {
                return this.VendorInvoiceNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.VendorInvoiceNumberField, value) != true)) {
                    this.VendorInvoiceNumberField = value;
                    this.RaisePropertyChanged("VendorInvoiceNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string BillingTerms {
            get {
                return this.BillingTermsField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingTermsField, value) != true)) {
                    this.BillingTermsField = value;
                    this.RaisePropertyChanged("BillingTerms");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.Nullable<decimal> FreightCost {
            get {
                return this.FreightCostField;
            }
            set {
                if ((this.FreightCostField.Equals(value) != true)) {
                    this.FreightCostField = value;
                    this.RaisePropertyChanged("FreightCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public System.Nullable<decimal> Total {
            get {
                return this.TotalField;
            }
            set {
                if ((this.TotalField.Equals(value) != true)) {
                    this.TotalField = value;
                    this.RaisePropertyChanged("Total");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string Location {
            get {
                return this.LocationField;
            }
            set {
                if ((object.ReferenceEquals(this.LocationField, value) != true)) {
                    this.LocationField = value;
                    this.RaisePropertyChanged("Location");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string BusinessUnit {
            get {
                return this.BusinessUnitField;
            }
            set {
                if ((object.ReferenceEquals(this.BusinessUnitField, value) != true)) {
                    this.BusinessUnitField = value;
                    this.RaisePropertyChanged("BusinessUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string EnteredBy {
            get {
                return this.EnteredByField;
            }
            set {
                if ((object.ReferenceEquals(this.EnteredByField, value) != true)) {
                    this.EnteredByField = value;
                    this.RaisePropertyChanged("EnteredBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string ShipmentMethod {
            get {
                return this.ShipmentMethodField;
            }
            set {
                if ((object.ReferenceEquals(this.ShipmentMethodField, value) != true)) {
                    this.ShipmentMethodField = value;
                    this.RaisePropertyChanged("ShipmentMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public System.Nullable<System.DateTime> ShipDate {
            get {
                return this.ShipDateField;
            }
            set {
                if ((this.ShipDateField.Equals(value) != true)) {
                    this.ShipDateField = value;
                    this.RaisePropertyChanged("ShipDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string TrackingNumber {
            get {
                return this.TrackingNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.TrackingNumberField, value) != true)) {
                    this.TrackingNumberField = value;
                    this.RaisePropertyChanged("TrackingNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string ShippingInstructions {
            get {
                return this.ShippingInstructionsField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingInstructionsField, value) != true)) {
                    this.ShippingInstructionsField = value;
                    this.RaisePropertyChanged("ShippingInstructions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public System.Nullable<bool> IsClosed {
            get {
                return this.IsClosedField;
            }
            set {
                if ((this.IsClosedField.Equals(value) != true)) {
                    this.IsClosedField = value;
                    this.RaisePropertyChanged("IsClosed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public System.Nullable<System.DateTime> DateClosed {
            get {
                return this.DateClosedField;
            }
            set {
                if ((this.DateClosedField.Equals(value) != true)) {
                    this.DateClosedField = value;
                    this.RaisePropertyChanged("DateClosed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public DropShipAddress DropShipAddress {
            get {
                return this.DropShipAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.DropShipAddressField, value) != true)) {
                    this.DropShipAddressField = value;
                    this.RaisePropertyChanged("DropShipAddress");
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
