namespace DorteRen.OpportunityConversionApiService {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="OpportunityConversionApiService.OpportunityConversionApiSoap")]
    public interface OpportunityConversionApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/OpportunityToProjectConversion", ReplyAction="*"), 
         System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        OpportunityToProjectConversion OpportunityToProjectConversion(ApiCredentials credentials, 
                                                                     OpportunityToProjectConversion opportunityToProject);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/OpportunityToProjectConversion", ReplyAction="*")]
        System.Threading.Tasks.Task<OpportunityToProjectConversion> OpportunityToProjectConversionAsync(ApiCredentials credentials, 
                                                                                   OpportunityToProjectConversion opportunityToProject);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/OpportunityToTicketConversion", ReplyAction="*"), 
         System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        OpportunityToTicketConversion OpportunityToTicketConversion(ApiCredentials credentials, 
                                                                   OpportunityToTicketConversion opportunityToTicket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/OpportunityToTicketConversion", ReplyAction="*")]
        System.Threading.Tasks.Task<OpportunityToTicketConversion> OpportunityToTicketConversionAsync(ApiCredentials credentials, 
                                                                                 OpportunityToTicketConversion opportunityToTicket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/OpportunityToSalesOrderConversion", ReplyAction="*"), 
         System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        OpportunityToSalesOrderConversion OpportunityToSalesOrderConversion(ApiCredentials credentials, 
                                                                           OpportunityToSalesOrderConversion opportunityToSalesOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/OpportunityToSalesOrderConversion", ReplyAction="*")]
        System.Threading.Tasks.Task<OpportunityToSalesOrderConversion> OpportunityToSalesOrderConversionAsync(ApiCredentials credentials, 
                                                                                             OpportunityToSalesOrderConversion opportunityToSalesOrder);
    }
}
