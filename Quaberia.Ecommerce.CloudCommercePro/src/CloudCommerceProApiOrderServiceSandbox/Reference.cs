namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="APIDispatchOrderRequest", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class APIDispatchOrderRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArrayOfCcpApiDispatchItem _ccpApiDispatchItemsField;
        
        private int _orderIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ccpApiDispatchOptions _dispatchOptionsField;
        
        private ccpApiDispatchType _dispatchTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _consignmentReferenceNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _trackingNumberField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ArrayOfCcpApiDispatchItem ccpApiDispatchItems
        {
            get
            {
                return this._ccpApiDispatchItemsField;
            }
            set
            {
                if ((object.ReferenceEquals(this._ccpApiDispatchItemsField, value) != true))
                {
                    this._ccpApiDispatchItemsField = value;
                    this.RaisePropertyChanged("ccpApiDispatchItems");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int OrderId
        {
            get
            {
                return this._orderIdField;
            }
            set
            {
                if ((this._orderIdField.Equals(value) != true))
                {
                    this._orderIdField = value;
                    this.RaisePropertyChanged("OrderId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ccpApiDispatchOptions DispatchOptions
        {
            get
            {
                return this._dispatchOptionsField;
            }
            set
            {
                if ((object.ReferenceEquals(this._dispatchOptionsField, value) != true))
                {
                    this._dispatchOptionsField = value;
                    this.RaisePropertyChanged("DispatchOptions");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ccpApiDispatchType DispatchType
        {
            get
            {
                return this._dispatchTypeField;
            }
            set
            {
                if ((this._dispatchTypeField.Equals(value) != true))
                {
                    this._dispatchTypeField = value;
                    this.RaisePropertyChanged("DispatchType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ConsignmentReferenceNumber
        {
            get
            {
                return this._consignmentReferenceNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this._consignmentReferenceNumberField, value) != true))
                {
                    this._consignmentReferenceNumberField = value;
                    this.RaisePropertyChanged("ConsignmentReferenceNumber");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string TrackingNumber
        {
            get
            {
                return this._trackingNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this._trackingNumberField, value) != true))
                {
                    this._trackingNumberField = value;
                    this.RaisePropertyChanged("TrackingNumber");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfCcpApiDispatchItem", Namespace="http://tempuri.org/", ItemName="ccpApiDispatchItem")]
    [System.SerializableAttribute()]
    public class ArrayOfCcpApiDispatchItem : System.Collections.Generic.List<ccpApiDispatchItem>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ccpApiDispatchItem", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class ccpApiDispatchItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        private int _orderItemIdField;
        
        private int _quantityToDispatchField;
        
        private int _productIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int OrderItemId
        {
            get
            {
                return this._orderItemIdField;
            }
            set
            {
                if ((this._orderItemIdField.Equals(value) != true))
                {
                    this._orderItemIdField = value;
                    this.RaisePropertyChanged("OrderItemId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int QuantityToDispatch
        {
            get
            {
                return this._quantityToDispatchField;
            }
            set
            {
                if ((this._quantityToDispatchField.Equals(value) != true))
                {
                    this._quantityToDispatchField = value;
                    this.RaisePropertyChanged("QuantityToDispatch");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int ProductId
        {
            get
            {
                return this._productIdField;
            }
            set
            {
                if ((this._productIdField.Equals(value) != true))
                {
                    this._productIdField = value;
                    this.RaisePropertyChanged("ProductId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ccpApiDispatchOptions", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class ccpApiDispatchOptions : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        private bool _updateChannelField;
        
        private bool _updateCCPField;
        
        private bool _restrictLabelsField;
        
        private bool _markAsPickedField;
        
        private bool _allowPickResetField;
        
        private bool _useShippingRuleMaxWeightField;
        
        private bool _overwriteOrderNotesField;
        
        private OverwriteOrderNoteType _overwriteOrderNoteTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _orderNoteField;
        
        private bool _creditNoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _referenceField;
        
        private System.DateTime _dispatchDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _overridesField;
        
        private int _refundField;
        
        private int _courierIdField;
        
        private int _courierServiceRulesIdField;
        
        private int _BCSIDField;
        
        private bool _markPicksAsDoneField;
        
        private int _packagingOptionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool UpdateChannel
        {
            get
            {
                return this._updateChannelField;
            }
            set
            {
                if ((this._updateChannelField.Equals(value) != true))
                {
                    this._updateChannelField = value;
                    this.RaisePropertyChanged("UpdateChannel");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool UpdateCCP
        {
            get
            {
                return this._updateCCPField;
            }
            set
            {
                if ((this._updateCCPField.Equals(value) != true))
                {
                    this._updateCCPField = value;
                    this.RaisePropertyChanged("UpdateCCP");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public bool RestrictLabels
        {
            get
            {
                return this._restrictLabelsField;
            }
            set
            {
                if ((this._restrictLabelsField.Equals(value) != true))
                {
                    this._restrictLabelsField = value;
                    this.RaisePropertyChanged("RestrictLabels");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool MarkAsPicked
        {
            get
            {
                return this._markAsPickedField;
            }
            set
            {
                if ((this._markAsPickedField.Equals(value) != true))
                {
                    this._markAsPickedField = value;
                    this.RaisePropertyChanged("MarkAsPicked");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool AllowPickReset
        {
            get
            {
                return this._allowPickResetField;
            }
            set
            {
                if ((this._allowPickResetField.Equals(value) != true))
                {
                    this._allowPickResetField = value;
                    this.RaisePropertyChanged("AllowPickReset");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool UseShippingRuleMaxWeight
        {
            get
            {
                return this._useShippingRuleMaxWeightField;
            }
            set
            {
                if ((this._useShippingRuleMaxWeightField.Equals(value) != true))
                {
                    this._useShippingRuleMaxWeightField = value;
                    this.RaisePropertyChanged("UseShippingRuleMaxWeight");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool OverwriteOrderNotes
        {
            get
            {
                return this._overwriteOrderNotesField;
            }
            set
            {
                if ((this._overwriteOrderNotesField.Equals(value) != true))
                {
                    this._overwriteOrderNotesField = value;
                    this.RaisePropertyChanged("OverwriteOrderNotes");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public OverwriteOrderNoteType OverwriteOrderNoteType
        {
            get
            {
                return this._overwriteOrderNoteTypeField;
            }
            set
            {
                if ((this._overwriteOrderNoteTypeField.Equals(value) != true))
                {
                    this._overwriteOrderNoteTypeField = value;
                    this.RaisePropertyChanged("OverwriteOrderNoteType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string OrderNote
        {
            get
            {
                return this._orderNoteField;
            }
            set
            {
                if ((object.ReferenceEquals(this._orderNoteField, value) != true))
                {
                    this._orderNoteField = value;
                    this.RaisePropertyChanged("OrderNote");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public bool CreditNote
        {
            get
            {
                return this._creditNoteField;
            }
            set
            {
                if ((this._creditNoteField.Equals(value) != true))
                {
                    this._creditNoteField = value;
                    this.RaisePropertyChanged("CreditNote");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string Reference
        {
            get
            {
                return this._referenceField;
            }
            set
            {
                if ((object.ReferenceEquals(this._referenceField, value) != true))
                {
                    this._referenceField = value;
                    this.RaisePropertyChanged("Reference");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.DateTime DispatchDate
        {
            get
            {
                return this._dispatchDateField;
            }
            set
            {
                if ((this._dispatchDateField.Equals(value) != true))
                {
                    this._dispatchDateField = value;
                    this.RaisePropertyChanged("DispatchDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string overrides
        {
            get
            {
                return this._overridesField;
            }
            set
            {
                if ((object.ReferenceEquals(this._overridesField, value) != true))
                {
                    this._overridesField = value;
                    this.RaisePropertyChanged("overrides");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public int Refund
        {
            get
            {
                return this._refundField;
            }
            set
            {
                if ((this._refundField.Equals(value) != true))
                {
                    this._refundField = value;
                    this.RaisePropertyChanged("Refund");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public int CourierId
        {
            get
            {
                return this._courierIdField;
            }
            set
            {
                if ((this._courierIdField.Equals(value) != true))
                {
                    this._courierIdField = value;
                    this.RaisePropertyChanged("CourierId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public int CourierServiceRulesId
        {
            get
            {
                return this._courierServiceRulesIdField;
            }
            set
            {
                if ((this._courierServiceRulesIdField.Equals(value) != true))
                {
                    this._courierServiceRulesIdField = value;
                    this.RaisePropertyChanged("CourierServiceRulesId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public int BCSID
        {
            get
            {
                return this._BCSIDField;
            }
            set
            {
                if ((this._BCSIDField.Equals(value) != true))
                {
                    this._BCSIDField = value;
                    this.RaisePropertyChanged("BCSID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public bool MarkPicksAsDone
        {
            get
            {
                return this._markPicksAsDoneField;
            }
            set
            {
                if ((this._markPicksAsDoneField.Equals(value) != true))
                {
                    this._markPicksAsDoneField = value;
                    this.RaisePropertyChanged("MarkPicksAsDone");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public int PackagingOption
        {
            get
            {
                return this._packagingOptionField;
            }
            set
            {
                if ((this._packagingOptionField.Equals(value) != true))
                {
                    this._packagingOptionField = value;
                    this.RaisePropertyChanged("PackagingOption");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfAPIDispatchOrderResponse", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class ResponseObjectOfAPIDispatchOrderResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        private bool _successField;
        
        private int _errorLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _errorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private APIDispatchOrderResponse _contentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ApiFault[] _errorsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Success
        {
            get
            {
                return this._successField;
            }
            set
            {
                if ((this._successField.Equals(value) != true))
                {
                    this._successField = value;
                    this.RaisePropertyChanged("Success");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int ErrorLevel
        {
            get
            {
                return this._errorLevelField;
            }
            set
            {
                if ((this._errorLevelField.Equals(value) != true))
                {
                    this._errorLevelField = value;
                    this.RaisePropertyChanged("ErrorLevel");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ErrorMessage
        {
            get
            {
                return this._errorMessageField;
            }
            set
            {
                if ((object.ReferenceEquals(this._errorMessageField, value) != true))
                {
                    this._errorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public APIDispatchOrderResponse Content
        {
            get
            {
                return this._contentField;
            }
            set
            {
                if ((object.ReferenceEquals(this._contentField, value) != true))
                {
                    this._contentField = value;
                    this.RaisePropertyChanged("Content");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public ApiFault[] Errors
        {
            get
            {
                return this._errorsField;
            }
            set
            {
                if ((object.ReferenceEquals(this._errorsField, value) != true))
                {
                    this._errorsField = value;
                    this.RaisePropertyChanged("Errors");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="APIDispatchOrderResponse", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class APIDispatchOrderResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        private bool _successField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _shipmentErrorInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _statusMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private OrderDetail _orderDetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomerOrderDispatch _customerOrderDispatchField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomerOrderShipment _customerOrderShipmentField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Success
        {
            get
            {
                return this._successField;
            }
            set
            {
                if ((this._successField.Equals(value) != true))
                {
                    this._successField = value;
                    this.RaisePropertyChanged("Success");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ShipmentErrorInfo
        {
            get
            {
                return this._shipmentErrorInfoField;
            }
            set
            {
                if ((object.ReferenceEquals(this._shipmentErrorInfoField, value) != true))
                {
                    this._shipmentErrorInfoField = value;
                    this.RaisePropertyChanged("ShipmentErrorInfo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string StatusMessage
        {
            get
            {
                return this._statusMessageField;
            }
            set
            {
                if ((object.ReferenceEquals(this._statusMessageField, value) != true))
                {
                    this._statusMessageField = value;
                    this.RaisePropertyChanged("StatusMessage");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public OrderDetail OrderDetails
        {
            get
            {
                return this._orderDetailsField;
            }
            set
            {
                if ((object.ReferenceEquals(this._orderDetailsField, value) != true))
                {
                    this._orderDetailsField = value;
                    this.RaisePropertyChanged("OrderDetails");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public CustomerOrderDispatch CustomerOrderDispatch
        {
            get
            {
                return this._customerOrderDispatchField;
            }
            set
            {
                if ((object.ReferenceEquals(this._customerOrderDispatchField, value) != true))
                {
                    this._customerOrderDispatchField = value;
                    this.RaisePropertyChanged("CustomerOrderDispatch");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public CustomerOrderShipment CustomerOrderShipment
        {
            get
            {
                return this._customerOrderShipmentField;
            }
            set
            {
                if ((object.ReferenceEquals(this._customerOrderShipmentField, value) != true))
                {
                    this._customerOrderShipmentField = value;
                    this.RaisePropertyChanged("CustomerOrderShipment");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIShippingRule", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class ResponseObjectOfListOfAPIShippingRule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        private bool _successField;
        
        private int _errorLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _errorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private APIShippingRule[] _contentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ApiFault[] _errorsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Success
        {
            get
            {
                return this._successField;
            }
            set
            {
                if ((this._successField.Equals(value) != true))
                {
                    this._successField = value;
                    this.RaisePropertyChanged("Success");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int ErrorLevel
        {
            get
            {
                return this._errorLevelField;
            }
            set
            {
                if ((this._errorLevelField.Equals(value) != true))
                {
                    this._errorLevelField = value;
                    this.RaisePropertyChanged("ErrorLevel");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ErrorMessage
        {
            get
            {
                return this._errorMessageField;
            }
            set
            {
                if ((object.ReferenceEquals(this._errorMessageField, value) != true))
                {
                    this._errorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public APIShippingRule[] Content
        {
            get
            {
                return this._contentField;
            }
            set
            {
                if ((object.ReferenceEquals(this._contentField, value) != true))
                {
                    this._contentField = value;
                    this.RaisePropertyChanged("Content");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public ApiFault[] Errors
        {
            get
            {
                return this._errorsField;
            }
            set
            {
                if ((object.ReferenceEquals(this._errorsField, value) != true))
                {
                    this._errorsField = value;
                    this.RaisePropertyChanged("Errors");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="APIShippingRule", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class APIShippingRule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        private int _iDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _ruleNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _serviceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _courierServiceCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ID
        {
            get
            {
                return this._iDField;
            }
            set
            {
                if ((this._iDField.Equals(value) != true))
                {
                    this._iDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string RuleName
        {
            get
            {
                return this._ruleNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this._ruleNameField, value) != true))
                {
                    this._ruleNameField = value;
                    this.RaisePropertyChanged("RuleName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ServiceName
        {
            get
            {
                return this._serviceNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this._serviceNameField, value) != true))
                {
                    this._serviceNameField = value;
                    this.RaisePropertyChanged("ServiceName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string CourierServiceCode
        {
            get
            {
                return this._courierServiceCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this._courierServiceCodeField, value) != true))
                {
                    this._courierServiceCodeField = value;
                    this.RaisePropertyChanged("CourierServiceCode");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfString", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class RequestObjectOfString : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject _extensionDataField;
        
        private int _brandIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _securityHashField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _contentField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this._extensionDataField;
            }
            set
            {
                this._extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int BrandID
        {
            get
            {
                return this._brandIDField;
            }
            set
            {
                if ((this._brandIDField.Equals(value) != true))
                {
                    this._brandIDField = value;
                    this.RaisePropertyChanged("BrandID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash
        {
            get
            {
                return this._securityHashField;
            }
            set
            {
                if ((object.ReferenceEquals(this._securityHashField, value) != true))
                {
                    this._securityHashField = value;
                    this.RaisePropertyChanged("SecurityHash");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Content
        {
            get
            {
                return this._contentField;
            }
            set
            {
                if ((object.ReferenceEquals(this._contentField, value) != true))
                {
                    this._contentField = value;
                    this.RaisePropertyChanged("Content");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
