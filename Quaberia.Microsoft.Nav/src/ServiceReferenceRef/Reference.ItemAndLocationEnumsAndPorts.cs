namespace Quaberia.Microsoft.Nav.ServiceReferenceRef {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Items_Fields {
        
        No,
        
        Description,
        
        Description_2,
        
        Base_Unit_of_Measure,
        
        Bill_of_Materials,
        
        Shelf_No,
        
        Automatic_Ext_Texts,
        
        Created_From_Nonstock_Item,
        
        Item_Category_Code,
        
        Product_Group_Code,
        
        Search_Description,
        
        Inventory,
        
        Qty_on_Purch_Order,
        
        Qty_on_Prod_Order,
        
        Qty_on_Component_Lines,
        
        Qty_on_Sales_Order,
        
        Qty_on_Service_Order,
        
        Service_Item_Group,
        
        Blocked,
        
        Last_Date_Modified,
        
        Costing_Method,
        
        Cost_is_Adjusted,
        
        Cost_is_Posted_to_G_L,
        
        Standard_Cost,
        
        Unit_Cost,
        
        Overhead_Rate,
        
        Indirect_Cost_Percent,
        
        Last_Direct_Cost,
        
        Price_Profit_Calculation,
        
        Profit_Percent,
        
        Unit_Price,
        
        Gen_Prod_Posting_Group,
        
        VAT_Prod_Posting_Group,
        
        Inventory_Posting_Group,
        
        Net_Invoiced_Qty,
        
        Allow_Invoice_Disc,
        
        Item_Disc_Group,
        
        Sales_Unit_of_Measure,
        
        Dummy,
        
        Replenishment_System,
        
        Vendor_No,
        
        Vendor_Item_No,
        
        Purch_Unit_of_Measure,
        
        Lead_Time_Calculation,
        
        Manufacturing_Policy,
        
        Routing_No,
        
        Production_BOM_No,
        
        Rounding_Precision,
        
        Flushing_Method,
        
        Scrap_Percent,
        
        Lot_Size,
        
        Reordering_Policy,
        
        Include_Inventory,
        
        Reserve,
        
        Order_Tracking_Policy,
        
        Stockkeeping_Unit_Exists,
        
        Critical,
        
        Reorder_Cycle,
        
        Safety_Lead_Time,
        
        Safety_Stock_Quantity,
        
        Reorder_Point,
        
        Reorder_Quantity,
        
        Maximum_Inventory,
        
        Minimum_Order_Quantity,
        
        Maximum_Order_Quantity,
        
        Order_Multiple,
        
        Tariff_No,
        
        Country_Region_of_Origin_Code,
        
        Net_Weight,
        
        Gross_Weight,
        
        Item_Tracking_Code,
        
        Serial_Nos,
        
        Lot_Nos,
        
        Expiration_Calculation,
        
        Common_Item_No,
        
        Special_Equipment_Code,
        
        Put_away_Template_Code,
        
        Put_away_Unit_of_Measure_Code,
        
        Phys_Invt_Counting_Period_Code,
        
        Last_Phys_Invt_Date,
        
        Last_Counting_Period_Update,
        
        Next_Counting_Period,
        
        Identifier_Code,
        
        Use_Cross_Docking,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/locations")]
    public enum Locations_Fields {
        
        Code,
        
        Name,
        
        Address,
        
        Address_2,
        
        City,
        
        County,
        
        Post_Code,
        
        Country_Region_Code,
        
        Contact,
        
        Use_As_In_Transit,
        
        Phone_No,
        
        Fax_No,
        
        E_Mail,
        
        Home_Page,
        
        Require_Receive,
        
        Require_Shipment,
        
        Require_Put_away,
        
        Use_Put_away_Worksheet,
        
        Require_Pick,
        
        Bin_Mandatory,
        
        Directed_Put_away_and_Pick,
        
        Use_ADCS,
        
        Default_Bin_Selection,
        
        Outbound_Whse_Handling_Time,
        
        Inbound_Whse_Handling_Time,
        
        Base_Calendar_Code,
        
        Customized_Calendar,
        
        Use_Cross_Docking,
        
        Cross_Dock_Due_Date_Calc,
        
        Receipt_Bin_Code,
        
        Shipment_Bin_Code,
        
        Open_Shop_Floor_Bin_Code,
        
        Inbound_Production_Bin_Code,
        
        Outbound_Production_Bin_Code,
        
        Adjustment_Bin_Code,
        
        Cross_Dock_Bin_Code,
        
        Inbound_BOM_Bin_Code,
        
        Outbound_BOM_Bin_Code,
        
        Special_Equipment,
        
        Bin_Capacity_Policy,
        
        Allow_Breakbulk,
        
        Put_away_Template_Code,
        
        Always_Create_Put_away_Line,
        
        Always_Create_Pick_Line,
        
        Pick_According_to_FEFO,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Manufacturing_Policy {
        
        Make_to_Stock,
        
        Make_to_Order,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Order_Tracking_Policy {
        
        None,
        
        Tracking_Only,
        
        Tracking__x0026__Action_Msg,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/poline")]
    public enum POLine_Fields {
        
        Document_No,
        
        Line_No,
        
        Type,
        
        No,
        
        Vendor_Item_No,
        
        Description,
        
        Description_2,
        
        Outstanding_Quantity,
        
        Qty_to_Receive,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Price_Profit_Calculation {
        
        Profit_x003D_Price_Cost,
        
        Price_x003D_Cost_x002B_Profit,
        
        No_Relationship,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Reordering_Policy {
        
        _blank_,
        
        Fixed_Reorder_Qty,
        
        Maximum_Qty,
        
        Order,
        
        Lot_for_Lot,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Replenishment_System {
        
        Purchase,
        
        Prod_Order,
        
        _blank_,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers")]
    public enum Reserve {
        
        Never,
        
        Optional,
        
        Always,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Reserve", Namespace="urn:microsoft-dynamics-schemas/page/salesorders")]
    public enum Reserve2 {
        
        Never,
        
        Optional,
        
        Always,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Reserve", Namespace="urn:microsoft-dynamics-schemas/page/items")]
    public enum Reserve1 {
        
        Never,
        
        Optional,
        
        Always,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/itemshelf", ConfigurationName="ServiceReferenceRef" +
        ".ItemShelf_Port")]
    public interface ItemShelf_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Read_Result7 Read(Read7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:ReadByRecId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByRecId_Result7 ReadByRecId(ReadByRecId7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result7 ReadMultiple(ReadMultiple7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:IsUpdated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsUpdated_Result7 IsUpdated(IsUpdated7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:GetRecIdFromKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRecIdFromKey_Result7 GetRecIdFromKey(GetRecIdFromKey7 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:Create", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Create_Result6 Create(Create6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:CreateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateMultiple_Result6 CreateMultiple(CreateMultiple6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:Update", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Update_Result6 Update(Update6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:UpdateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateMultiple_Result6 UpdateMultiple(UpdateMultiple6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/itemshelf:Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_Result6 Delete(Delete6 request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items", ConfigurationName="ServiceReferenceRef.Ite" +
        "ms_Port")]
    public interface Items_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Read_Result1 Read(Read1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:ReadByRecId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByRecId_Result1 ReadByRecId(ReadByRecId1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result1 ReadMultiple(ReadMultiple1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:IsUpdated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsUpdated_Result1 IsUpdated(IsUpdated1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:GetRecIdFromKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRecIdFromKey_Result1 GetRecIdFromKey(GetRecIdFromKey1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:Create", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Create_Result1 Create(Create1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:CreateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateMultiple_Result1 CreateMultiple(CreateMultiple1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:Update", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Update_Result1 Update(Update1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:UpdateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateMultiple_Result1 UpdateMultiple(UpdateMultiple1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/items:Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_Result1 Delete(Delete1 request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Location", ConfigurationName="ServiceReferenceRef" +
        ".Location_Port")]
    public interface Location_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:CheckPONumber", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckPONumber_Result CheckPONumber(CheckPONumber request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:SETPurchaseOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SETPurchaseOrder_Result SETPurchaseOrder(SETPurchaseOrder request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:PutAwayItem", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PutAwayItem_Result PutAwayItem(PutAwayItem request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:GetLocation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLocation_Result GetLocation(GetLocation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:GetLocationAndStock", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLocationAndStock_Result GetLocationAndStock(GetLocationAndStock request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:SetLocation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetLocation_Result SetLocation(SetLocation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:Login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Login_Result Login(Login request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:GetOutQuantityOnPO", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetOutQuantityOnPO_Result GetOutQuantityOnPO(GetOutQuantityOnPO request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:GetPreviousLocations", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPreviousLocations_Result GetPreviousLocations(GetPreviousLocations request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:GetDAItemNo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDAItemNo_Result GetDAItemNo(GetDAItemNo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:GetvendorFromPO", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetvendorFromPO_Result GetvendorFromPO(GetvendorFromPO request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:GetDAItemNumberNoPO", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDAItemNumberNoPO_Result GetDAItemNumberNoPO(GetDAItemNumberNoPO request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:CalcCurrentInventory", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalcCurrentInventory_Result CalcCurrentInventory(CalcCurrentInventory request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:RecordStockCheck", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RecordStockCheck_Result RecordStockCheck(RecordStockCheck request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:CheckPreviousLocationStockTake", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckPreviousLocationStockTake_Result CheckPreviousLocationStockTake(CheckPreviousLocationStockTake request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:StartLocationStocktake", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StartLocationStocktake_Result StartLocationStocktake(StartLocationStocktake request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:CheckLocationValid", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckLocationValid_Result CheckLocationValid(CheckLocationValid request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:RecordLocationStockCheck", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RecordLocationStockCheck_Result RecordLocationStockCheck(RecordLocationStockCheck request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:FinishLocationStocktake", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FinishLocationStocktake_Result FinishLocationStocktake(FinishLocationStocktake request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Location:CheckScanEmpty", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckScanEmpty_Result CheckScanEmpty(CheckScanEmpty request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/locations", ConfigurationName="ServiceReferenceRef" +
        ".Locations_Port")]
    public interface Locations_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Read_Result6 Read(Read6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:ReadByRecId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByRecId_Result6 ReadByRecId(ReadByRecId6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result6 ReadMultiple(ReadMultiple6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:IsUpdated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsUpdated_Result6 IsUpdated(IsUpdated6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:GetRecIdFromKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRecIdFromKey_Result6 GetRecIdFromKey(GetRecIdFromKey6 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:Create", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Create_Result5 Create(Create5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:CreateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateMultiple_Result5 CreateMultiple(CreateMultiple5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:Update", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Update_Result5 Update(Update5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:UpdateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateMultiple_Result5 UpdateMultiple(UpdateMultiple5 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/locations:Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_Result5 Delete(Delete5 request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/poline", ConfigurationName="ServiceReferenceRef.POL" +
        "ine_Port")]
    public interface POLine_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Read_Result4 Read(Read4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:ReadByRecId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByRecId_Result4 ReadByRecId(ReadByRecId4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result4 ReadMultiple(ReadMultiple4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:IsUpdated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsUpdated_Result4 IsUpdated(IsUpdated4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:GetRecIdFromKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRecIdFromKey_Result4 GetRecIdFromKey(GetRecIdFromKey4 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:Create", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Create_Result3 Create(Create3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:CreateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateMultiple_Result3 CreateMultiple(CreateMultiple3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:Update", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Update_Result3 Update(Update3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:UpdateMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateMultiple_Result3 UpdateMultiple(UpdateMultiple3 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/poline:Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Delete_Result3 Delete(Delete3 request);
    }
}
