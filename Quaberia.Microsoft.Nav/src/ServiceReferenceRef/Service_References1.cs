namespace Quaberia.Microsoft.Nav.ServiceReferenceRef {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers")]
    public enum Shipping_Advice {
        
        Partial,
        
        Complete,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/locations")]
    public enum Special_Equipment {
        
        _blank_,
        
        According_to_Bin,
        
        According_to_SKU_Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/poline")]
    public enum Type {
        
        _blank_,
        
        G_L_Account,
        
        Item,
        
        Fixed_Asset,
        
        Charge_Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/nav/system/", ConfigurationName="ServiceReferenceRef.SystemService_Port")]
    public interface SystemService_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/nav/system/:Companies", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Companies_Result Companies(Companies request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices")]
    public enum Sales_Type {
        
        Customer,
        
        Customer_Price_Group,
        
        All_Customers,
        
        Campaign,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices", ConfigurationName="ServiceReferenceRef.SalesPrices_Port")]
    public interface SalesPrices_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesprices:Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Read_Result3 Read(Read3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesprices:ReadByRecId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByRecId_Result3 ReadByRecId(ReadByRecId3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesprices:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result3 ReadMultiple(ReadMultiple3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesprices:IsUpdated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsUpdated_Result3 IsUpdated(IsUpdated3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesprices:GetRecIdFromKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRecIdFromKey_Result3 GetRecIdFromKey(GetRecIdFromKey3 request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public enum Status {
        
        Open,
        
        Released,
        
        Pending_Approval,
        
        Pending_Prepayment,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Type", Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public enum Type1 {
        
        _blank_,
        
        G_L_Account,
        
        Item,
        
        Resource,
        
        Fixed_Asset,
        
        Charge_Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Shipping_Advice", Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public enum Shipping_Advice1 {
        
        Partial,
        
        Complete,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders", ConfigurationName="ServiceReferenceRef.SalesOrders_Port")]
    public interface SalesOrders_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Read_Result5 Read(Read5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:ReadByRecId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByRecId_Result5 ReadByRecId(ReadByRecId5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result5 ReadMultiple(ReadMultiple5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:IsUpdated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsUpdated_Result5 IsUpdated(IsUpdated5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:GetRecIdFromKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRecIdFromKey_Result5 GetRecIdFromKey(GetRecIdFromKey5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:Create", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Create_Result4 Create(Create4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:CreateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateMultiple_Result4 CreateMultiple(CreateMultiple4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:Update", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Update_Result4 Update(Update4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:UpdateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateMultiple_Result4 UpdateMultiple(UpdateMultiple4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_Result4 Delete(Delete4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/salesorders:Delete_SalesLines", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_SalesLines_Result Delete_SalesLines(Delete_SalesLines request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public enum SalesOrders_Fields {
        
        No,
        
        Sell_to_Customer_No,
        
        Sell_to_Contact_No,
        
        Sell_to_Customer_Name,
        
        Sell_to_Address,
        
        Sell_to_Address_2,
        
        Sell_to_City,
        
        Sell_to_County,
        
        Sell_to_Post_Code,
        
        Sell_to_Contact,
        
        No_of_Archived_Versions,
        
        Posting_Date,
        
        Order_Date,
        
        Document_Date,
        
        Requested_Delivery_Date,
        
        Promised_Delivery_Date,
        
        Dummy,
        
        External_Document_No,
        
        Salesperson_Code,
        
        Campaign_No,
        
        Opportunity_No,
        
        Responsibility_Center,
        
        Assigned_User_ID,
        
        Status,
        
        Bill_to_Customer_No,
        
        Bill_to_Contact_No,
        
        Bill_to_Name,
        
        Bill_to_Address,
        
        Bill_to_Address_2,
        
        Bill_to_City,
        
        Bill_to_County,
        
        Bill_to_Post_Code,
        
        Bill_to_Contact,
        
        Shortcut_Dimension_1_Code,
        
        Shortcut_Dimension_2_Code,
        
        Payment_Terms_Code,
        
        Due_Date,
        
        Payment_Discount_Percent,
        
        Pmt_Discount_Date,
        
        Payment_Method_Code,
        
        Prices_Including_VAT,
        
        VAT_Bus_Posting_Group,
        
        Ship_to_Code,
        
        Ship_to_Name,
        
        Ship_to_Address,
        
        Ship_to_Address_2,
        
        Ship_to_City,
        
        Ship_to_County,
        
        Ship_to_Post_Code,
        
        Ship_to_Contact,
        
        Location_Code,
        
        Outbound_Whse_Handling_Time,
        
        Shipment_Method_Code,
        
        Shipping_Agent_Code,
        
        Shipping_Agent_Service_Code,
        
        Shipping_Time,
        
        Late_Order_Shipping,
        
        Package_Tracking_No,
        
        Shipment_Date,
        
        Ship_To_Phone_No,
        
        Shipping_Advice,
        
        Currency_Code,
        
        EU_3_Party_Trade,
        
        Transaction_Type,
        
        Transaction_Specification,
        
        Transport_Method,
        
        Exit_Point,
        
        Area,
        
        BizTalk_Sales_Order,
        
        Date_Received,
        
        Time_Received,
        
        BizTalk_Sales_Order_Cnfmn,
        
        Date_Sent,
        
        Time_Sent,
        
        Customer_Order_No,
        
        Prepayment_Percent,
        
        Compress_Prepayment,
        
        Prepmt_Payment_Terms_Code,
        
        Prepayment_Due_Date,
        
        Prepmt_Payment_Discount_Percent,
        
        Prepmt_Pmt_Discount_Date,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices")]
    public enum SalesPrices_Fields {
        
        Sales_Type,
        
        Sales_Code,
        
        Currency_Code,
        
        Item_No,
        
        Variant_Code,
        
        Unit_of_Measure_Code,
        
        Minimum_Quantity,
        
        Unit_Price,
        
        Starting_Date,
        
        Ending_Date,
        
        Price_Includes_VAT,
        
        Allow_Invoice_Disc,
        
        VAT_Bus_Posting_Gr_Price,
        
        Allow_Line_Disc,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/shipments")]
    public enum Shipments_Fields {
        
        No,
        
        Sell_to_Customer_No,
        
        Sell_to_Contact_No,
        
        Sell_to_Customer_Name,
        
        Sell_to_Address,
        
        Sell_to_Address_2,
        
        Sell_to_City,
        
        Sell_to_County,
        
        Sell_to_Post_Code,
        
        Sell_to_Contact,
        
        No_Printed,
        
        Posting_Date,
        
        Document_Date,
        
        Requested_Delivery_Date,
        
        Promised_Delivery_Date,
        
        Order_No,
        
        External_Document_No,
        
        Salesperson_Code,
        
        Responsibility_Center,
        
        Bill_to_Customer_No,
        
        Bill_to_Contact_No,
        
        Bill_to_Name,
        
        Bill_to_Address,
        
        Bill_to_Address_2,
        
        Bill_to_City,
        
        Bill_to_County,
        
        Bill_to_Post_Code,
        
        Bill_to_Contact,
        
        Shortcut_Dimension_1_Code,
        
        Shortcut_Dimension_2_Code,
        
        Ship_to_Code,
        
        Ship_to_Name,
        
        Ship_to_Address,
        
        Ship_to_Address_2,
        
        Ship_to_City,
        
        Ship_to_County,
        
        Ship_to_Post_Code,
        
        Ship_to_Contact,
        
        Location_Code,
        
        Outbound_Whse_Handling_Time,
        
        Shipping_Time,
        
        Shipment_Method_Code,
        
        Shipping_Agent_Code,
        
        Shipping_Agent_Service_Code,
        
        Package_Tracking_No,
        
        Ship_To_Phone_No,
        
        Shipment_Date,
        
        BizTalk_Shipment_Notification,
        
        Date_Sent,
        
        Time_Sent,
        
        Customer_Order_No,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Type", Namespace="urn:microsoft-dynamics-schemas/page/shipments")]
    public enum Type2 {
        
        _blank_,
        
        G_L_Account,
        
        Item,
        
        Resource,
        
        Fixed_Asset,
        
        Charge_Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/shipments", ConfigurationName="ServiceReferenceRef.Shipments_Port")]
    public interface Shipments_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Read_Result8 Read(Read8 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:ReadByRecId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByRecId_Result8 ReadByRecId(ReadByRecId8 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result8 ReadMultiple(ReadMultiple8 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:IsUpdated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsUpdated_Result8 IsUpdated(IsUpdated8 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:GetRecIdFromKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRecIdFromKey_Result8 GetRecIdFromKey(GetRecIdFromKey8 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:Update", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Update_Result7 Update(Update7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:UpdateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateMultiple_Result7 UpdateMultiple(UpdateMultiple7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_Result7 Delete(Delete7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/shipments:Delete_SalesShipmLines", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_SalesShipmLines_Result Delete_SalesShipmLines(Delete_SalesShipmLines request);
    }
}
