// The message and data contracts of the Peoplevox integration service (SOAP, namespace
// http://www.peoplevox.net/) that the service client above sends and reads: the session
// credentials travel as a SOAP header, each request's values in the operation's body element, and
// every answer is an IntegrationResponse.
namespace Quaberia.SAAS.Peoplevox.PVXService {

    // A SOAP header: written by the data contract serializer where the channel uses it for
    // headers, by the XmlSerializer elsewhere; both give the same elements.
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.peoplevox.net/")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.peoplevox.net/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.peoplevox.net/", IsNullable=false)]
    public partial class UserSessionCredentials {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int UserId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string ClientId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string SessionId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.peoplevox.net/")]
    public partial class IntegrationResponse {
        public int ResponseId { get; set; }
        public int TotalCount { get; set; }
        public string Detail { get; set; }
        public IntegrationStatusResponse[] Statuses { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.peoplevox.net/")]
    public partial class IntegrationStatusResponse {
        public string Reference { get; set; }
        public int LineNo { get; set; }
        public IntegrationResponseStatuses Status { get; set; }
        public string Details { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.peoplevox.net/")]
    public partial class GetRequest {
        public string TemplateName { get; set; }
        public string SearchClause { get; set; }
        public int PageNo { get; set; }
        public int ItemsPerPage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.peoplevox.net/")]
    public partial class GetReportRequest {
        public string TemplateName { get; set; }
        public string SearchClause { get; set; }
        public string FilterClause { get; set; }
        public string OrderBy { get; set; }
        public string Columns { get; set; }
        public int PageNo { get; set; }
        public int ItemsPerPage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.peoplevox.net/")]
    public partial class SaveRequest {
        public string TemplateName { get; set; }
        public string CsvData { get; set; }
        public int Action { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetData", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetDataRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public GetRequest getRequest;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDataResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse GetDataResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSystemSettings", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetSystemSettingsRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSystemSettingsResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetSystemSettingsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse GetSystemSettingsResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReportData", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetReportDataRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public GetReportRequest getReportRequest;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReportDataResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetReportDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse GetReportDataResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReportColumns", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetReportColumnsRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public string templateName;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReportColumnsResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetReportColumnsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse GetReportColumnsResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSaveTemplate", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetSaveTemplateRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public string templateName;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSaveTemplateResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class GetSaveTemplateResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse GetSaveTemplateResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveData", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SaveDataRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public SaveRequest saveRequest;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveDataResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SaveDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse SaveDataResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribeEvent", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SubscribeEventRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public SubscriptionEventTypes eventType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=1)]
        public string filter;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=2)]
        public string callbackUrl;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=3)]
        public System.Nullable<bool> encodeParameterData;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribeEventResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SubscribeEventResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse SubscribeEventResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribeEventWithSitesFilters", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SubscribeEventWithSitesFiltersRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public SubscriptionEventTypes eventType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=1)]
        public string filter;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=2)]
        public string sitesFilter;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=3)]
        public string callbackUrl;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=4)]
        public System.Nullable<bool> encodeParameterData;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribeEventWithSitesFiltersResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SubscribeEventWithSitesFiltersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse SubscribeEventWithSitesFiltersResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribePostEvent", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SubscribePostEventRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public SubscriptionEventTypes eventType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=1)]
        public string filter;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=2)]
        public string postUrl;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=3)]
        public string postParams;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=4)]
        public System.Nullable<bool> encodeParameterData;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscribePostEventResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class SubscribePostEventResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse SubscribePostEventResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UnsubscribeEvent", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class UnsubscribeEventRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.peoplevox.net/")]
        public UserSessionCredentials UserSessionCredentials;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public int subscriptionId;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UnsubscribeEventResponse", WrapperNamespace="http://www.peoplevox.net/", IsWrapped=true)]
    public partial class UnsubscribeEventResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.peoplevox.net/", Order=0)]
        public IntegrationResponse UnsubscribeEventResult;
    }
}
