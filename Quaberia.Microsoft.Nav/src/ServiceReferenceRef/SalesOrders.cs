namespace Quaberia.Microsoft.Nav.ServiceReferenceRef
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public partial class SalesOrders : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string keyField;
        
        private string noField;
        
        private string sell_to_Customer_NoField;
        
        private string sell_to_Contact_NoField;
        
        private string sell_to_Customer_NameField;
        
        private string sell_to_AddressField;
        
        private string sell_to_Address_2Field;
        
        private string sell_to_CityField;
        
        private string sell_to_CountyField;
        
        private string sell_to_Post_CodeField;
        
        private string sell_to_ContactField;
        
        private int no_of_Archived_VersionsField;
        
        private bool no_of_Archived_VersionsFieldSpecified;
        
        private System.DateTime posting_DateField;
        
        private bool posting_DateFieldSpecified;
        
        private System.DateTime order_DateField;
        
        private bool order_DateFieldSpecified;
        
        private System.DateTime document_DateField;
        
        private bool document_DateFieldSpecified;
        
        private System.DateTime requested_Delivery_DateField;
        
        private bool requested_Delivery_DateFieldSpecified;
        
        private System.DateTime promised_Delivery_DateField;
        
        private bool promised_Delivery_DateFieldSpecified;
        
        private string dummyField;
        
        private string external_Document_NoField;
        
        private string salesperson_CodeField;
        
        private string campaign_NoField;
        
        private string opportunity_NoField;
        
        private string responsibility_CenterField;
        
        private string assigned_User_IDField;
        
        private Status statusField;
        
        private bool statusFieldSpecified;
        
        private string bill_to_Customer_NoField;
        
        private string bill_to_Contact_NoField;
        
        private string bill_to_NameField;
        
        private string bill_to_AddressField;
        
        private string bill_to_Address_2Field;
        
        private string bill_to_CityField;
        
        private string bill_to_CountyField;
        
        private string bill_to_Post_CodeField;
        
        private string bill_to_ContactField;
        
        private string shortcut_Dimension_1_CodeField;
        
        private string shortcut_Dimension_2_CodeField;
        
        private string payment_Terms_CodeField;
        
        private System.DateTime due_DateField;
        
        private bool due_DateFieldSpecified;
        
        private decimal payment_Discount_PercentField;
        
        private bool payment_Discount_PercentFieldSpecified;
        
        private System.DateTime pmt_Discount_DateField;
        
        private bool pmt_Discount_DateFieldSpecified;
        
        private string payment_Method_CodeField;
        
        private bool prices_Including_VATField;
        
        private bool prices_Including_VATFieldSpecified;
        
        private string vAT_Bus_Posting_GroupField;
        
        private string ship_to_CodeField;
        
        private string ship_to_NameField;
        
        private string ship_to_AddressField;
        
        private string ship_to_Address_2Field;
        
        private string ship_to_CityField;
        
        private string ship_to_CountyField;
        
        private string ship_to_Post_CodeField;
        
        private string ship_to_ContactField;
        
        private string location_CodeField;
        
        private string outbound_Whse_Handling_TimeField;
        
        private string shipment_Method_CodeField;
        
        private string shipping_Agent_CodeField;
        
        private string shipping_Agent_Service_CodeField;
        
        private string shipping_TimeField;
        
        private bool late_Order_ShippingField;
        
        private bool late_Order_ShippingFieldSpecified;
        
        private string package_Tracking_NoField;
        
        private System.DateTime shipment_DateField;
        
        private bool shipment_DateFieldSpecified;
        
        private string ship_To_Phone_NoField;
        
        private Shipping_Advice1 shipping_AdviceField;
        
        private bool shipping_AdviceFieldSpecified;
        
        private string currency_CodeField;
        
        private bool eU_3_Party_TradeField;
        
        private bool eU_3_Party_TradeFieldSpecified;
        
        private string transaction_TypeField;
        
        private string transaction_SpecificationField;
        
        private string transport_MethodField;
        
        private string exit_PointField;
        
        private string areaField;
        
        private bool bizTalk_Sales_OrderField;
        
        private bool bizTalk_Sales_OrderFieldSpecified;
        
        private System.DateTime date_ReceivedField;
        
        private bool date_ReceivedFieldSpecified;
        
        private System.DateTime time_ReceivedField;
        
        private bool time_ReceivedFieldSpecified;
        
        private bool bizTalk_Sales_Order_CnfmnField;
        
        private bool bizTalk_Sales_Order_CnfmnFieldSpecified;
        
        private System.DateTime date_SentField;
        
        private bool date_SentFieldSpecified;
        
        private System.DateTime time_SentField;
        
        private bool time_SentFieldSpecified;
        
        private string customer_Order_NoField;
        
        private decimal prepayment_PercentField;
        
        private bool prepayment_PercentFieldSpecified;
        
        private bool compress_PrepaymentField;
        
        private bool compress_PrepaymentFieldSpecified;
        
        private string prepmt_Payment_Terms_CodeField;
        
        private System.DateTime prepayment_Due_DateField;
        
        private bool prepayment_Due_DateFieldSpecified;
        
        private decimal prepmt_Payment_Discount_PercentField;
        
        private bool prepmt_Payment_Discount_PercentFieldSpecified;
        
        private System.DateTime prepmt_Pmt_Discount_DateField;
        
        private bool prepmt_Pmt_Discount_DateFieldSpecified;
        
        private Sales_Order_Line[] salesLinesField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string No {
            get {
                return this.noField;
            }
            set {
                this.noField = value;
                this.RaisePropertyChanged("No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Sell_to_Customer_No {
            get {
                return this.sell_to_Customer_NoField;
            }
            set {
                this.sell_to_Customer_NoField = value;
                this.RaisePropertyChanged("Sell_to_Customer_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Sell_to_Contact_No {
            get {
                return this.sell_to_Contact_NoField;
            }
            set {
                this.sell_to_Contact_NoField = value;
                this.RaisePropertyChanged("Sell_to_Contact_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Sell_to_Customer_Name {
            get {
                return this.sell_to_Customer_NameField;
            }
            set {
                this.sell_to_Customer_NameField = value;
                this.RaisePropertyChanged("Sell_to_Customer_Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Sell_to_Address {
            get {
                return this.sell_to_AddressField;
            }
            set {
                this.sell_to_AddressField = value;
                this.RaisePropertyChanged("Sell_to_Address");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Sell_to_Address_2 {
            get {
                return this.sell_to_Address_2Field;
            }
            set {
                this.sell_to_Address_2Field = value;
                this.RaisePropertyChanged("Sell_to_Address_2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Sell_to_City {
            get {
                return this.sell_to_CityField;
            }
            set {
                this.sell_to_CityField = value;
                this.RaisePropertyChanged("Sell_to_City");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Sell_to_County {
            get {
                return this.sell_to_CountyField;
            }
            set {
                this.sell_to_CountyField = value;
                this.RaisePropertyChanged("Sell_to_County");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Sell_to_Post_Code {
            get {
                return this.sell_to_Post_CodeField;
            }
            set {
                this.sell_to_Post_CodeField = value;
                this.RaisePropertyChanged("Sell_to_Post_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Sell_to_Contact {
            get {
                return this.sell_to_ContactField;
            }
            set {
                this.sell_to_ContactField = value;
                this.RaisePropertyChanged("Sell_to_Contact");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int No_of_Archived_Versions {
            get {
                return this.no_of_Archived_VersionsField;
            }
            set {
                this.no_of_Archived_VersionsField = value;
                this.RaisePropertyChanged("No_of_Archived_Versions");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool No_of_Archived_VersionsSpecified {
            get {
                return this.no_of_Archived_VersionsFieldSpecified;
            }
            set {
                this.no_of_Archived_VersionsFieldSpecified = value;
                this.RaisePropertyChanged("No_of_Archived_VersionsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=12)]
        public System.DateTime Posting_Date {
            get {
                return this.posting_DateField;
            }
            set {
                this.posting_DateField = value;
                this.RaisePropertyChanged("Posting_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Posting_DateSpecified {
            get {
                return this.posting_DateFieldSpecified;
            }
            set {
                this.posting_DateFieldSpecified = value;
                this.RaisePropertyChanged("Posting_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=13)]
        public System.DateTime Order_Date {
            get {
                return this.order_DateField;
            }
            set {
                this.order_DateField = value;
                this.RaisePropertyChanged("Order_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Order_DateSpecified {
            get {
                return this.order_DateFieldSpecified;
            }
            set {
                this.order_DateFieldSpecified = value;
                this.RaisePropertyChanged("Order_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=14)]
        public System.DateTime Document_Date {
            get {
                return this.document_DateField;
            }
            set {
                this.document_DateField = value;
                this.RaisePropertyChanged("Document_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Document_DateSpecified {
            get {
                return this.document_DateFieldSpecified;
            }
            set {
                this.document_DateFieldSpecified = value;
                this.RaisePropertyChanged("Document_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=15)]
        public System.DateTime Requested_Delivery_Date {
            get {
                return this.requested_Delivery_DateField;
            }
            set {
                this.requested_Delivery_DateField = value;
                this.RaisePropertyChanged("Requested_Delivery_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Requested_Delivery_DateSpecified {
            get {
                return this.requested_Delivery_DateFieldSpecified;
            }
            set {
                this.requested_Delivery_DateFieldSpecified = value;
                this.RaisePropertyChanged("Requested_Delivery_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=16)]
        public System.DateTime Promised_Delivery_Date {
            get {
                return this.promised_Delivery_DateField;
            }
            set {
                this.promised_Delivery_DateField = value;
                this.RaisePropertyChanged("Promised_Delivery_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Promised_Delivery_DateSpecified {
            get {
                return this.promised_Delivery_DateFieldSpecified;
            }
            set {
                this.promised_Delivery_DateFieldSpecified = value;
                this.RaisePropertyChanged("Promised_Delivery_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string Dummy {
            get {
                return this.dummyField;
            }
            set {
                this.dummyField = value;
                this.RaisePropertyChanged("Dummy");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string External_Document_No {
            get {
                return this.external_Document_NoField;
            }
            set {
                this.external_Document_NoField = value;
                this.RaisePropertyChanged("External_Document_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string Salesperson_Code {
            get {
                return this.salesperson_CodeField;
            }
            set {
                this.salesperson_CodeField = value;
                this.RaisePropertyChanged("Salesperson_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string Campaign_No {
            get {
                return this.campaign_NoField;
            }
            set {
                this.campaign_NoField = value;
                this.RaisePropertyChanged("Campaign_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string Opportunity_No {
            get {
                return this.opportunity_NoField;
            }
            set {
                this.opportunity_NoField = value;
                this.RaisePropertyChanged("Opportunity_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string Responsibility_Center {
            get {
                return this.responsibility_CenterField;
            }
            set {
                this.responsibility_CenterField = value;
                this.RaisePropertyChanged("Responsibility_Center");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string Assigned_User_ID {
            get {
                return this.assigned_User_IDField;
            }
            set {
                this.assigned_User_IDField = value;
                this.RaisePropertyChanged("Assigned_User_ID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public Status Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
                this.RaisePropertyChanged("StatusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string Bill_to_Customer_No {
            get {
                return this.bill_to_Customer_NoField;
            }
            set {
                this.bill_to_Customer_NoField = value;
                this.RaisePropertyChanged("Bill_to_Customer_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string Bill_to_Contact_No {
            get {
                return this.bill_to_Contact_NoField;
            }
            set {
                this.bill_to_Contact_NoField = value;
                this.RaisePropertyChanged("Bill_to_Contact_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string Bill_to_Name {
            get {
                return this.bill_to_NameField;
            }
            set {
                this.bill_to_NameField = value;
                this.RaisePropertyChanged("Bill_to_Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string Bill_to_Address {
            get {
                return this.bill_to_AddressField;
            }
            set {
                this.bill_to_AddressField = value;
                this.RaisePropertyChanged("Bill_to_Address");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string Bill_to_Address_2 {
            get {
                return this.bill_to_Address_2Field;
            }
            set {
                this.bill_to_Address_2Field = value;
                this.RaisePropertyChanged("Bill_to_Address_2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string Bill_to_City {
            get {
                return this.bill_to_CityField;
            }
            set {
                this.bill_to_CityField = value;
                this.RaisePropertyChanged("Bill_to_City");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string Bill_to_County {
            get {
                return this.bill_to_CountyField;
            }
            set {
                this.bill_to_CountyField = value;
                this.RaisePropertyChanged("Bill_to_County");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Bill_to_Post_Code {
            get {
                return this.bill_to_Post_CodeField;
            }
            set {
                this.bill_to_Post_CodeField = value;
                this.RaisePropertyChanged("Bill_to_Post_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string Bill_to_Contact {
            get {
                return this.bill_to_ContactField;
            }
            set {
                this.bill_to_ContactField = value;
                this.RaisePropertyChanged("Bill_to_Contact");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string Shortcut_Dimension_1_Code {
            get {
                return this.shortcut_Dimension_1_CodeField;
            }
            set {
                this.shortcut_Dimension_1_CodeField = value;
                this.RaisePropertyChanged("Shortcut_Dimension_1_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string Shortcut_Dimension_2_Code {
            get {
                return this.shortcut_Dimension_2_CodeField;
            }
            set {
                this.shortcut_Dimension_2_CodeField = value;
                this.RaisePropertyChanged("Shortcut_Dimension_2_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string Payment_Terms_Code {
            get {
                return this.payment_Terms_CodeField;
            }
            set {
                this.payment_Terms_CodeField = value;
                this.RaisePropertyChanged("Payment_Terms_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=37)]
        public System.DateTime Due_Date {
            get {
                return this.due_DateField;
            }
            set {
                this.due_DateField = value;
                this.RaisePropertyChanged("Due_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Due_DateSpecified {
            get {
                return this.due_DateFieldSpecified;
            }
            set {
                this.due_DateFieldSpecified = value;
                this.RaisePropertyChanged("Due_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public decimal Payment_Discount_Percent {
            get {
                return this.payment_Discount_PercentField;
            }
            set {
                this.payment_Discount_PercentField = value;
                this.RaisePropertyChanged("Payment_Discount_Percent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Payment_Discount_PercentSpecified {
            get {
                return this.payment_Discount_PercentFieldSpecified;
            }
            set {
                this.payment_Discount_PercentFieldSpecified = value;
                this.RaisePropertyChanged("Payment_Discount_PercentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=39)]
        public System.DateTime Pmt_Discount_Date {
            get {
                return this.pmt_Discount_DateField;
            }
            set {
                this.pmt_Discount_DateField = value;
                this.RaisePropertyChanged("Pmt_Discount_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Pmt_Discount_DateSpecified {
            get {
                return this.pmt_Discount_DateFieldSpecified;
            }
            set {
                this.pmt_Discount_DateFieldSpecified = value;
                this.RaisePropertyChanged("Pmt_Discount_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string Payment_Method_Code {
            get {
                return this.payment_Method_CodeField;
            }
            set {
                this.payment_Method_CodeField = value;
                this.RaisePropertyChanged("Payment_Method_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public bool Prices_Including_VAT {
            get {
                return this.prices_Including_VATField;
            }
            set {
                this.prices_Including_VATField = value;
                this.RaisePropertyChanged("Prices_Including_VAT");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Prices_Including_VATSpecified {
            get {
                return this.prices_Including_VATFieldSpecified;
            }
            set {
                this.prices_Including_VATFieldSpecified = value;
                this.RaisePropertyChanged("Prices_Including_VATSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string VAT_Bus_Posting_Group {
            get {
                return this.vAT_Bus_Posting_GroupField;
            }
            set {
                this.vAT_Bus_Posting_GroupField = value;
                this.RaisePropertyChanged("VAT_Bus_Posting_Group");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string Ship_to_Code {
            get {
                return this.ship_to_CodeField;
            }
            set {
                this.ship_to_CodeField = value;
                this.RaisePropertyChanged("Ship_to_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string Ship_to_Name {
            get {
                return this.ship_to_NameField;
            }
            set {
                this.ship_to_NameField = value;
                this.RaisePropertyChanged("Ship_to_Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string Ship_to_Address {
            get {
                return this.ship_to_AddressField;
            }
            set {
                this.ship_to_AddressField = value;
                this.RaisePropertyChanged("Ship_to_Address");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string Ship_to_Address_2 {
            get {
                return this.ship_to_Address_2Field;
            }
            set {
                this.ship_to_Address_2Field = value;
                this.RaisePropertyChanged("Ship_to_Address_2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string Ship_to_City {
            get {
                return this.ship_to_CityField;
            }
            set {
                this.ship_to_CityField = value;
                this.RaisePropertyChanged("Ship_to_City");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public string Ship_to_County {
            get {
                return this.ship_to_CountyField;
            }
            set {
                this.ship_to_CountyField = value;
                this.RaisePropertyChanged("Ship_to_County");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public string Ship_to_Post_Code {
            get {
                return this.ship_to_Post_CodeField;
            }
            set {
                this.ship_to_Post_CodeField = value;
                this.RaisePropertyChanged("Ship_to_Post_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public string Ship_to_Contact {
            get {
                return this.ship_to_ContactField;
            }
            set {
                this.ship_to_ContactField = value;
                this.RaisePropertyChanged("Ship_to_Contact");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public string Location_Code {
            get {
                return this.location_CodeField;
            }
            set {
                this.location_CodeField = value;
                this.RaisePropertyChanged("Location_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public string Outbound_Whse_Handling_Time {
            get {
                return this.outbound_Whse_Handling_TimeField;
            }
            set {
                this.outbound_Whse_Handling_TimeField = value;
                this.RaisePropertyChanged("Outbound_Whse_Handling_Time");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public string Shipment_Method_Code {
            get {
                return this.shipment_Method_CodeField;
            }
            set {
                this.shipment_Method_CodeField = value;
                this.RaisePropertyChanged("Shipment_Method_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public string Shipping_Agent_Code {
            get {
                return this.shipping_Agent_CodeField;
            }
            set {
                this.shipping_Agent_CodeField = value;
                this.RaisePropertyChanged("Shipping_Agent_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=55)]
        public string Shipping_Agent_Service_Code {
            get {
                return this.shipping_Agent_Service_CodeField;
            }
            set {
                this.shipping_Agent_Service_CodeField = value;
                this.RaisePropertyChanged("Shipping_Agent_Service_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=56)]
        public string Shipping_Time {
            get {
                return this.shipping_TimeField;
            }
            set {
                this.shipping_TimeField = value;
                this.RaisePropertyChanged("Shipping_Time");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=57)]
        public bool Late_Order_Shipping {
            get {
                return this.late_Order_ShippingField;
            }
            set {
                this.late_Order_ShippingField = value;
                this.RaisePropertyChanged("Late_Order_Shipping");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Late_Order_ShippingSpecified {
            get {
                return this.late_Order_ShippingFieldSpecified;
            }
            set {
                this.late_Order_ShippingFieldSpecified = value;
                this.RaisePropertyChanged("Late_Order_ShippingSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=58)]
        public string Package_Tracking_No {
            get {
                return this.package_Tracking_NoField;
            }
            set {
                this.package_Tracking_NoField = value;
                this.RaisePropertyChanged("Package_Tracking_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=59)]
        public System.DateTime Shipment_Date {
            get {
                return this.shipment_DateField;
            }
            set {
                this.shipment_DateField = value;
                this.RaisePropertyChanged("Shipment_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Shipment_DateSpecified {
            get {
                return this.shipment_DateFieldSpecified;
            }
            set {
                this.shipment_DateFieldSpecified = value;
                this.RaisePropertyChanged("Shipment_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=60)]
        public string Ship_To_Phone_No {
            get {
                return this.ship_To_Phone_NoField;
            }
            set {
                this.ship_To_Phone_NoField = value;
                this.RaisePropertyChanged("Ship_To_Phone_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=61)]
        public Shipping_Advice1 Shipping_Advice {
            get {
                return this.shipping_AdviceField;
            }
            set {
                this.shipping_AdviceField = value;
                this.RaisePropertyChanged("Shipping_Advice");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Shipping_AdviceSpecified {
            get {
                return this.shipping_AdviceFieldSpecified;
            }
            set {
                this.shipping_AdviceFieldSpecified = value;
                this.RaisePropertyChanged("Shipping_AdviceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=62)]
        public string Currency_Code {
            get {
                return this.currency_CodeField;
            }
            set {
                this.currency_CodeField = value;
                this.RaisePropertyChanged("Currency_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=63)]
        public bool EU_3_Party_Trade {
            get {
                return this.eU_3_Party_TradeField;
            }
            set {
                this.eU_3_Party_TradeField = value;
                this.RaisePropertyChanged("EU_3_Party_Trade");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EU_3_Party_TradeSpecified {
            get {
                return this.eU_3_Party_TradeFieldSpecified;
            }
            set {
                this.eU_3_Party_TradeFieldSpecified = value;
                this.RaisePropertyChanged("EU_3_Party_TradeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=64)]
        public string Transaction_Type {
            get {
                return this.transaction_TypeField;
            }
            set {
                this.transaction_TypeField = value;
                this.RaisePropertyChanged("Transaction_Type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=65)]
        public string Transaction_Specification {
            get {
                return this.transaction_SpecificationField;
            }
            set {
                this.transaction_SpecificationField = value;
                this.RaisePropertyChanged("Transaction_Specification");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=66)]
        public string Transport_Method {
            get {
                return this.transport_MethodField;
            }
            set {
                this.transport_MethodField = value;
                this.RaisePropertyChanged("Transport_Method");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=67)]
        public string Exit_Point {
            get {
                return this.exit_PointField;
            }
            set {
                this.exit_PointField = value;
                this.RaisePropertyChanged("Exit_Point");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=68)]
        public string Area {
            get {
                return this.areaField;
            }
            set {
                this.areaField = value;
                this.RaisePropertyChanged("Area");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=69)]
        public bool BizTalk_Sales_Order {
            get {
                return this.bizTalk_Sales_OrderField;
            }
            set {
                this.bizTalk_Sales_OrderField = value;
                this.RaisePropertyChanged("BizTalk_Sales_Order");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BizTalk_Sales_OrderSpecified {
            get {
                return this.bizTalk_Sales_OrderFieldSpecified;
            }
            set {
                this.bizTalk_Sales_OrderFieldSpecified = value;
                this.RaisePropertyChanged("BizTalk_Sales_OrderSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=70)]
        public System.DateTime Date_Received {
            get {
                return this.date_ReceivedField;
            }
            set {
                this.date_ReceivedField = value;
                this.RaisePropertyChanged("Date_Received");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Date_ReceivedSpecified {
            get {
                return this.date_ReceivedFieldSpecified;
            }
            set {
                this.date_ReceivedFieldSpecified = value;
                this.RaisePropertyChanged("Date_ReceivedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=71)]
        public System.DateTime Time_Received {
            get {
                return this.time_ReceivedField;
            }
            set {
                this.time_ReceivedField = value;
                this.RaisePropertyChanged("Time_Received");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Time_ReceivedSpecified {
            get {
                return this.time_ReceivedFieldSpecified;
            }
            set {
                this.time_ReceivedFieldSpecified = value;
                this.RaisePropertyChanged("Time_ReceivedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=72)]
        public bool BizTalk_Sales_Order_Cnfmn {
            get {
                return this.bizTalk_Sales_Order_CnfmnField;
            }
            set {
                this.bizTalk_Sales_Order_CnfmnField = value;
                this.RaisePropertyChanged("BizTalk_Sales_Order_Cnfmn");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BizTalk_Sales_Order_CnfmnSpecified {
            get {
                return this.bizTalk_Sales_Order_CnfmnFieldSpecified;
            }
            set {
                this.bizTalk_Sales_Order_CnfmnFieldSpecified = value;
                this.RaisePropertyChanged("BizTalk_Sales_Order_CnfmnSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=73)]
        public System.DateTime Date_Sent {
            get {
                return this.date_SentField;
            }
            set {
                this.date_SentField = value;
                this.RaisePropertyChanged("Date_Sent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Date_SentSpecified {
            get {
                return this.date_SentFieldSpecified;
            }
            set {
                this.date_SentFieldSpecified = value;
                this.RaisePropertyChanged("Date_SentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=74)]
        public System.DateTime Time_Sent {
            get {
                return this.time_SentField;
            }
            set {
                this.time_SentField = value;
                this.RaisePropertyChanged("Time_Sent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Time_SentSpecified {
            get {
                return this.time_SentFieldSpecified;
            }
            set {
                this.time_SentFieldSpecified = value;
                this.RaisePropertyChanged("Time_SentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=75)]
        public string Customer_Order_No {
            get {
                return this.customer_Order_NoField;
            }
            set {
                this.customer_Order_NoField = value;
                this.RaisePropertyChanged("Customer_Order_No");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=76)]
        public decimal Prepayment_Percent {
            get {
                return this.prepayment_PercentField;
            }
            set {
                this.prepayment_PercentField = value;
                this.RaisePropertyChanged("Prepayment_Percent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Prepayment_PercentSpecified {
            get {
                return this.prepayment_PercentFieldSpecified;
            }
            set {
                this.prepayment_PercentFieldSpecified = value;
                this.RaisePropertyChanged("Prepayment_PercentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=77)]
        public bool Compress_Prepayment {
            get {
                return this.compress_PrepaymentField;
            }
            set {
                this.compress_PrepaymentField = value;
                this.RaisePropertyChanged("Compress_Prepayment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Compress_PrepaymentSpecified {
            get {
                return this.compress_PrepaymentFieldSpecified;
            }
            set {
                this.compress_PrepaymentFieldSpecified = value;
                this.RaisePropertyChanged("Compress_PrepaymentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=78)]
        public string Prepmt_Payment_Terms_Code {
            get {
                return this.prepmt_Payment_Terms_CodeField;
            }
            set {
                this.prepmt_Payment_Terms_CodeField = value;
                this.RaisePropertyChanged("Prepmt_Payment_Terms_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=79)]
        public System.DateTime Prepayment_Due_Date {
            get {
                return this.prepayment_Due_DateField;
            }
            set {
                this.prepayment_Due_DateField = value;
                this.RaisePropertyChanged("Prepayment_Due_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Prepayment_Due_DateSpecified {
            get {
                return this.prepayment_Due_DateFieldSpecified;
            }
            set {
                this.prepayment_Due_DateFieldSpecified = value;
                this.RaisePropertyChanged("Prepayment_Due_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=80)]
        public decimal Prepmt_Payment_Discount_Percent {
            get {
                return this.prepmt_Payment_Discount_PercentField;
            }
            set {
                this.prepmt_Payment_Discount_PercentField = value;
                this.RaisePropertyChanged("Prepmt_Payment_Discount_Percent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Prepmt_Payment_Discount_PercentSpecified {
            get {
                return this.prepmt_Payment_Discount_PercentFieldSpecified;
            }
            set {
                this.prepmt_Payment_Discount_PercentFieldSpecified = value;
                this.RaisePropertyChanged("Prepmt_Payment_Discount_PercentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=81)]
        public System.DateTime Prepmt_Pmt_Discount_Date {
            get {
                return this.prepmt_Pmt_Discount_DateField;
            }
            set {
                this.prepmt_Pmt_Discount_DateField = value;
                this.RaisePropertyChanged("Prepmt_Pmt_Discount_Date");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Prepmt_Pmt_Discount_DateSpecified {
            get {
                return this.prepmt_Pmt_Discount_DateFieldSpecified;
            }
            set {
                this.prepmt_Pmt_Discount_DateFieldSpecified = value;
                this.RaisePropertyChanged("Prepmt_Pmt_Discount_DateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=82)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Sales_Order_Line[] SalesLines {
            get {
                return this.salesLinesField;
            }
            set {
                this.salesLinesField = value;
                this.RaisePropertyChanged("SalesLines");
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
