// The request and answer messages of the page web-service operations in the reference files.
// Those the tasks send (reading several records, creating, updating and deleting) carry their
// members; the others are declared without members, as no task sends them.
namespace Quaberia.Microsoft.Nav.ServiceReferenceRef {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadMultiple", WrapperNamespace="urn:microsoft-dynamics-schemas/page/customers", IsWrapped=true)]
    public partial class ReadMultiple {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("filter")]
        public Customers_Filter[] filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=1)]
        public string bookmarkKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=2)]
        public int setSize;
        
        public ReadMultiple() {
        }
        
        public ReadMultiple(Customers_Filter[] filter, string bookmarkKey, int setSize) {
            this.filter = filter;
            this.bookmarkKey = bookmarkKey;
            this.setSize = setSize;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadMultiple_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/customers", IsWrapped=true)]
    public partial class ReadMultiple_Result {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadMultiple_Result", Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Customers[] Result;
        
        public ReadMultiple_Result() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Create", WrapperNamespace="urn:microsoft-dynamics-schemas/page/customers", IsWrapped=true)]
    public partial class Create {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=0)]
        public Customers Customers;
        
        public Create() {
        }
        
        public Create(Customers Customers) {
            this.Customers = Customers;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Create_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/customers", IsWrapped=true)]
    public partial class Create_Result {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=0)]
        public Customers Customers;
        
        public Create_Result() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Update", WrapperNamespace="urn:microsoft-dynamics-schemas/page/customers", IsWrapped=true)]
    public partial class Update {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=0)]
        public Customers Customers;
        
        public Update() {
        }
        
        public Update(Customers Customers) {
            this.Customers = Customers;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Update_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/customers", IsWrapped=true)]
    public partial class Update_Result {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", Order=0)]
        public Customers Customers;
        
        public Update_Result() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadMultiple", WrapperNamespace="urn:microsoft-dynamics-schemas/page/items", IsWrapped=true)]
    public partial class ReadMultiple1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("filter")]
        public Items_Filter[] filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items", Order=1)]
        public string bookmarkKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items", Order=2)]
        public int setSize;
        
        public ReadMultiple1() {
        }
        
        public ReadMultiple1(Items_Filter[] filter, string bookmarkKey, int setSize) {
            this.filter = filter;
            this.bookmarkKey = bookmarkKey;
            this.setSize = setSize;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadMultiple_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/items", IsWrapped=true)]
    public partial class ReadMultiple_Result1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadMultiple_Result", Namespace="urn:microsoft-dynamics-schemas/page/items", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Items[] Result;
        
        public ReadMultiple_Result1() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadMultiple", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesprices", IsWrapped=true)]
    public partial class ReadMultiple3 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("filter")]
        public SalesPrices_Filter[] filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices", Order=1)]
        public string bookmarkKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesprices", Order=2)]
        public int setSize;
        
        public ReadMultiple3() {
        }
        
        public ReadMultiple3(SalesPrices_Filter[] filter, string bookmarkKey, int setSize) {
            this.filter = filter;
            this.bookmarkKey = bookmarkKey;
            this.setSize = setSize;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadMultiple_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesprices", IsWrapped=true)]
    public partial class ReadMultiple_Result3 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadMultiple_Result", Namespace="urn:microsoft-dynamics-schemas/page/salesprices", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SalesPrices[] Result;
        
        public ReadMultiple_Result3() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Create", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesorders", IsWrapped=true)]
    public partial class Create4 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders", Order=0)]
        public SalesOrders SalesOrders;
        
        public Create4() {
        }
        
        public Create4(SalesOrders SalesOrders) {
            this.SalesOrders = SalesOrders;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Create_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesorders", IsWrapped=true)]
    public partial class Create_Result4 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders", Order=0)]
        public SalesOrders SalesOrders;
        
        public Create_Result4() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Update", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesorders", IsWrapped=true)]
    public partial class Update4 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders", Order=0)]
        public SalesOrders SalesOrders;
        
        public Update4() {
        }
        
        public Update4(SalesOrders SalesOrders) {
            this.SalesOrders = SalesOrders;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Update_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesorders", IsWrapped=true)]
    public partial class Update_Result4 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders", Order=0)]
        public SalesOrders SalesOrders;
        
        public Update_Result4() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Delete", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesorders", IsWrapped=true)]
    public partial class Delete4 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/page/salesorders", Order=0)]
        public string Key;
        
        public Delete4() {
        }
        
        public Delete4(string Key) {
            this.Key = Key;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Delete_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/salesorders", IsWrapped=true)]
    public partial class Delete_Result4 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Delete_Result", Namespace="urn:microsoft-dynamics-schemas/page/salesorders", Order=0)]
        public bool Result;
        
        public Delete_Result4() {
        }
    }
    
    public partial class CalcCurrentInventory { }
    public partial class CalcCurrentInventory_Result { }
    public partial class CheckLocationValid { }
    public partial class CheckLocationValid_Result { }
    public partial class CheckPONumber { }
    public partial class CheckPONumber_Result { }
    public partial class CheckPreviousLocationStockTake { }
    public partial class CheckPreviousLocationStockTake_Result { }
    public partial class CheckScanEmpty { }
    public partial class CheckScanEmpty_Result { }
    public partial class Companies { }
    public partial class Companies_Result { }
    public partial class Create1 { }
    public partial class Create3 { }
    public partial class Create5 { }
    public partial class Create6 { }
    public partial class CreateMultiple1 { }
    public partial class CreateMultiple3 { }
    public partial class CreateMultiple4 { }
    public partial class CreateMultiple5 { }
    public partial class CreateMultiple6 { }
    public partial class CreateMultiple_Result1 { }
    public partial class CreateMultiple_Result3 { }
    public partial class CreateMultiple_Result4 { }
    public partial class CreateMultiple_Result5 { }
    public partial class CreateMultiple_Result6 { }
    public partial class Create_Result1 { }
    public partial class Create_Result3 { }
    public partial class Create_Result5 { }
    public partial class Create_Result6 { }
    public partial class Delete1 { }
    public partial class Delete3 { }
    public partial class Delete5 { }
    public partial class Delete6 { }
    public partial class Delete7 { }
    public partial class Delete_Result1 { }
    public partial class Delete_Result3 { }
    public partial class Delete_Result5 { }
    public partial class Delete_Result6 { }
    public partial class Delete_Result7 { }
    public partial class Delete_SalesLines { }
    public partial class Delete_SalesLines_Result { }
    public partial class Delete_SalesShipmLines { }
    public partial class Delete_SalesShipmLines_Result { }
    public partial class FinishLocationStocktake { }
    public partial class FinishLocationStocktake_Result { }
    public partial class GetDAItemNo { }
    public partial class GetDAItemNo_Result { }
    public partial class GetDAItemNumberNoPO { }
    public partial class GetDAItemNumberNoPO_Result { }
    public partial class GetLocation { }
    public partial class GetLocationAndStock { }
    public partial class GetLocationAndStock_Result { }
    public partial class GetLocation_Result { }
    public partial class GetOutQuantityOnPO { }
    public partial class GetOutQuantityOnPO_Result { }
    public partial class GetPreviousLocations { }
    public partial class GetPreviousLocations_Result { }
    public partial class GetRecIdFromKey1 { }
    public partial class GetRecIdFromKey3 { }
    public partial class GetRecIdFromKey4 { }
    public partial class GetRecIdFromKey5 { }
    public partial class GetRecIdFromKey6 { }
    public partial class GetRecIdFromKey7 { }
    public partial class GetRecIdFromKey8 { }
    public partial class GetRecIdFromKey_Result1 { }
    public partial class GetRecIdFromKey_Result3 { }
    public partial class GetRecIdFromKey_Result4 { }
    public partial class GetRecIdFromKey_Result5 { }
    public partial class GetRecIdFromKey_Result6 { }
    public partial class GetRecIdFromKey_Result7 { }
    public partial class GetRecIdFromKey_Result8 { }
    public partial class GetvendorFromPO { }
    public partial class GetvendorFromPO_Result { }
    public partial class IsUpdated1 { }
    public partial class IsUpdated3 { }
    public partial class IsUpdated4 { }
    public partial class IsUpdated5 { }
    public partial class IsUpdated6 { }
    public partial class IsUpdated7 { }
    public partial class IsUpdated8 { }
    public partial class IsUpdated_Result1 { }
    public partial class IsUpdated_Result3 { }
    public partial class IsUpdated_Result4 { }
    public partial class IsUpdated_Result5 { }
    public partial class IsUpdated_Result6 { }
    public partial class IsUpdated_Result7 { }
    public partial class IsUpdated_Result8 { }
    public partial class Login { }
    public partial class Login_Result { }
    public partial class PutAwayItem { }
    public partial class PutAwayItem_Result { }
    public partial class Read1 { }
    public partial class Read3 { }
    public partial class Read4 { }
    public partial class Read5 { }
    public partial class Read6 { }
    public partial class Read7 { }
    public partial class Read8 { }
    public partial class ReadByRecId1 { }
    public partial class ReadByRecId3 { }
    public partial class ReadByRecId4 { }
    public partial class ReadByRecId5 { }
    public partial class ReadByRecId6 { }
    public partial class ReadByRecId7 { }
    public partial class ReadByRecId8 { }
    public partial class ReadByRecId_Result1 { }
    public partial class ReadByRecId_Result3 { }
    public partial class ReadByRecId_Result4 { }
    public partial class ReadByRecId_Result5 { }
    public partial class ReadByRecId_Result6 { }
    public partial class ReadByRecId_Result7 { }
    public partial class ReadByRecId_Result8 { }
    public partial class ReadMultiple4 { }
    public partial class ReadMultiple5 { }
    public partial class ReadMultiple6 { }
    public partial class ReadMultiple7 { }
    public partial class ReadMultiple8 { }
    public partial class ReadMultiple_Result4 { }
    public partial class ReadMultiple_Result5 { }
    public partial class ReadMultiple_Result6 { }
    public partial class ReadMultiple_Result7 { }
    public partial class ReadMultiple_Result8 { }
    public partial class Read_Result1 { }
    public partial class Read_Result3 { }
    public partial class Read_Result4 { }
    public partial class Read_Result5 { }
    public partial class Read_Result6 { }
    public partial class Read_Result7 { }
    public partial class Read_Result8 { }
    public partial class RecordLocationStockCheck { }
    public partial class RecordLocationStockCheck_Result { }
    public partial class RecordStockCheck { }
    public partial class RecordStockCheck_Result { }
    public partial class SETPurchaseOrder { }
    public partial class SETPurchaseOrder_Result { }
    public partial class SetLocation { }
    public partial class SetLocation_Result { }
    public partial class StartLocationStocktake { }
    public partial class StartLocationStocktake_Result { }
    public partial class Update1 { }
    public partial class Update3 { }
    public partial class Update5 { }
    public partial class Update6 { }
    public partial class Update7 { }
    public partial class UpdateMultiple1 { }
    public partial class UpdateMultiple3 { }
    public partial class UpdateMultiple4 { }
    public partial class UpdateMultiple5 { }
    public partial class UpdateMultiple6 { }
    public partial class UpdateMultiple7 { }
    public partial class UpdateMultiple_Result1 { }
    public partial class UpdateMultiple_Result3 { }
    public partial class UpdateMultiple_Result4 { }
    public partial class UpdateMultiple_Result5 { }
    public partial class UpdateMultiple_Result6 { }
    public partial class UpdateMultiple_Result7 { }
    public partial class Update_Result1 { }
    public partial class Update_Result3 { }
    public partial class Update_Result5 { }
    public partial class Update_Result6 { }
    public partial class Update_Result7 { }
}
