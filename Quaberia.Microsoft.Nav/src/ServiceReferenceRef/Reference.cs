namespace Quaberia.Microsoft.Nav.ServiceReferenceRef {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:microsoft-dynamics-schemas/page/customers")]
    public class Customers : object, System.ComponentModel.INotifyPropertyChanged {
        private string keyField;

        private string noField;

        private string nameField;

        private string addressField;

        private string address_2Field;

        private string cityField;

        private string countyField;

        private string post_CodeField;

        private string country_Region_CodeField;

        private string phone_NoField;

        private string primary_Contact_NoField;

        private string contactField;

        private string search_NameField;

        private decimal balance_LCYField;

        private bool balance_LCYFieldSpecified;

        private decimal credit_Limit_LCYField;

        private bool credit_Limit_LCYFieldSpecified;

        private string salesperson_CodeField;

        private string responsibility_CenterField;

        private string service_Zone_CodeField;

        private Blocked blockedField;

        private bool blockedFieldSpecified;

        private System.DateTime last_Date_ModifiedField;

        private bool last_Date_ModifiedFieldSpecified;

        private string fax_NoField;

        private string e_MailField;

        private string home_PageField;

        private string iC_Partner_CodeField;

        private string bill_to_Customer_NoField;

        private int invoice_CopiesField;

        private bool invoice_CopiesFieldSpecified;

        private string invoice_Disc_CodeField;

        private Copy_Sell_to_Addr_to_Qte_From copy_Sell_to_Addr_to_Qte_FromField;

        private bool copy_Sell_to_Addr_to_Qte_FromFieldSpecified;

        private string type_of_Supply_CodeField;

        private string gen_Bus_Posting_GroupField;

        private string vAT_Bus_Posting_GroupField;

        private string customer_Posting_GroupField;

        private string customer_Price_GroupField;

        private string customer_Disc_GroupField;

        private bool allow_Line_DiscField;

        private bool allow_Line_DiscFieldSpecified;

        private bool prices_Including_VATField;

        private bool prices_Including_VATFieldSpecified;

        private decimal prepayment_PercentField;

        private bool prepayment_PercentFieldSpecified;

        private Application_Method application_MethodField;

        private bool application_MethodFieldSpecified;

        private string payment_Terms_CodeField;

        private string payment_Method_CodeField;

        private string reminder_Terms_CodeField;

        private string fin_Charge_Terms_CodeField;

        private string liq_Payment_Terms_CodeField;

        private bool print_StatementsField;

        private bool print_StatementsFieldSpecified;

        private int last_Statement_NoField;

        private bool last_Statement_NoFieldSpecified;

        private bool block_Payment_ToleranceField;

        private bool block_Payment_ToleranceFieldSpecified;

        private string location_CodeField;

        private bool combine_ShipmentsField;

        private bool combine_ShipmentsFieldSpecified;

        private Reserve reserveField;

        private bool reserveFieldSpecified;

        private Shipping_Advice shipping_AdviceField;

        private bool shipping_AdviceFieldSpecified;

        private string shipment_Method_CodeField;

        private string shipping_Agent_CodeField;

        private string shipping_Agent_Service_CodeField;

        private string shipping_TimeField;

        private string base_Calendar_CodeField;

        private string customized_CalendarField;

        private string currency_CodeField;

        private string language_CodeField;

        private string vAT_Registration_NoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string No {
            get {
                return this.noField;
            }
            set {
                this.noField = value;
                this.RaisePropertyChanged("No");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string Primary_Contact_No {
            get {
                return this.primary_Contact_NoField;
            }
            set {
                this.primary_Contact_NoField = value;
                this.RaisePropertyChanged("Primary_Contact_No");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public string Search_Name {
            get {
                return this.search_NameField;
            }
            set {
                this.search_NameField = value;
                this.RaisePropertyChanged("Search_Name");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public decimal Balance_LCY {
            get {
                return this.balance_LCYField;
            }
            set {
                this.balance_LCYField = value;
                this.RaisePropertyChanged("Balance_LCY");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Balance_LCYSpecified {
            get {
                return this.balance_LCYFieldSpecified;
            }
            set {
                this.balance_LCYFieldSpecified = value;
                this.RaisePropertyChanged("Balance_LCYSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public decimal Credit_Limit_LCY {
            get {
                return this.credit_Limit_LCYField;
            }
            set {
                this.credit_Limit_LCYField = value;
                this.RaisePropertyChanged("Credit_Limit_LCY");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Credit_Limit_LCYSpecified {
            get {
                return this.credit_Limit_LCYFieldSpecified;
            }
            set {
                this.credit_Limit_LCYFieldSpecified = value;
                this.RaisePropertyChanged("Credit_Limit_LCYSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public string Salesperson_Code {
            get {
                return this.salesperson_CodeField;
            }
            set {
                this.salesperson_CodeField = value;
                this.RaisePropertyChanged("Salesperson_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public string Responsibility_Center {
            get {
                return this.responsibility_CenterField;
            }
            set {
                this.responsibility_CenterField = value;
                this.RaisePropertyChanged("Responsibility_Center");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public string Service_Zone_Code {
            get {
                return this.service_Zone_CodeField;
            }
            set {
                this.service_Zone_CodeField = value;
                this.RaisePropertyChanged("Service_Zone_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public Blocked Blocked {
            get {
                return this.blockedField;
            }
            set {
                this.blockedField = value;
                this.RaisePropertyChanged("Blocked");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlockedSpecified {
            get {
                return this.blockedFieldSpecified;
            }
            set {
                this.blockedFieldSpecified = value;
                this.RaisePropertyChanged("BlockedSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 19)]
        public System.DateTime Last_Date_Modified {
            get {
                return this.last_Date_ModifiedField;
            }
            set {
                this.last_Date_ModifiedField = value;
                this.RaisePropertyChanged("Last_Date_Modified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Last_Date_ModifiedSpecified {
            get {
                return this.last_Date_ModifiedFieldSpecified;
            }
            set {
                this.last_Date_ModifiedFieldSpecified = value;
                this.RaisePropertyChanged("Last_Date_ModifiedSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 21)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 22)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 23)]
        public string IC_Partner_Code {
            get {
                return this.iC_Partner_CodeField;
            }
            set {
                this.iC_Partner_CodeField = value;
                this.RaisePropertyChanged("IC_Partner_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 24)]
        public string Bill_to_Customer_No {
            get {
                return this.bill_to_Customer_NoField;
            }
            set {
                this.bill_to_Customer_NoField = value;
                this.RaisePropertyChanged("Bill_to_Customer_No");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 25)]
        public int Invoice_Copies {
            get {
                return this.invoice_CopiesField;
            }
            set {
                this.invoice_CopiesField = value;
                this.RaisePropertyChanged("Invoice_Copies");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Invoice_CopiesSpecified {
            get {
                return this.invoice_CopiesFieldSpecified;
            }
            set {
                this.invoice_CopiesFieldSpecified = value;
                this.RaisePropertyChanged("Invoice_CopiesSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 26)]
        public string Invoice_Disc_Code {
            get {
                return this.invoice_Disc_CodeField;
            }
            set {
                this.invoice_Disc_CodeField = value;
                this.RaisePropertyChanged("Invoice_Disc_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 27)]
        public Copy_Sell_to_Addr_to_Qte_From Copy_Sell_to_Addr_to_Qte_From {
            get {
                return this.copy_Sell_to_Addr_to_Qte_FromField;
            }
            set {
                this.copy_Sell_to_Addr_to_Qte_FromField = value;
                this.RaisePropertyChanged("Copy_Sell_to_Addr_to_Qte_From");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Copy_Sell_to_Addr_to_Qte_FromSpecified {
            get {
                return this.copy_Sell_to_Addr_to_Qte_FromFieldSpecified;
            }
            set {
                this.copy_Sell_to_Addr_to_Qte_FromFieldSpecified = value;
                this.RaisePropertyChanged("Copy_Sell_to_Addr_to_Qte_FromSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 28)]
        public string Type_of_Supply_Code {
            get {
                return this.type_of_Supply_CodeField;
            }
            set {
                this.type_of_Supply_CodeField = value;
                this.RaisePropertyChanged("Type_of_Supply_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 29)]
        public string Gen_Bus_Posting_Group {
            get {
                return this.gen_Bus_Posting_GroupField;
            }
            set {
                this.gen_Bus_Posting_GroupField = value;
                this.RaisePropertyChanged("Gen_Bus_Posting_Group");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 30)]
        public string VAT_Bus_Posting_Group {
            get {
                return this.vAT_Bus_Posting_GroupField;
            }
            set {
                this.vAT_Bus_Posting_GroupField = value;
                this.RaisePropertyChanged("VAT_Bus_Posting_Group");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 31)]
        public string Customer_Posting_Group {
            get {
                return this.customer_Posting_GroupField;
            }
            set {
                this.customer_Posting_GroupField = value;
                this.RaisePropertyChanged("Customer_Posting_Group");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 32)]
        public string Customer_Price_Group {
            get {
                return this.customer_Price_GroupField;
            }
            set {
                this.customer_Price_GroupField = value;
                this.RaisePropertyChanged("Customer_Price_Group");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 33)]
        public string Customer_Disc_Group {
            get {
                return this.customer_Disc_GroupField;
            }
            set {
                this.customer_Disc_GroupField = value;
                this.RaisePropertyChanged("Customer_Disc_Group");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 34)]
        public bool Allow_Line_Disc {
            get {
                return this.allow_Line_DiscField;
            }
            set {
                this.allow_Line_DiscField = value;
                this.RaisePropertyChanged("Allow_Line_Disc");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Allow_Line_DiscSpecified {
            get {
                return this.allow_Line_DiscFieldSpecified;
            }
            set {
                this.allow_Line_DiscFieldSpecified = value;
                this.RaisePropertyChanged("Allow_Line_DiscSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 35)]
        public bool Prices_Including_VAT {
            get {
                return this.prices_Including_VATField;
            }
            set {
                this.prices_Including_VATField = value;
                this.RaisePropertyChanged("Prices_Including_VAT");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 36)]
        public decimal Prepayment_Percent {
            get {
                return this.prepayment_PercentField;
            }
            set {
                this.prepayment_PercentField = value;
                this.RaisePropertyChanged("Prepayment_Percent");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 37)]
        public Application_Method Application_Method {
            get {
                return this.application_MethodField;
            }
            set {
                this.application_MethodField = value;
                this.RaisePropertyChanged("Application_Method");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Application_MethodSpecified {
            get {
                return this.application_MethodFieldSpecified;
            }
            set {
                this.application_MethodFieldSpecified = value;
                this.RaisePropertyChanged("Application_MethodSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 38)]
        public string Payment_Terms_Code {
            get {
                return this.payment_Terms_CodeField;
            }
            set {
                this.payment_Terms_CodeField = value;
                this.RaisePropertyChanged("Payment_Terms_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 39)]
        public string Payment_Method_Code {
            get {
                return this.payment_Method_CodeField;
            }
            set {
                this.payment_Method_CodeField = value;
                this.RaisePropertyChanged("Payment_Method_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 40)]
        public string Reminder_Terms_Code {
            get {
                return this.reminder_Terms_CodeField;
            }
            set {
                this.reminder_Terms_CodeField = value;
                this.RaisePropertyChanged("Reminder_Terms_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 41)]
        public string Fin_Charge_Terms_Code {
            get {
                return this.fin_Charge_Terms_CodeField;
            }
            set {
                this.fin_Charge_Terms_CodeField = value;
                this.RaisePropertyChanged("Fin_Charge_Terms_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 42)]
        public string Liq_Payment_Terms_Code {
            get {
                return this.liq_Payment_Terms_CodeField;
            }
            set {
                this.liq_Payment_Terms_CodeField = value;
                this.RaisePropertyChanged("Liq_Payment_Terms_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 43)]
        public bool Print_Statements {
            get {
                return this.print_StatementsField;
            }
            set {
                this.print_StatementsField = value;
                this.RaisePropertyChanged("Print_Statements");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Print_StatementsSpecified {
            get {
                return this.print_StatementsFieldSpecified;
            }
            set {
                this.print_StatementsFieldSpecified = value;
                this.RaisePropertyChanged("Print_StatementsSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 44)]
        public int Last_Statement_No {
            get {
                return this.last_Statement_NoField;
            }
            set {
                this.last_Statement_NoField = value;
                this.RaisePropertyChanged("Last_Statement_No");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Last_Statement_NoSpecified {
            get {
                return this.last_Statement_NoFieldSpecified;
            }
            set {
                this.last_Statement_NoFieldSpecified = value;
                this.RaisePropertyChanged("Last_Statement_NoSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 45)]
        public bool Block_Payment_Tolerance {
            get {
                return this.block_Payment_ToleranceField;
            }
            set {
                this.block_Payment_ToleranceField = value;
                this.RaisePropertyChanged("Block_Payment_Tolerance");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Block_Payment_ToleranceSpecified {
            get {
                return this.block_Payment_ToleranceFieldSpecified;
            }
            set {
                this.block_Payment_ToleranceFieldSpecified = value;
                this.RaisePropertyChanged("Block_Payment_ToleranceSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 46)]
        public string Location_Code {
            get {
                return this.location_CodeField;
            }
            set {
                this.location_CodeField = value;
                this.RaisePropertyChanged("Location_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 47)]
        public bool Combine_Shipments {
            get {
                return this.combine_ShipmentsField;
            }
            set {
                this.combine_ShipmentsField = value;
                this.RaisePropertyChanged("Combine_Shipments");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Combine_ShipmentsSpecified {
            get {
                return this.combine_ShipmentsFieldSpecified;
            }
            set {
                this.combine_ShipmentsFieldSpecified = value;
                this.RaisePropertyChanged("Combine_ShipmentsSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 48)]
        public Reserve Reserve {
            get {
                return this.reserveField;
            }
            set {
                this.reserveField = value;
                this.RaisePropertyChanged("Reserve");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReserveSpecified {
            get {
                return this.reserveFieldSpecified;
            }
            set {
                this.reserveFieldSpecified = value;
                this.RaisePropertyChanged("ReserveSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 49)]
        public Shipping_Advice Shipping_Advice {
            get {
                return this.shipping_AdviceField;
            }
            set {
                this.shipping_AdviceField = value;
                this.RaisePropertyChanged("Shipping_Advice");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 50)]
        public string Shipment_Method_Code {
            get {
                return this.shipment_Method_CodeField;
            }
            set {
                this.shipment_Method_CodeField = value;
                this.RaisePropertyChanged("Shipment_Method_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 51)]
        public string Shipping_Agent_Code {
            get {
                return this.shipping_Agent_CodeField;
            }
            set {
                this.shipping_Agent_CodeField = value;
                this.RaisePropertyChanged("Shipping_Agent_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 52)]
        public string Shipping_Agent_Service_Code {
            get {
                return this.shipping_Agent_Service_CodeField;
            }
            set {
                this.shipping_Agent_Service_CodeField = value;
                this.RaisePropertyChanged("Shipping_Agent_Service_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 53)]
        public string Shipping_Time {
            get {
                return this.shipping_TimeField;
            }
            set {
                this.shipping_TimeField = value;
                this.RaisePropertyChanged("Shipping_Time");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 54)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 55)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order = 56)]
        public string Currency_Code {
            get {
                return this.currency_CodeField;
            }
            set {
                this.currency_CodeField = value;
                this.RaisePropertyChanged("Currency_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 57)]
        public string Language_Code {
            get {
                return this.language_CodeField;
            }
            set {
                this.language_CodeField = value;
                this.RaisePropertyChanged("Language_Code");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 58)]
        public string VAT_Registration_No {
            get {
                return this.vAT_Registration_NoField;
            }
            set {
                this.vAT_Registration_NoField = value;
                this.RaisePropertyChanged("VAT_Registration_No");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:microsoft-dynamics-schemas/page/shipments")]
    public class Shipments_Filter : object, System.ComponentModel.INotifyPropertyChanged {
        private Shipments_Fields fieldField;

        private string criteriaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public Shipments_Fields Field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
                this.RaisePropertyChanged("Field");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
                this.RaisePropertyChanged("Criteria");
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
