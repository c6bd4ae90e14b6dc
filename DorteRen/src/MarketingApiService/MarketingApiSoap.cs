namespace DorteRen.MarketingApiService {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System;
    using System.Web.Services.Protocols;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="MarketingApiService.MarketingApiSoap")]
    public interface MarketingApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordCampaignImpression", ReplyAction="*")]
        RecordCampaignImpressionResponse RecordCampaignImpression(RecordCampaignImpressionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordCampaignImpression", ReplyAction="*")]
        System.Threading.Tasks.Task<RecordCampaignImpressionResponse> RecordCampaignImpressionAsync(RecordCampaignImpressionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordEmailOpened", ReplyAction="*")]
        RecordEmailOpenedResponse RecordEmailOpened(RecordEmailOpenedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordEmailOpened", ReplyAction="*")]
        System.Threading.Tasks.Task<RecordEmailOpenedResponse> RecordEmailOpenedAsync(RecordEmailOpenedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordLinkClicked", ReplyAction="*")]
        RecordLinkClickedResponse RecordLinkClicked(RecordLinkClickedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordLinkClicked", ReplyAction="*")]
        System.Threading.Tasks.Task<RecordLinkClickedResponse> RecordLinkClickedAsync(RecordLinkClickedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordFormSubmission", ReplyAction="*")]
        RecordFormSubmissionResponse RecordFormSubmission(RecordFormSubmissionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RecordFormSubmission", ReplyAction="*")]
        System.Threading.Tasks.Task<RecordFormSubmissionResponse> RecordFormSubmissionAsync(RecordFormSubmissionRequest request);
    }
}
