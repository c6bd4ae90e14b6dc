namespace DorteRen.PurchasingApiService
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class PurchasingApiSoapClient : System.ServiceModel.ClientBase<PurchasingApiSoap>, PurchasingApiSoap
    {
        public PurchasingApiSoapClient()
        {
        }

        public PurchasingApiSoapClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public PurchasingApiSoapClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PurchasingApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PurchasingApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
    }
}
