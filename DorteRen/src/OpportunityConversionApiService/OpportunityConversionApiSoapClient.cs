namespace DorteRen.OpportunityConversionApiService {



    [System.Diagnostics.DebuggerStepThrough()]

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]

    public class OpportunityConversionApiSoapClient : System.ServiceModel.ClientBase<OpportunityConversionApiSoap>, OpportunityConversionApiSoap {

        public OpportunityConversionApiSoapClient() {

        }

        public OpportunityConversionApiSoapClient(string endpointConfigurationName) : 

                base(endpointConfigurationName) {

        }

        public OpportunityConversionApiSoapClient(string endpointConfigurationName, string remoteAddress) : 

                base(endpointConfigurationName, remoteAddress) {

        }

        public OpportunityConversionApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 

                base(endpointConfigurationName, remoteAddress) {

        }

        public OpportunityConversionApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 

                base(binding, remoteAddress) {

        }

        public DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion OpportunityToProjectConversion(DorteRen.OpportunityConversionApiService.ApiCredentials credentials, DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion opportunityToProject) {

            return base.Channel.OpportunityToProjectConversion(credentials, opportunityToProject);

        }

        

        public System.Threading.Tasks.Task<DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion> OpportunityToProjectConversionAsync(DorteRen.OpportunityConversionApiService.ApiCredentials credentials, DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion opportunityToProject) {

            return base.Channel.OpportunityToProjectConversionAsync(credentials, opportunityToProject);

        }

        

        public DorteRen.OpportunityConversionApiService.OpportunityToTicketConversion OpportunityToTicketConversion(DorteRen.OpportunityConversionApiService.ApiCredentials credentials, DorteRen.OpportunityConversionApiService.OpportunityToTicketConversion opportunityToTicket) {

            return base.Channel.OpportunityToTicketConversion(credentials, opportunityToTicket);

        }

        

        public System.Threading.Tasks.Task<DorteRen.OpportunityConversionApiService.OpportunityToTicketConversion> OpportunityToTicketConversionAsync(DorteRen.OpportunityConversionApiService.ApiCredentials credentials, DorteRen.OpportunityConversionApiService.OpportunityToTicketConversion opportunityToTicket) {

            return base.Channel.OpportunityToTicketConversionAsync(credentials, opportunityToTicket);

        }

        

        public DorteRen.OpportunityConversionApiService.OpportunityToSalesOrderConversion OpportunityToSalesOrderConversion(DorteRen.OpportunityConversionApiService.ApiCredentials credentials, DorteRen.OpportunityConversionApiService.OpportunityToSalesOrderConversion opportunityToSalesOrder) {

            return base.Channel.OpportunityToSalesOrderConversion(credentials, opportunityToSalesOrder);

        }

        

        public System.Threading.Tasks.Task<DorteRen.OpportunityConversionApiService.OpportunityToSalesOrderConversion> OpportunityToSalesOrderConversionAsync(DorteRen.OpportunityConversionApiService.ApiCredentials credentials, DorteRen.OpportunityConversionApiService.OpportunityToSalesOrderConversion opportunityToSalesOrder) {

            return base.Channel.OpportunityToSalesOrderConversionAsync(credentials, opportunityToSalesOrder);

        }

    }

}
