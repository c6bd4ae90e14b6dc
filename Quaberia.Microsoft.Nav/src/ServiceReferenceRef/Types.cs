// The parts of the page web-service references that the tasks use: the customers' field list, the
// filters, the sales price record and the option types of the records' fields.
namespace Quaberia.Microsoft.Nav.ServiceReferenceRef {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers")]
    public enum Customers_Fields {
        
        No,
        
        Name,
        
        Address,
        
        Address_2,
        
        City,
        
        County,
        
        Post_Code,
        
        Country_Region_Code,
        
        Phone_No,
        
        Primary_Contact_No,
        
        Contact,
        
        Search_Name,
        
        Balance_LCY,
        
        Credit_Limit_LCY,
        
        Salesperson_Code,
        
        Responsibility_Center,
        
        Service_Zone_Code,
        
        Blocked,
        
        Last_Date_Modified,
        
        Fax_No,
        
        E_Mail,
        
        Home_Page,
        
        IC_Partner_Code,
        
        Bill_to_Customer_No,
        
        Invoice_Copies,
        
        Invoice_Disc_Code,
        
        Copy_Sell_to_Addr_to_Qte_From,
        
        Type_of_Supply_Code,
        
        Gen_Bus_Posting_Group,
        
        VAT_Bus_Posting_Group,
        
        Customer_Posting_Group,
        
        Customer_Price_Group,
        
        Customer_Disc_Group,
        
        Allow_Line_Disc,
        
        Prices_Including_VAT,
        
        Prepayment_Percent,
        
        Application_Method,
        
        Payment_Terms_Code,
        
        Payment_Method_Code,
        
        Reminder_Terms_Code,
        
        Fin_Charge_Terms_Code,
        
        Liq_Payment_Terms_Code,
        
        Print_Statements,
        
        Last_Statement_No,
        
        Block_Payment_Tolerance,
        
        Location_Code,
        
        Combine_Shipments,
        
        Reserve,
        
        Shipping_Advice,
        
        Shipment_Method_Code,
        
        Shipping_Agent_Code,
        
        Shipping_Agent_Service_Code,
        
        Shipping_Time,
        
        Base_Calendar_Code,
        
        Customized_Calendar,
        
        Currency_Code,
        
        Language_Code,
        
        VAT_Registration_No,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers")]
    public class Customers_Filter {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Customers_Fields Field { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Criteria { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public class Items_Filter {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Items_Fields Field { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Criteria { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices")]
    public class SalesPrices_Filter {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SalesPrices_Fields Field { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Criteria { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers")]
    public enum Blocked {
        
        _blank_,
        
        Ship,
        
        Invoice,
        
        All,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers")]
    public enum Copy_Sell_to_Addr_to_Qte_From {
        
        Company,
        
        Person,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers")]
    public enum Application_Method {
        
        Manual,
        
        Apply_to_Oldest,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Costing_Method {
        
        FIFO,
        
        LIFO,
        
        Specific,
        
        Average,
        
        Standard,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Flushing_Method {
        
        Manual,
        
        Forward,
        
        Backward,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/locations")]
    public enum Default_Bin_Selection {
        
        _blank_,
        
        Fixed_Bin,
        
        Last_Used_Bin,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/locations")]
    public enum Bin_Capacity_Policy {
        
        Never_Check_Capacity,
        
        Allow_More_Than_Max_Capacity,
        
        Prohibit_More_Than_Max_Cap,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public enum IC_Partner_Ref_Type {
        
        _blank_,
        
        G_L_Account,
        
        Item,
        
        Charge_Item,
        
        Cross_reference,
        
        Common_Item_No,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices")]
    public class SalesPrices {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Sales_Type Sales_Type { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Sales_TypeSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Sales_Code { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Currency_Code { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Item_No { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Variant_Code { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Unit_of_Measure_Code { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal Minimum_Quantity { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Minimum_QuantitySpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal Unit_Price { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Unit_PriceSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=9)]
        public System.DateTime Starting_Date { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Starting_DateSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=10)]
        public System.DateTime Ending_Date { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Ending_DateSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool Price_Includes_VAT { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Price_Includes_VATSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool Allow_Invoice_Disc { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Allow_Invoice_DiscSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string VAT_Bus_Posting_Gr_Price { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool Allow_Line_Disc { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Allow_Line_DiscSpecified { get; set; }
    }
    
    /// <summary>
    /// A line of a posted shipment; no task reads shipments, so it has no fields here.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/shipments")]
    public class Posted_Sales_Shpt_Line {
    }
}
