using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace DorteRen
{
    namespace ConfigurationApiService
    {
        [DebuggerStepThroughAttribute()]
        [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public class ConfigurationApiSoapClient : System.ServiceModel.ClientBase<ConfigurationApiSoap>, ConfigurationApiSoap
        {
            public ConfigurationApiSoapClient() : base()
            {
            }

            public ConfigurationApiSoapClient(string endpointConfigurationName) : base(endpointConfigurationName)
            {
            }

            public ConfigurationApiSoapClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
            {
            }

            public ConfigurationApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
            {
            }

            public ConfigurationApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
            {
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            GetConfigurationResponse ConfigurationApiSoap.GetConfiguration(GetConfigurationRequest request)
            {
                return base.Channel.GetConfiguration(request);
            }

            public Configuration GetConfiguration(ApiCredentials credentials, int id)
            {
                GetConfigurationRequest inValue = new GetConfigurationRequest();
                inValue.Body = new GetConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                GetConfigurationResponse retVal = ((ConfigurationApiSoap)(this)).GetConfiguration(inValue);
                return retVal.Body.GetConfigurationResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<GetConfigurationResponse> ConfigurationApiSoap.GetConfigurationAsync(GetConfigurationRequest request)
            {
                return base.Channel.GetConfigurationAsync(request);
            }

            public System.Threading.Tasks.Task<GetConfigurationResponse> GetConfigurationAsync(ApiCredentials credentials, int id)
            {
                GetConfigurationRequest inValue = new GetConfigurationRequest();
                inValue.Body = new GetConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).GetConfigurationAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            LoadConfigurationResponse ConfigurationApiSoap.LoadConfiguration(LoadConfigurationRequest request)
            {
                return base.Channel.LoadConfiguration(request);
            }

            public Configuration LoadConfiguration(ApiCredentials credentials, int id)
            {
                LoadConfigurationRequest inValue = new LoadConfigurationRequest();
                inValue.Body = new LoadConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                LoadConfigurationResponse retVal = ((ConfigurationApiSoap)(this)).LoadConfiguration(inValue);
                return retVal.Body.LoadConfigurationResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<LoadConfigurationResponse> ConfigurationApiSoap.LoadConfigurationAsync(LoadConfigurationRequest request)
            {
                return base.Channel.LoadConfigurationAsync(request);
            }

            public System.Threading.Tasks.Task<LoadConfigurationResponse> LoadConfigurationAsync(ApiCredentials credentials, int id)
            {
                LoadConfigurationRequest inValue = new LoadConfigurationRequest();
                inValue.Body = new LoadConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).LoadConfigurationAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            FindConfigurationsResponse ConfigurationApiSoap.FindConfigurations(FindConfigurationsRequest request)
            {
                return base.Channel.FindConfigurations(request);
            }

            public List<ConfigurationFindResult> FindConfigurations(ApiCredentials credentials, string conditions, string orderBy, int? limit, int? skip, bool? isOpen, ArrayOfString returnFields)
            {
                FindConfigurationsRequest inValue = new FindConfigurationsRequest();
                inValue.Body = new FindConfigurationsRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.conditions = conditions;
                inValue.Body.orderBy = orderBy;
                inValue.Body.limit = limit;
                inValue.Body.skip = skip;
                inValue.Body.isOpen = isOpen;
                inValue.Body.returnFields = returnFields;
                FindConfigurationsResponse retVal = ((ConfigurationApiSoap)(this)).FindConfigurations(inValue);
                return retVal.Body.FindConfigurationsResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<FindConfigurationsResponse> ConfigurationApiSoap.FindConfigurationsAsync(FindConfigurationsRequest request)
            {
                return base.Channel.FindConfigurationsAsync(request);
            }

            public System.Threading.Tasks.Task<FindConfigurationsResponse> FindConfigurationsAsync(ApiCredentials credentials, string conditions, string orderBy, int? limit, int? skip, bool? isOpen, ArrayOfString returnFields)
            {
                FindConfigurationsRequest inValue = new FindConfigurationsRequest();
                inValue.Body = new FindConfigurationsRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.conditions = conditions;
                inValue.Body.orderBy = orderBy;
                inValue.Body.limit = limit;
                inValue.Body.skip = skip;
                inValue.Body.isOpen = isOpen;
                inValue.Body.returnFields = returnFields;
                return ((ConfigurationApiSoap)(this)).FindConfigurationsAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            FindConfigurationCountResponse ConfigurationApiSoap.FindConfigurationCount(FindConfigurationCountRequest request)
            {
                return base.Channel.FindConfigurationCount(request);
            }

            public int FindConfigurationCount(ApiCredentials credentials, string conditions, bool? isOpen)
            {
                FindConfigurationCountRequest inValue = new FindConfigurationCountRequest();
                inValue.Body = new FindConfigurationCountRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.conditions = conditions;
                inValue.Body.isOpen = isOpen;
                FindConfigurationCountResponse retVal = ((ConfigurationApiSoap)(this)).FindConfigurationCount(inValue);
                return retVal.Body.FindConfigurationCountResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<FindConfigurationCountResponse> ConfigurationApiSoap.FindConfigurationCountAsync(FindConfigurationCountRequest request)
            {
                return base.Channel.FindConfigurationCountAsync(request);
            }

            public System.Threading.Tasks.Task<FindConfigurationCountResponse> FindConfigurationCountAsync(ApiCredentials credentials, string conditions, bool? isOpen)
            {
                FindConfigurationCountRequest inValue = new FindConfigurationCountRequest();
                inValue.Body = new FindConfigurationCountRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.conditions = conditions;
                inValue.Body.isOpen = isOpen;
                return ((ConfigurationApiSoap)(this)).FindConfigurationCountAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            AddConfigurationResponse ConfigurationApiSoap.AddConfiguration(AddConfigurationRequest request)
            {
                return base.Channel.AddConfiguration(request);
            }

            public Configuration AddConfiguration(ApiCredentials credentials, Configuration configuration)
            {
                AddConfigurationRequest inValue = new AddConfigurationRequest();
                inValue.Body = new AddConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configuration = configuration;
                AddConfigurationResponse retVal = ((ConfigurationApiSoap)(this)).AddConfiguration(inValue);
                return retVal.Body.AddConfigurationResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<AddConfigurationResponse> ConfigurationApiSoap.AddConfigurationAsync(AddConfigurationRequest request)
            {
                return base.Channel.AddConfigurationAsync(request);
            }

            public System.Threading.Tasks.Task<AddConfigurationResponse> AddConfigurationAsync(ApiCredentials credentials, Configuration configuration)
            {
                AddConfigurationRequest inValue = new AddConfigurationRequest();
                inValue.Body = new AddConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configuration = configuration;
                return ((ConfigurationApiSoap)(this)).AddConfigurationAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            UpdateConfigurationResponse ConfigurationApiSoap.UpdateConfiguration(UpdateConfigurationRequest request)
            {
                return base.Channel.UpdateConfiguration(request);
            }

            public Configuration UpdateConfiguration(ApiCredentials credentials, Configuration configuration)
            {
                UpdateConfigurationRequest inValue = new UpdateConfigurationRequest();
                inValue.Body = new UpdateConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configuration = configuration;
                UpdateConfigurationResponse retVal = ((ConfigurationApiSoap)(this)).UpdateConfiguration(inValue);
                return retVal.Body.UpdateConfigurationResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<UpdateConfigurationResponse> ConfigurationApiSoap.UpdateConfigurationAsync(UpdateConfigurationRequest request)
            {
                return base.Channel.UpdateConfigurationAsync(request);
            }

            public System.Threading.Tasks.Task<UpdateConfigurationResponse> UpdateConfigurationAsync(ApiCredentials credentials, Configuration configuration)
            {
                UpdateConfigurationRequest inValue = new UpdateConfigurationRequest();
                inValue.Body = new UpdateConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configuration = configuration;
                return ((ConfigurationApiSoap)(this)).UpdateConfigurationAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            AddOrUpdateConfigurationResponse ConfigurationApiSoap.AddOrUpdateConfiguration(AddOrUpdateConfigurationRequest request)
            {
                return base.Channel.AddOrUpdateConfiguration(request);
            }

            public Configuration AddOrUpdateConfiguration(ApiCredentials credentials, Configuration configuration)
            {
                AddOrUpdateConfigurationRequest inValue = new AddOrUpdateConfigurationRequest();
                inValue.Body = new AddOrUpdateConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configuration = configuration;
                AddOrUpdateConfigurationResponse retVal = ((ConfigurationApiSoap)(this)).AddOrUpdateConfiguration(inValue);
                return retVal.Body.AddOrUpdateConfigurationResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<AddOrUpdateConfigurationResponse> ConfigurationApiSoap.AddOrUpdateConfigurationAsync(AddOrUpdateConfigurationRequest request)
            {
                return base.Channel.AddOrUpdateConfigurationAsync(request);
            }

            public System.Threading.Tasks.Task<AddOrUpdateConfigurationResponse> AddOrUpdateConfigurationAsync(ApiCredentials credentials, Configuration configuration)
            {
                AddOrUpdateConfigurationRequest inValue = new AddOrUpdateConfigurationRequest();
                inValue.Body = new AddOrUpdateConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configuration = configuration;
                return ((ConfigurationApiSoap)(this)).AddOrUpdateConfigurationAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            DeleteConfigurationResponse ConfigurationApiSoap.DeleteConfiguration(DeleteConfigurationRequest request)
            {
                return base.Channel.DeleteConfiguration(request);
            }

            public void DeleteConfiguration(ApiCredentials credentials, int id)
            {
                DeleteConfigurationRequest inValue = new DeleteConfigurationRequest();
                inValue.Body = new DeleteConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                ((ConfigurationApiSoap)(this)).DeleteConfiguration(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<DeleteConfigurationResponse> ConfigurationApiSoap.DeleteConfigurationAsync(DeleteConfigurationRequest request)
            {
                return base.Channel.DeleteConfigurationAsync(request);
            }

            public System.Threading.Tasks.Task<DeleteConfigurationResponse> DeleteConfigurationAsync(ApiCredentials credentials, int id)
            {
                DeleteConfigurationRequest inValue = new DeleteConfigurationRequest();
                inValue.Body = new DeleteConfigurationRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).DeleteConfigurationAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            FindConfigurationTypesResponse ConfigurationApiSoap.FindConfigurationTypes(FindConfigurationTypesRequest request)
            {
                return base.Channel.FindConfigurationTypes(request);
            }

            public List<ConfigurationTypeFindResult> FindConfigurationTypes(ApiCredentials credentials, string conditions, string orderBy, int? limit, int? skip, ArrayOfString returnFields)
            {
                FindConfigurationTypesRequest inValue = new FindConfigurationTypesRequest();
                inValue.Body = new FindConfigurationTypesRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.conditions = conditions;
                inValue.Body.orderBy = orderBy;
                inValue.Body.limit = limit;
                inValue.Body.skip = skip;
                inValue.Body.returnFields = returnFields;
                FindConfigurationTypesResponse retVal = ((ConfigurationApiSoap)(this)).FindConfigurationTypes(inValue);
                return retVal.Body.FindConfigurationTypesResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<FindConfigurationTypesResponse> ConfigurationApiSoap.FindConfigurationTypesAsync(FindConfigurationTypesRequest request)
            {
                return base.Channel.FindConfigurationTypesAsync(request);
            }

            public System.Threading.Tasks.Task<FindConfigurationTypesResponse> FindConfigurationTypesAsync(ApiCredentials credentials, string conditions, string orderBy, int? limit, int? skip, ArrayOfString returnFields)
            {
                FindConfigurationTypesRequest inValue = new FindConfigurationTypesRequest();
                inValue.Body = new FindConfigurationTypesRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.conditions = conditions;
                inValue.Body.orderBy = orderBy;
                inValue.Body.limit = limit;
                inValue.Body.skip = skip;
                inValue.Body.returnFields = returnFields;
                return ((ConfigurationApiSoap)(this)).FindConfigurationTypesAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            GetConfigurationTypeResponse ConfigurationApiSoap.GetConfigurationType(GetConfigurationTypeRequest request)
            {
                return base.Channel.GetConfigurationType(request);
            }

            public ConfigurationType GetConfigurationType(ApiCredentials credentials, int id)
            {
                GetConfigurationTypeRequest inValue = new GetConfigurationTypeRequest();
                inValue.Body = new GetConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                GetConfigurationTypeResponse retVal = ((ConfigurationApiSoap)(this)).GetConfigurationType(inValue);
                return retVal.Body.GetConfigurationTypeResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<GetConfigurationTypeResponse> ConfigurationApiSoap.GetConfigurationTypeAsync(GetConfigurationTypeRequest request)
            {
                return base.Channel.GetConfigurationTypeAsync(request);
            }

            public System.Threading.Tasks.Task<GetConfigurationTypeResponse> GetConfigurationTypeAsync(ApiCredentials credentials, int id)
            {
                GetConfigurationTypeRequest inValue = new GetConfigurationTypeRequest();
                inValue.Body = new GetConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).GetConfigurationTypeAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            LoadConfigurationTypeResponse ConfigurationApiSoap.LoadConfigurationType(LoadConfigurationTypeRequest request)
            {
                return base.Channel.LoadConfigurationType(request);
            }

            public ConfigurationType LoadConfigurationType(ApiCredentials credentials, int id)
            {
                LoadConfigurationTypeRequest inValue = new LoadConfigurationTypeRequest();
                inValue.Body = new LoadConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                LoadConfigurationTypeResponse retVal = ((ConfigurationApiSoap)(this)).LoadConfigurationType(inValue);
                return retVal.Body.LoadConfigurationTypeResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<LoadConfigurationTypeResponse> ConfigurationApiSoap.LoadConfigurationTypeAsync(LoadConfigurationTypeRequest request)
            {
                return base.Channel.LoadConfigurationTypeAsync(request);
            }

            public System.Threading.Tasks.Task<LoadConfigurationTypeResponse> LoadConfigurationTypeAsync(ApiCredentials credentials, int id)
            {
                LoadConfigurationTypeRequest inValue = new LoadConfigurationTypeRequest();
                inValue.Body = new LoadConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).LoadConfigurationTypeAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            UpdateConfigurationTypeResponse ConfigurationApiSoap.UpdateConfigurationType(UpdateConfigurationTypeRequest request)
            {
                return base.Channel.UpdateConfigurationType(request);
            }

            public ConfigurationType UpdateConfigurationType(ApiCredentials credentials, ConfigurationType configurationType)
            {
                UpdateConfigurationTypeRequest inValue = new UpdateConfigurationTypeRequest();
                inValue.Body = new UpdateConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configurationType = configurationType;
                UpdateConfigurationTypeResponse retVal = ((ConfigurationApiSoap)(this)).UpdateConfigurationType(inValue);
                return retVal.Body.UpdateConfigurationTypeResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<UpdateConfigurationTypeResponse> ConfigurationApiSoap.UpdateConfigurationTypeAsync(UpdateConfigurationTypeRequest request)
            {
                return base.Channel.UpdateConfigurationTypeAsync(request);
            }

            public System.Threading.Tasks.Task<UpdateConfigurationTypeResponse> UpdateConfigurationTypeAsync(ApiCredentials credentials, ConfigurationType configurationType)
            {
                UpdateConfigurationTypeRequest inValue = new UpdateConfigurationTypeRequest();
                inValue.Body = new UpdateConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configurationType = configurationType;
                return ((ConfigurationApiSoap)(this)).UpdateConfigurationTypeAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            AddConfigurationTypeResponse ConfigurationApiSoap.AddConfigurationType(AddConfigurationTypeRequest request)
            {
                return base.Channel.AddConfigurationType(request);
            }

            public ConfigurationType AddConfigurationType(ApiCredentials credentials, ConfigurationType configurationType)
            {
                AddConfigurationTypeRequest inValue = new AddConfigurationTypeRequest();
                inValue.Body = new AddConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configurationType = configurationType;
                AddConfigurationTypeResponse retVal = ((ConfigurationApiSoap)(this)).AddConfigurationType(inValue);
                return retVal.Body.AddConfigurationTypeResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<AddConfigurationTypeResponse> ConfigurationApiSoap.AddConfigurationTypeAsync(AddConfigurationTypeRequest request)
            {
                return base.Channel.AddConfigurationTypeAsync(request);
            }

            public System.Threading.Tasks.Task<AddConfigurationTypeResponse> AddConfigurationTypeAsync(ApiCredentials credentials, ConfigurationType configurationType)
            {
                AddConfigurationTypeRequest inValue = new AddConfigurationTypeRequest();
                inValue.Body = new AddConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configurationType = configurationType;
                return ((ConfigurationApiSoap)(this)).AddConfigurationTypeAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            AddOrUpdateConfigurationTypeResponse ConfigurationApiSoap.AddOrUpdateConfigurationType(AddOrUpdateConfigurationTypeRequest request)
            {
                return base.Channel.AddOrUpdateConfigurationType(request);
            }

            public ConfigurationType AddOrUpdateConfigurationType(ApiCredentials credentials, ConfigurationType configurationType)
            {
                AddOrUpdateConfigurationTypeRequest inValue = new AddOrUpdateConfigurationTypeRequest();
                inValue.Body = new AddOrUpdateConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configurationType = configurationType;
                AddOrUpdateConfigurationTypeResponse retVal = ((ConfigurationApiSoap)(this)).AddOrUpdateConfigurationType(inValue);
                return retVal.Body.AddOrUpdateConfigurationTypeResult;
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<AddOrUpdateConfigurationTypeResponse> ConfigurationApiSoap.AddOrUpdateConfigurationTypeAsync(AddOrUpdateConfigurationTypeRequest request)
            {
                return base.Channel.AddOrUpdateConfigurationTypeAsync(request);
            }

            public System.Threading.Tasks.Task<AddOrUpdateConfigurationTypeResponse> AddOrUpdateConfigurationTypeAsync(ApiCredentials credentials, ConfigurationType configurationType)
            {
                AddOrUpdateConfigurationTypeRequest inValue = new AddOrUpdateConfigurationTypeRequest();
                inValue.Body = new AddOrUpdateConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.configurationType = configurationType;
                return ((ConfigurationApiSoap)(this)).AddOrUpdateConfigurationTypeAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            DeleteConfigurationTypeResponse ConfigurationApiSoap.DeleteConfigurationType(DeleteConfigurationTypeRequest request)
            {
                return base.Channel.DeleteConfigurationType(request);
            }

            public void DeleteConfigurationType(ApiCredentials credentials, int id)
            {
                DeleteConfigurationTypeRequest inValue = new DeleteConfigurationTypeRequest();
                inValue.Body = new DeleteConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                ((ConfigurationApiSoap)(this)).DeleteConfigurationType(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<DeleteConfigurationTypeResponse> ConfigurationApiSoap.DeleteConfigurationTypeAsync(DeleteConfigurationTypeRequest request)
            {
                return base.Channel.DeleteConfigurationTypeAsync(request);
            }

            public System.Threading.Tasks.Task<DeleteConfigurationTypeResponse> DeleteConfigurationTypeAsync(ApiCredentials credentials, int id)
            {
                DeleteConfigurationTypeRequest inValue = new DeleteConfigurationTypeRequest();
                inValue.Body = new DeleteConfigurationTypeRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).DeleteConfigurationTypeAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            DeleteConfigurationTypeQuestionResponse ConfigurationApiSoap.DeleteConfigurationTypeQuestion(DeleteConfigurationTypeQuestionRequest request)
            {
                return base.Channel.DeleteConfigurationTypeQuestion(request);
            }

            public void DeleteConfigurationTypeQuestion(ApiCredentials credentials, int id)
            {
                DeleteConfigurationTypeQuestionRequest inValue = new DeleteConfigurationTypeQuestionRequest();
                inValue.Body = new DeleteConfigurationTypeQuestionRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                ((ConfigurationApiSoap)(this)).DeleteConfigurationTypeQuestion(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<DeleteConfigurationTypeQuestionResponse> ConfigurationApiSoap.DeleteConfigurationTypeQuestionAsync(DeleteConfigurationTypeQuestionRequest request)
            {
                return base.Channel.DeleteConfigurationTypeQuestionAsync(request);
            }

            public System.Threading.Tasks.Task<DeleteConfigurationTypeQuestionResponse> DeleteConfigurationTypeQuestionAsync(ApiCredentials credentials, int id)
            {
                DeleteConfigurationTypeQuestionRequest inValue = new DeleteConfigurationTypeQuestionRequest();
                inValue.Body = new DeleteConfigurationTypeQuestionRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).DeleteConfigurationTypeQuestionAsync(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            DeletePossibleResponseResponse ConfigurationApiSoap.DeletePossibleResponse(DeletePossibleResponseRequest request)
            {
                return base.Channel.DeletePossibleResponse(request);
            }

            public void DeletePossibleResponse(ApiCredentials credentials, int id)
            {
                DeletePossibleResponseRequest inValue = new DeletePossibleResponseRequest();
                inValue.Body = new DeletePossibleResponseRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                ((ConfigurationApiSoap)(this)).DeletePossibleResponse(inValue);
            }

            [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
            System.Threading.Tasks.Task<DeletePossibleResponseResponse> ConfigurationApiSoap.DeletePossibleResponseAsync(DeletePossibleResponseRequest request)
            {
                return base.Channel.DeletePossibleResponseAsync(request);
            }

            public System.Threading.Tasks.Task<DeletePossibleResponseResponse> DeletePossibleResponseAsync(ApiCredentials credentials, int id)
            {
                DeletePossibleResponseRequest inValue = new DeletePossibleResponseRequest();
                inValue.Body = new DeletePossibleResponseRequestBody();
                inValue.Body.credentials = credentials;
                inValue.Body.id = id;
                return ((ConfigurationApiSoap)(this)).DeletePossibleResponseAsync(inValue);
            }
        }

    }
}
