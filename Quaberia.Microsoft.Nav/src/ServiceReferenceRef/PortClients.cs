// The clients of the page web services the tasks call, with the operations they call, and the
// Customers page contract.
namespace Quaberia.Microsoft.Nav.ServiceReferenceRef {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/page/customers", ConfigurationName="ServiceReferenceRef.Customers_Port")]
    public interface Customers_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/customers:ReadMultiple", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadMultiple_Result ReadMultiple(ReadMultiple request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/customers:Create", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Create_Result Create(Create request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/page/customers:Update", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Update_Result Update(Update request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Customers_PortClient : System.ServiceModel.ClientBase<Customers_Port> {
        
        public Customers_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Customers[] ReadMultiple(Customers_Filter[] filter, string bookmarkKey, int setSize) {
            return base.Channel.ReadMultiple(new ReadMultiple(filter, bookmarkKey, setSize)).Result ?? new Customers[0];
        }
        
        public void Create(ref Customers Customers) {
            Customers = base.Channel.Create(new Create(Customers)).Customers;
        }
        
        public void Update(ref Customers Customers) {
            Customers = base.Channel.Update(new Update(Customers)).Customers;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Items_PortClient : System.ServiceModel.ClientBase<Items_Port> {
        
        public Items_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Items[] ReadMultiple(Items_Filter[] filter, string bookmarkKey, int setSize) {
            return base.Channel.ReadMultiple(new ReadMultiple1(filter, bookmarkKey, setSize)).Result ?? new Items[0];
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SalesPrices_PortClient : System.ServiceModel.ClientBase<SalesPrices_Port> {
        
        public SalesPrices_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public SalesPrices[] ReadMultiple(SalesPrices_Filter[] filter, string bookmarkKey, int setSize) {
            return base.Channel.ReadMultiple(new ReadMultiple3(filter, bookmarkKey, setSize)).Result ?? new SalesPrices[0];
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SalesOrders_PortClient : System.ServiceModel.ClientBase<SalesOrders_Port> {
        
        public SalesOrders_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void Create(ref SalesOrders SalesOrders) {
            SalesOrders = base.Channel.Create(new Create4(SalesOrders)).SalesOrders;
        }
        
        public void Update(ref SalesOrders SalesOrders) {
            SalesOrders = base.Channel.Update(new Update4(SalesOrders)).SalesOrders;
        }
        
        public bool Delete(string Key) {
            return base.Channel.Delete(new Delete4(Key)).Result;
        }
    }
}
