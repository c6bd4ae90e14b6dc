// The OpportunityApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.OpportunityApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetOpportunityRequest
    {
        [MessageBodyMember(Name="GetOpportunity", Namespace="http://velriren.com", Order=0)]
        public GetOpportunityRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetOpportunityRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetOpportunityResponse
    {
        [MessageBodyMember(Name="GetOpportunityResponse", Namespace="http://velriren.com", Order=0)]
        public GetOpportunityResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetOpportunityResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Opportunity GetOpportunityResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadOpportunityRequest
    {
        [MessageBodyMember(Name="LoadOpportunity", Namespace="http://velriren.com", Order=0)]
        public LoadOpportunityRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadOpportunityRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadOpportunityResponse
    {
        [MessageBodyMember(Name="LoadOpportunityResponse", Namespace="http://velriren.com", Order=0)]
        public LoadOpportunityResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadOpportunityResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Opportunity LoadOpportunityResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOpportunityRequest
    {
        [MessageBodyMember(Name="AddOpportunity", Namespace="http://velriren.com", Order=0)]
        public AddOpportunityRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOpportunityRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Opportunity opportunity;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOpportunityResponse
    {
        [MessageBodyMember(Name="AddOpportunityResponse", Namespace="http://velriren.com", Order=0)]
        public AddOpportunityResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOpportunityResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Opportunity AddOpportunityResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateOpportunityRequest
    {
        [MessageBodyMember(Name="UpdateOpportunity", Namespace="http://velriren.com", Order=0)]
        public UpdateOpportunityRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateOpportunityRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Opportunity opportunity;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateOpportunityResponse
    {
        [MessageBodyMember(Name="UpdateOpportunityResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateOpportunityResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateOpportunityResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Opportunity UpdateOpportunityResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateOpportunityRequest
    {
        [MessageBodyMember(Name="AddOrUpdateOpportunity", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateOpportunityRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateOpportunityRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Opportunity opportunity;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateOpportunityResponse
    {
        [MessageBodyMember(Name="AddOrUpdateOpportunityResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateOpportunityResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateOpportunityResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Opportunity AddOrUpdateOpportunityResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityRequest
    {
        [MessageBodyMember(Name="DeleteOpportunity", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityResponse
    {
        [MessageBodyMember(Name="DeleteOpportunityResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindOpportunitiesRequest
    {
        [MessageBodyMember(Name="FindOpportunities", Namespace="http://velriren.com", Order=0)]
        public FindOpportunitiesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindOpportunitiesRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string orderBy;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public System.Nullable<int> limit;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public System.Nullable<int> skip;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public System.Nullable<bool> isOpen;

        [DataMember(EmitDefaultValue=false, Order=6)]
        public ArrayOfString returnFields;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindOpportunitiesResponse
    {
        [MessageBodyMember(Name="FindOpportunitiesResponse", Namespace="http://velriren.com", Order=0)]
        public FindOpportunitiesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindOpportunitiesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<OpportunityFindResult> FindOpportunitiesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindOpportunityCountRequest
    {
        [MessageBodyMember(Name="FindOpportunityCount", Namespace="http://velriren.com", Order=0)]
        public FindOpportunityCountRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindOpportunityCountRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public System.Nullable<bool> isOpen;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindOpportunityCountResponse
    {
        [MessageBodyMember(Name="FindOpportunityCountResponse", Namespace="http://velriren.com", Order=0)]
        public FindOpportunityCountResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindOpportunityCountResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public int FindOpportunityCountResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddForecastAndRecurringRevenueRequest
    {
        [MessageBodyMember(Name="AddForecastAndRecurringRevenue", Namespace="http://velriren.com", Order=0)]
        public AddForecastAndRecurringRevenueRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddForecastAndRecurringRevenueRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public ForecastRevenueInfo forecastRevenueInfo;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddForecastAndRecurringRevenueResponse
    {
        [MessageBodyMember(Name="AddForecastAndRecurringRevenueResponse", Namespace="http://velriren.com", Order=0)]
        public AddForecastAndRecurringRevenueResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddForecastAndRecurringRevenueResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ForecastRevenueInfo AddForecastAndRecurringRevenueResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateForecastAndRecurringRevenueRequest
    {
        [MessageBodyMember(Name="UpdateForecastAndRecurringRevenue", Namespace="http://velriren.com", Order=0)]
        public UpdateForecastAndRecurringRevenueRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateForecastAndRecurringRevenueRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public ForecastRevenueInfo forecastRevenueInfo;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateForecastAndRecurringRevenueResponse
    {
        [MessageBodyMember(Name="UpdateForecastAndRecurringRevenueResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateForecastAndRecurringRevenueResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateForecastAndRecurringRevenueResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ForecastRevenueInfo UpdateForecastAndRecurringRevenueResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateForecastAndRecurringRevenueRequest
    {
        [MessageBodyMember(Name="AddOrUpdateForecastAndRecurringRevenue", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateForecastAndRecurringRevenueRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateForecastAndRecurringRevenueRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public ForecastRevenueInfo forecastRevenueInfo;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateForecastAndRecurringRevenueResponse
    {
        [MessageBodyMember(Name="AddOrUpdateForecastAndRecurringRevenueResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateForecastAndRecurringRevenueResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateForecastAndRecurringRevenueResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ForecastRevenueInfo AddOrUpdateForecastAndRecurringRevenueResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteForecastRequest
    {
        [MessageBodyMember(Name="DeleteForecast", Namespace="http://velriren.com", Order=0)]
        public DeleteForecastRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteForecastRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteForecastResponse
    {
        [MessageBodyMember(Name="DeleteForecastResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteForecastResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteForecastResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteRecurringRevenueRequest
    {
        [MessageBodyMember(Name="DeleteRecurringRevenue", Namespace="http://velriren.com", Order=0)]
        public DeleteRecurringRevenueRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteRecurringRevenueRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteRecurringRevenueResponse
    {
        [MessageBodyMember(Name="DeleteRecurringRevenueResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteRecurringRevenueResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteRecurringRevenueResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOpportunityItemRequest
    {
        [MessageBodyMember(Name="AddOpportunityItem", Namespace="http://velriren.com", Order=0)]
        public AddOpportunityItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOpportunityItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public OpportunityItem item;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public bool bypassForecastUpdate;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOpportunityItemResponse
    {
        [MessageBodyMember(Name="AddOpportunityItemResponse", Namespace="http://velriren.com", Order=0)]
        public AddOpportunityItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOpportunityItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public OpportunityItem AddOpportunityItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateOpportunityItemRequest
    {
        [MessageBodyMember(Name="UpdateOpportunityItem", Namespace="http://velriren.com", Order=0)]
        public UpdateOpportunityItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateOpportunityItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public OpportunityItem item;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public bool bypassForecastUpdate;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateOpportunityItemResponse
    {
        [MessageBodyMember(Name="UpdateOpportunityItemResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateOpportunityItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateOpportunityItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public OpportunityItem UpdateOpportunityItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateOpportunityItemRequest
    {
        [MessageBodyMember(Name="AddOrUpdateOpportunityItem", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateOpportunityItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateOpportunityItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public OpportunityItem item;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public bool bypassForecastUpdate;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateOpportunityItemResponse
    {
        [MessageBodyMember(Name="AddOrUpdateOpportunityItemResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateOpportunityItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateOpportunityItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public OpportunityItem AddOrUpdateOpportunityItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityItemRequest
    {
        [MessageBodyMember(Name="DeleteOpportunityItem", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityItemResponse
    {
        [MessageBodyMember(Name="DeleteOpportunityItemResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityItemResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetOpportunityDocumentsRequest
    {
        [MessageBodyMember(Name="GetOpportunityDocuments", Namespace="http://velriren.com", Order=0)]
        public GetOpportunityDocumentsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetOpportunityDocumentsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetOpportunityDocumentsResponse
    {
        [MessageBodyMember(Name="GetOpportunityDocumentsResponse", Namespace="http://velriren.com", Order=0)]
        public GetOpportunityDocumentsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetOpportunityDocumentsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<DocumentInfo> GetOpportunityDocumentsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityDocumentRequest
    {
        [MessageBodyMember(Name="DeleteOpportunityDocument", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityDocumentRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityDocumentResponse
    {
        [MessageBodyMember(Name="DeleteOpportunityDocumentResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityDocumentResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityDocumentResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityNoteRequest
    {
        [MessageBodyMember(Name="DeleteOpportunityNote", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityNoteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityNoteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteOpportunityNoteResponse
    {
        [MessageBodyMember(Name="DeleteOpportunityNoteResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteOpportunityNoteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityNoteResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOpportunityDocumentsRequest
    {
        [MessageBodyMember(Name="AddOpportunityDocuments", Namespace="http://velriren.com", Order=0)]
        public AddOpportunityDocumentsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOpportunityDocumentsResponse
    {
        [MessageBodyMember(Name="AddOpportunityDocumentsResponse", Namespace="http://velriren.com", Order=0)]
        public AddOpportunityDocumentsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOpportunityDocumentsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<OppDocumentInfo> AddOpportunityDocumentsResult;
    }

}
