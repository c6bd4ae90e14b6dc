namespace Quaberia.Microsoft.Nav.ServiceReferenceRef
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/locations")]
    public class Locations : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string keyField;
        
        private string codeField;
        
        private string nameField;
        
        private string addressField;
        
        private string address_2Field;
        
        private string cityField;
        
        private string countyField;
        
        private string post_CodeField;
        
        private string country_Region_CodeField;
        
        private string contactField;
        
        private bool use_As_In_TransitField;
        
        private bool use_As_In_TransitFieldSpecified;
        
        private string phone_NoField;
        
        private string fax_NoField;
        
        private string e_MailField;
        
        private string home_PageField;
        
        private bool require_ReceiveField;
        
        private bool require_ReceiveFieldSpecified;
        
        private bool require_ShipmentField;
        
        private bool require_ShipmentFieldSpecified;
        
        private bool require_Put_awayField;
        
        private bool require_Put_awayFieldSpecified;
        
        private bool use_Put_away_WorksheetField;
        
        private bool use_Put_away_WorksheetFieldSpecified;
        
        private bool require_PickField;
        
        private bool require_PickFieldSpecified;
        
        private bool bin_MandatoryField;
        
        private bool bin_MandatoryFieldSpecified;
        
        private bool directed_Put_away_and_PickField;
        
        private bool directed_Put_away_and_PickFieldSpecified;
        
        private bool use_ADCSField;
        
        private bool use_ADCSFieldSpecified;
        
        private Default_Bin_Selection default_Bin_SelectionField;
        
        private bool default_Bin_SelectionFieldSpecified;
        
        private string outbound_Whse_Handling_TimeField;
        
        private string inbound_Whse_Handling_TimeField;
        
        private string base_Calendar_CodeField;
        
        private string customized_CalendarField;
        
        private bool use_Cross_DockingField;
        
        private bool use_Cross_DockingFieldSpecified;
        
        private string cross_Dock_Due_Date_CalcField;
        
        private string receipt_Bin_CodeField;
        
        private string shipment_Bin_CodeField;
        
        private string open_Shop_Floor_Bin_CodeField;
        
        private string inbound_Production_Bin_CodeField;
        
        private string outbound_Production_Bin_CodeField;
        
        private string adjustment_Bin_CodeField;
        
        private string cross_Dock_Bin_CodeField;
        
        private string inbound_BOM_Bin_CodeField;
        
        private string outbound_BOM_Bin_CodeField;
        
        private Special_Equipment special_EquipmentField;
        
        private bool special_EquipmentFieldSpecified;
        
        private Bin_Capacity_Policy bin_Capacity_PolicyField;
        
        private bool bin_Capacity_PolicyFieldSpecified;
        
        private bool allow_BreakbulkField;
        
        private bool allow_BreakbulkFieldSpecified;
        
        private string put_away_Template_CodeField;
        
        private bool always_Create_Put_away_LineField;
        
        private bool always_Create_Put_away_LineFieldSpecified;
        
        private bool always_Create_Pick_LineField;
        
        private bool always_Create_Pick_LineFieldSpecified;
        
        private bool pick_According_to_FEFOField;
        
        private bool pick_According_to_FEFOFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
                this.RaisePropertyChanged("Key");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
                this.RaisePropertyChanged("Address");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Address_2 {
            get {
                return this.address_2Field;
            }
            set {
                this.address_2Field = value;
                this.RaisePropertyChanged("Address_2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
                this.RaisePropertyChanged("City");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string County {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
                this.RaisePropertyChanged("County");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Post_Code {
            get {
                return this.post_CodeField;
            }
            set {
                this.post_CodeField = value;
                this.RaisePropertyChanged("Post_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Country_Region_Code {
            get {
                return this.country_Region_CodeField;
            }
            set {
                this.country_Region_CodeField = value;
                this.RaisePropertyChanged("Country_Region_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Contact {
            get {
                return this.contactField;
            }
            set {
                this.contactField = value;
                this.RaisePropertyChanged("Contact");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool Use_As_In_Transit {
            get {
                return this.use_As_In_TransitField;
            }
            set {
                this.use_As_In_TransitField = value;
                this.RaisePropertyChanged("Use_As_In_Transit");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Use_As_In_TransitSpecified {
            get {
                return this.use_As_In_TransitFieldSpecified;
            }
            set {
                this.use_As_In_TransitFieldSpecified = value;
                this.RaisePropertyChanged("Use_As_In_TransitSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string Phone_No {
            get {
                return this.phone_NoField;
            }
            set {
                this.phone_NoField = value;
                this.RaisePropertyChanged("Phone_No");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string Fax_No {
            get {
                return this.fax_NoField;
            }
            set {
                this.fax_NoField = value;
                this.RaisePropertyChanged("Fax_No");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string E_Mail {
            get {
                return this.e_MailField;
            }
            set {
                this.e_MailField = value;
                this.RaisePropertyChanged("E_Mail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Home_Page {
            get {
                return this.home_PageField;
            }
            set {
                this.home_PageField = value;
                this.RaisePropertyChanged("Home_Page");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool Require_Receive {
            get {
                return this.require_ReceiveField;
            }
            set {
                this.require_ReceiveField = value;
                this.RaisePropertyChanged("Require_Receive");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Require_ReceiveSpecified {
            get {
                return this.require_ReceiveFieldSpecified;
            }
            set {
                this.require_ReceiveFieldSpecified = value;
                this.RaisePropertyChanged("Require_ReceiveSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool Require_Shipment {
            get {
                return this.require_ShipmentField;
            }
            set {
                this.require_ShipmentField = value;
                this.RaisePropertyChanged("Require_Shipment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Require_ShipmentSpecified {
            get {
                return this.require_ShipmentFieldSpecified;
            }
            set {
                this.require_ShipmentFieldSpecified = value;
                this.RaisePropertyChanged("Require_ShipmentSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool Require_Put_away {
            get {
                return this.require_Put_awayField;
            }
            set {
                this.require_Put_awayField = value;
                this.RaisePropertyChanged("Require_Put_away");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Require_Put_awaySpecified {
            get {
                return this.require_Put_awayFieldSpecified;
            }
            set {
                this.require_Put_awayFieldSpecified = value;
                this.RaisePropertyChanged("Require_Put_awaySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool Use_Put_away_Worksheet {
            get {
                return this.use_Put_away_WorksheetField;
            }
            set {
                this.use_Put_away_WorksheetField = value;
                this.RaisePropertyChanged("Use_Put_away_Worksheet");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Use_Put_away_WorksheetSpecified {
            get {
                return this.use_Put_away_WorksheetFieldSpecified;
            }
            set {
                this.use_Put_away_WorksheetFieldSpecified = value;
                this.RaisePropertyChanged("Use_Put_away_WorksheetSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool Require_Pick {
            get {
                return this.require_PickField;
            }
            set {
                this.require_PickField = value;
                this.RaisePropertyChanged("Require_Pick");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Require_PickSpecified {
            get {
                return this.require_PickFieldSpecified;
            }
            set {
                this.require_PickFieldSpecified = value;
                this.RaisePropertyChanged("Require_PickSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool Bin_Mandatory {
            get {
                return this.bin_MandatoryField;
            }
            set {
                this.bin_MandatoryField = value;
                this.RaisePropertyChanged("Bin_Mandatory");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Bin_MandatorySpecified {
            get {
                return this.bin_MandatoryFieldSpecified;
            }
            set {
                this.bin_MandatoryFieldSpecified = value;
                this.RaisePropertyChanged("Bin_MandatorySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public bool Directed_Put_away_and_Pick {
            get {
                return this.directed_Put_away_and_PickField;
            }
            set {
                this.directed_Put_away_and_PickField = value;
                this.RaisePropertyChanged("Directed_Put_away_and_Pick");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Directed_Put_away_and_PickSpecified {
            get {
                return this.directed_Put_away_and_PickFieldSpecified;
            }
            set {
                this.directed_Put_away_and_PickFieldSpecified = value;
                this.RaisePropertyChanged("Directed_Put_away_and_PickSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool Use_ADCS {
            get {
                return this.use_ADCSField;
            }
            set {
                this.use_ADCSField = value;
                this.RaisePropertyChanged("Use_ADCS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Use_ADCSSpecified {
            get {
                return this.use_ADCSFieldSpecified;
            }
            set {
                this.use_ADCSFieldSpecified = value;
                this.RaisePropertyChanged("Use_ADCSSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public Default_Bin_Selection Default_Bin_Selection {
            get {
                return this.default_Bin_SelectionField;
            }
            set {
                this.default_Bin_SelectionField = value;
                this.RaisePropertyChanged("Default_Bin_Selection");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Default_Bin_SelectionSpecified {
            get {
                return this.default_Bin_SelectionFieldSpecified;
            }
            set {
                this.default_Bin_SelectionFieldSpecified = value;
                this.RaisePropertyChanged("Default_Bin_SelectionSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string Outbound_Whse_Handling_Time {
            get {
                return this.outbound_Whse_Handling_TimeField;
            }
            set {
                this.outbound_Whse_Handling_TimeField = value;
                this.RaisePropertyChanged("Outbound_Whse_Handling_Time");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string Inbound_Whse_Handling_Time {
            get {
                return this.inbound_Whse_Handling_TimeField;
            }
            set {
                this.inbound_Whse_Handling_TimeField = value;
                this.RaisePropertyChanged("Inbound_Whse_Handling_Time");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string Base_Calendar_Code {
            get {
                return this.base_Calendar_CodeField;
            }
            set {
                this.base_Calendar_CodeField = value;
                this.RaisePropertyChanged("Base_Calendar_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string Customized_Calendar {
            get {
                return this.customized_CalendarField;
            }
            set {
                this.customized_CalendarField = value;
                this.RaisePropertyChanged("Customized_Calendar");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool Use_Cross_Docking {
            get {
                return this.use_Cross_DockingField;
            }
            set {
                this.use_Cross_DockingField = value;
                this.RaisePropertyChanged("Use_Cross_Docking");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Use_Cross_DockingSpecified {
            get {
                return this.use_Cross_DockingFieldSpecified;
            }
            set {
                this.use_Cross_DockingFieldSpecified = value;
                this.RaisePropertyChanged("Use_Cross_DockingSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string Cross_Dock_Due_Date_Calc {
            get {
                return this.cross_Dock_Due_Date_CalcField;
            }
            set {
                this.cross_Dock_Due_Date_CalcField = value;
                this.RaisePropertyChanged("Cross_Dock_Due_Date_Calc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string Receipt_Bin_Code {
            get {
                return this.receipt_Bin_CodeField;
            }
            set {
                this.receipt_Bin_CodeField = value;
                this.RaisePropertyChanged("Receipt_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string Shipment_Bin_Code {
            get {
                return this.shipment_Bin_CodeField;
            }
            set {
                this.shipment_Bin_CodeField = value;
                this.RaisePropertyChanged("Shipment_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Open_Shop_Floor_Bin_Code {
            get {
                return this.open_Shop_Floor_Bin_CodeField;
            }
            set {
                this.open_Shop_Floor_Bin_CodeField = value;
                this.RaisePropertyChanged("Open_Shop_Floor_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string Inbound_Production_Bin_Code {
            get {
                return this.inbound_Production_Bin_CodeField;
            }
            set {
                this.inbound_Production_Bin_CodeField = value;
                this.RaisePropertyChanged("Inbound_Production_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string Outbound_Production_Bin_Code {
            get {
                return this.outbound_Production_Bin_CodeField;
            }
            set {
                this.outbound_Production_Bin_CodeField = value;
                this.RaisePropertyChanged("Outbound_Production_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string Adjustment_Bin_Code {
            get {
                return this.adjustment_Bin_CodeField;
            }
            set {
                this.adjustment_Bin_CodeField = value;
                this.RaisePropertyChanged("Adjustment_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string Cross_Dock_Bin_Code {
            get {
                return this.cross_Dock_Bin_CodeField;
            }
            set {
                this.cross_Dock_Bin_CodeField = value;
                this.RaisePropertyChanged("Cross_Dock_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string Inbound_BOM_Bin_Code {
            get {
                return this.inbound_BOM_Bin_CodeField;
            }
            set {
                this.inbound_BOM_Bin_CodeField = value;
                this.RaisePropertyChanged("Inbound_BOM_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string Outbound_BOM_Bin_Code {
            get {
                return this.outbound_BOM_Bin_CodeField;
            }
            set {
                this.outbound_BOM_Bin_CodeField = value;
                this.RaisePropertyChanged("Outbound_BOM_Bin_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public Special_Equipment Special_Equipment {
            get {
                return this.special_EquipmentField;
            }
            set {
                this.special_EquipmentField = value;
                this.RaisePropertyChanged("Special_Equipment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Special_EquipmentSpecified {
            get {
                return this.special_EquipmentFieldSpecified;
            }
            set {
                this.special_EquipmentFieldSpecified = value;
                this.RaisePropertyChanged("Special_EquipmentSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public Bin_Capacity_Policy Bin_Capacity_Policy {
            get {
                return this.bin_Capacity_PolicyField;
            }
            set {
                this.bin_Capacity_PolicyField = value;
                this.RaisePropertyChanged("Bin_Capacity_Policy");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Bin_Capacity_PolicySpecified {
            get {
                return this.bin_Capacity_PolicyFieldSpecified;
            }
            set {
                this.bin_Capacity_PolicyFieldSpecified = value;
                this.RaisePropertyChanged("Bin_Capacity_PolicySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public bool Allow_Breakbulk {
            get {
                return this.allow_BreakbulkField;
            }
            set {
                this.allow_BreakbulkField = value;
                this.RaisePropertyChanged("Allow_Breakbulk");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Allow_BreakbulkSpecified {
            get {
                return this.allow_BreakbulkFieldSpecified;
            }
            set {
                this.allow_BreakbulkFieldSpecified = value;
                this.RaisePropertyChanged("Allow_BreakbulkSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string Put_away_Template_Code {
            get {
                return this.put_away_Template_CodeField;
            }
            set {
                this.put_away_Template_CodeField = value;
                this.RaisePropertyChanged("Put_away_Template_Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public bool Always_Create_Put_away_Line {
            get {
                return this.always_Create_Put_away_LineField;
            }
            set {
                this.always_Create_Put_away_LineField = value;
                this.RaisePropertyChanged("Always_Create_Put_away_Line");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Always_Create_Put_away_LineSpecified {
            get {
                return this.always_Create_Put_away_LineFieldSpecified;
            }
            set {
                this.always_Create_Put_away_LineFieldSpecified = value;
                this.RaisePropertyChanged("Always_Create_Put_away_LineSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public bool Always_Create_Pick_Line {
            get {
                return this.always_Create_Pick_LineField;
            }
            set {
                this.always_Create_Pick_LineField = value;
                this.RaisePropertyChanged("Always_Create_Pick_Line");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Always_Create_Pick_LineSpecified {
            get {
                return this.always_Create_Pick_LineFieldSpecified;
            }
            set {
                this.always_Create_Pick_LineFieldSpecified = value;
                this.RaisePropertyChanged("Always_Create_Pick_LineSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public bool Pick_According_to_FEFO {
            get {
                return this.pick_According_to_FEFOField;
            }
            set {
                this.pick_According_to_FEFOField = value;
                this.RaisePropertyChanged("Pick_According_to_FEFO");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Pick_According_to_FEFOSpecified {
            get {
                return this.pick_According_to_FEFOFieldSpecified;
            }
            set {
                this.pick_According_to_FEFOFieldSpecified = value;
                this.RaisePropertyChanged("Pick_According_to_FEFOSpecified");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public class SalesOrders_Filter : object, System.ComponentModel.INotifyPropertyChanged {
        
        private SalesOrders_Fields fieldField;
        
        private string criteriaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SalesOrders_Fields Field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
                this.RaisePropertyChanged("Field");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
                this.RaisePropertyChanged("Criteria");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
