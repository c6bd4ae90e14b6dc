using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace DorteRen.InvoiceApiService {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class InvoiceApiSoapClient : System.ServiceModel.ClientBase<InvoiceApiSoap>, InvoiceApiSoap {

        public InvoiceApiSoapClient() {
        }

        public InvoiceApiSoapClient(string endpointConfigurationName) 
            : base(endpointConfigurationName) {
        }

        public InvoiceApiSoapClient(string endpointConfigurationName, string remoteAddress) 
            : base(endpointConfigurationName, remoteAddress) {
        }

        public InvoiceApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) 
            : base(endpointConfigurationName, remoteAddress) {
        }

        public InvoiceApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) 
            : base(binding, remoteAddress) {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetInvoiceResponse InvoiceApiSoap.GetInvoice(GetInvoiceRequest request) {
            return base.Channel.GetInvoice(request);
        }

        public Invoice GetInvoice(ApiCredentials credentials, int id) {
            GetInvoiceRequest inValue = new GetInvoiceRequest();
            inValue.Body = new GetInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetInvoiceResponse retVal = ((InvoiceApiSoap)(this)).GetInvoice(inValue);
            return retVal.Body.GetInvoiceResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<GetInvoiceResponse> InvoiceApiSoap.GetInvoiceAsync(GetInvoiceRequest request) {
            return base.Channel.GetInvoiceAsync(request);
        }

        public Task<GetInvoiceResponse> GetInvoiceAsync(ApiCredentials credentials, int id) {
            GetInvoiceRequest inValue = new GetInvoiceRequest();
            inValue.Body = new GetInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((InvoiceApiSoap)(this)).GetInvoiceAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        LoadInvoiceResponse InvoiceApiSoap.LoadInvoice(LoadInvoiceRequest request) {
            return base.Channel.LoadInvoice(request);
        }

        public Invoice LoadInvoice(ApiCredentials credentials, int id) {
            LoadInvoiceRequest inValue = new LoadInvoiceRequest();
            inValue.Body = new LoadInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            LoadInvoiceResponse retVal = ((InvoiceApiSoap)(this)).LoadInvoice(inValue);
            return retVal.Body.LoadInvoiceResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<LoadInvoiceResponse> InvoiceApiSoap.LoadInvoiceAsync(LoadInvoiceRequest request) {
            return base.Channel.LoadInvoiceAsync(request);
        }

        public Task<LoadInvoiceResponse> LoadInvoiceAsync(ApiCredentials credentials, int id) {
            LoadInvoiceRequest inValue = new LoadInvoiceRequest();
            inValue.Body = new LoadInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((InvoiceApiSoap)(this)).LoadInvoiceAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetInvoiceByInvoiceNumberResponse InvoiceApiSoap.GetInvoiceByInvoiceNumber(GetInvoiceByInvoiceNumberRequest request) {
            return base.Channel.GetInvoiceByInvoiceNumber(request);
        }

        public Invoice GetInvoiceByInvoiceNumber(ApiCredentials credentials, string invoiceNumber) {
            GetInvoiceByInvoiceNumberRequest inValue = new GetInvoiceByInvoiceNumberRequest();
            inValue.Body = new GetInvoiceByInvoiceNumberRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            GetInvoiceByInvoiceNumberResponse retVal = ((InvoiceApiSoap)(this)).GetInvoiceByInvoiceNumber(inValue);
            return retVal.Body.GetInvoiceByInvoiceNumberResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<GetInvoiceByInvoiceNumberResponse> InvoiceApiSoap.GetInvoiceByInvoiceNumberAsync(GetInvoiceByInvoiceNumberRequest request) {
            return base.Channel.GetInvoiceByInvoiceNumberAsync(request);
        }

        public Task<GetInvoiceByInvoiceNumberResponse> GetInvoiceByInvoiceNumberAsync(ApiCredentials credentials, string invoiceNumber) {
            GetInvoiceByInvoiceNumberRequest inValue = new GetInvoiceByInvoiceNumberRequest();
            inValue.Body = new GetInvoiceByInvoiceNumberRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            return ((InvoiceApiSoap)(this)).GetInvoiceByInvoiceNumberAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FindInvoicesResponse InvoiceApiSoap.FindInvoices(FindInvoicesRequest request) {
            return base.Channel.FindInvoices(request);
        }

        public System.Collections.Generic.List<InvoiceFindResult> FindInvoices(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindInvoicesRequest inValue = new FindInvoicesRequest();
            inValue.Body = new FindInvoicesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindInvoicesResponse retVal = ((InvoiceApiSoap)(this)).FindInvoices(inValue);
            return retVal.Body.FindInvoicesResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<FindInvoicesResponse> InvoiceApiSoap.FindInvoicesAsync(FindInvoicesRequest request) {
            return base.Channel.FindInvoicesAsync(request);
        }

        public Task<FindInvoicesResponse> FindInvoicesAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindInvoicesRequest inValue = new FindInvoicesRequest();
            inValue.Body = new FindInvoicesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((InvoiceApiSoap)(this)).FindInvoicesAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FindInvoiceCountResponse InvoiceApiSoap.FindInvoiceCount(FindInvoiceCountRequest request) {
            return base.Channel.FindInvoiceCount(request);
        }

        public int FindInvoiceCount(ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            FindInvoiceCountRequest inValue = new FindInvoiceCountRequest();
            inValue.Body = new FindInvoiceCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.isOpen = isOpen;
            FindInvoiceCountResponse retVal = ((InvoiceApiSoap)(this)).FindInvoiceCount(inValue);
            return retVal.Body.FindInvoiceCountResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<FindInvoiceCountResponse> InvoiceApiSoap.FindInvoiceCountAsync(FindInvoiceCountRequest request) {
            return base.Channel.FindInvoiceCountAsync(request);
        }

        public Task<FindInvoiceCountResponse> FindInvoiceCountAsync(ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            FindInvoiceCountRequest inValue = new FindInvoiceCountRequest();
            inValue.Body = new FindInvoiceCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.isOpen = isOpen;
            return ((InvoiceApiSoap)(this)).FindInvoiceCountAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetInvoicePdfResponse InvoiceApiSoap.GetInvoicePdf(GetInvoicePdfRequest request) {
            return base.Channel.GetInvoicePdf(request);
        }

        public byte[] GetInvoicePdf(ApiCredentials credentials, string invoiceNumber) {
            GetInvoicePdfRequest inValue = new GetInvoicePdfRequest();
            inValue.Body = new GetInvoicePdfRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            GetInvoicePdfResponse retVal = ((InvoiceApiSoap)(this)).GetInvoicePdf(inValue);
            return retVal.Body.GetInvoicePdfResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<GetInvoicePdfResponse> InvoiceApiSoap.GetInvoicePdfAsync(GetInvoicePdfRequest request) {
            return base.Channel.GetInvoicePdfAsync(request);
        }

        public Task<GetInvoicePdfResponse> GetInvoicePdfAsync(ApiCredentials credentials, string invoiceNumber) {
            GetInvoicePdfRequest inValue = new GetInvoicePdfRequest();
            inValue.Body = new GetInvoicePdfRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            return ((InvoiceApiSoap)(this)).GetInvoicePdfAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetSpecialInvoiceResponse InvoiceApiSoap.GetSpecialInvoice(GetSpecialInvoiceRequest request) {
            return base.Channel.GetSpecialInvoice(request);
        }

        public SpecialInvoice GetSpecialInvoice(ApiCredentials credentials, int id) {
            GetSpecialInvoiceRequest inValue = new GetSpecialInvoiceRequest();
            inValue.Body = new GetSpecialInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetSpecialInvoiceResponse retVal = ((InvoiceApiSoap)(this)).GetSpecialInvoice(inValue);
            return retVal.Body.GetSpecialInvoiceResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<GetSpecialInvoiceResponse> InvoiceApiSoap.GetSpecialInvoiceAsync(GetSpecialInvoiceRequest request) {
            return base.Channel.GetSpecialInvoiceAsync(request);
        }

        public Task<GetSpecialInvoiceResponse> GetSpecialInvoiceAsync(ApiCredentials credentials, int id) {
            GetSpecialInvoiceRequest inValue = new GetSpecialInvoiceRequest();
            inValue.Body = new GetSpecialInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((InvoiceApiSoap)(this)).GetSpecialInvoiceAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetSpecialInvoiceByInvoiceNumberResponse InvoiceApiSoap.GetSpecialInvoiceByInvoiceNumber(GetSpecialInvoiceByInvoiceNumberRequest request) {
            return base.Channel.GetSpecialInvoiceByInvoiceNumber(request);
        }

        public SpecialInvoice GetSpecialInvoiceByInvoiceNumber(ApiCredentials credentials, string invoiceNumber) {
            GetSpecialInvoiceByInvoiceNumberRequest inValue = new GetSpecialInvoiceByInvoiceNumberRequest();
            inValue.Body = new GetSpecialInvoiceByInvoiceNumberRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            GetSpecialInvoiceByInvoiceNumberResponse retVal = ((InvoiceApiSoap)(this)).GetSpecialInvoiceByInvoiceNumber(inValue);
            return retVal.Body.GetSpecialInvoiceByInvoiceNumberResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<GetSpecialInvoiceByInvoiceNumberResponse> InvoiceApiSoap.GetSpecialInvoiceByInvoiceNumberAsync(GetSpecialInvoiceByInvoiceNumberRequest request) {
            return base.Channel.GetSpecialInvoiceByInvoiceNumberAsync(request);
        }

        public Task<GetSpecialInvoiceByInvoiceNumberResponse> GetSpecialInvoiceByInvoiceNumberAsync(ApiCredentials credentials, string invoiceNumber) {
            GetSpecialInvoiceByInvoiceNumberRequest inValue = new GetSpecialInvoiceByInvoiceNumberRequest();
            inValue.Body = new GetSpecialInvoiceByInvoiceNumberRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            return ((InvoiceApiSoap)(this)).GetSpecialInvoiceByInvoiceNumberAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOrUpdateSpecialInvoiceResponse InvoiceApiSoap.AddOrUpdateSpecialInvoice(AddOrUpdateSpecialInvoiceRequest request) {
            return base.Channel.AddOrUpdateSpecialInvoice(request);
        }

        public SpecialInvoice AddOrUpdateSpecialInvoice(ApiCredentials credentials, SpecialInvoice specialInvoice) {
            AddOrUpdateSpecialInvoiceRequest inValue = new AddOrUpdateSpecialInvoiceRequest();
            inValue.Body = new AddOrUpdateSpecialInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.specialInvoice = specialInvoice;
            AddOrUpdateSpecialInvoiceResponse retVal = ((InvoiceApiSoap)(this)).AddOrUpdateSpecialInvoice(inValue);
            return retVal.Body.AddOrUpdateSpecialInvoiceResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<AddOrUpdateSpecialInvoiceResponse> InvoiceApiSoap.AddOrUpdateSpecialInvoiceAsync(AddOrUpdateSpecialInvoiceRequest request) {
            return base.Channel.AddOrUpdateSpecialInvoiceAsync(request);
        }

        public Task<AddOrUpdateSpecialInvoiceResponse> AddOrUpdateSpecialInvoiceAsync(ApiCredentials credentials, SpecialInvoice specialInvoice) {
            AddOrUpdateSpecialInvoiceRequest inValue = new AddOrUpdateSpecialInvoiceRequest();
            inValue.Body = new AddOrUpdateSpecialInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.specialInvoice = specialInvoice;
            return ((InvoiceApiSoap)(this)).AddOrUpdateSpecialInvoiceAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteSpecialInvoiceResponse InvoiceApiSoap.DeleteSpecialInvoice(DeleteSpecialInvoiceRequest request) {
            return base.Channel.DeleteSpecialInvoice(request);
        }

        public void DeleteSpecialInvoice(ApiCredentials credentials, int id) {
            DeleteSpecialInvoiceRequest inValue = new DeleteSpecialInvoiceRequest();
            inValue.Body = new DeleteSpecialInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((InvoiceApiSoap)(this)).DeleteSpecialInvoice(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<DeleteSpecialInvoiceResponse> InvoiceApiSoap.DeleteSpecialInvoiceAsync(DeleteSpecialInvoiceRequest request) {
            return base.Channel.DeleteSpecialInvoiceAsync(request);
        }

        public Task<DeleteSpecialInvoiceResponse> DeleteSpecialInvoiceAsync(ApiCredentials credentials, int id) {
            DeleteSpecialInvoiceRequest inValue = new DeleteSpecialInvoiceRequest();
            inValue.Body = new DeleteSpecialInvoiceRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((InvoiceApiSoap)(this)).DeleteSpecialInvoiceAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteSpecialInvoiceByInvoiceNumberResponse InvoiceApiSoap.DeleteSpecialInvoiceByInvoiceNumber(DeleteSpecialInvoiceByInvoiceNumberRequest request) {
            return base.Channel.DeleteSpecialInvoiceByInvoiceNumber(request);
        }

        public void DeleteSpecialInvoiceByInvoiceNumber(ApiCredentials credentials, string invoiceNumber) {
            DeleteSpecialInvoiceByInvoiceNumberRequest inValue = new DeleteSpecialInvoiceByInvoiceNumberRequest();
            inValue.Body = new DeleteSpecialInvoiceByInvoiceNumberRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            ((InvoiceApiSoap)(this)).DeleteSpecialInvoiceByInvoiceNumber(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<DeleteSpecialInvoiceByInvoiceNumberResponse> InvoiceApiSoap.DeleteSpecialInvoiceByInvoiceNumberAsync(DeleteSpecialInvoiceByInvoiceNumberRequest request) {
            return base.Channel.DeleteSpecialInvoiceByInvoiceNumberAsync(request);
        }

        public Task<DeleteSpecialInvoiceByInvoiceNumberResponse> DeleteSpecialInvoiceByInvoiceNumberAsync(ApiCredentials credentials, string invoiceNumber) {
            DeleteSpecialInvoiceByInvoiceNumberRequest inValue = new DeleteSpecialInvoiceByInvoiceNumberRequest();
            inValue.Body = new DeleteSpecialInvoiceByInvoiceNumberRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.invoiceNumber = invoiceNumber;
            return ((InvoiceApiSoap)(this)).DeleteSpecialInvoiceByInvoiceNumberAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetApplyToForCompanyByTypeResponse InvoiceApiSoap.GetApplyToForCompanyByType(GetApplyToForCompanyByTypeRequest request) {
            return base.Channel.GetApplyToForCompanyByType(request);
        }

        public System.Collections.Generic.List<ApplyTo> GetApplyToForCompanyByType(ApiCredentials credentials, int companyId, ApplyToType type) {
            GetApplyToForCompanyByTypeRequest inValue = new GetApplyToForCompanyByTypeRequest();
            inValue.Body = new GetApplyToForCompanyByTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.type = type;
            GetApplyToForCompanyByTypeResponse retVal = ((InvoiceApiSoap)(this)).GetApplyToForCompanyByType(inValue);
            return retVal.Body.GetApplyToForCompanyByTypeResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<GetApplyToForCompanyByTypeResponse> InvoiceApiSoap.GetApplyToForCompanyByTypeAsync(GetApplyToForCompanyByTypeRequest request) {
            return base.Channel.GetApplyToForCompanyByTypeAsync(request);
        }

        public Task<GetApplyToForCompanyByTypeResponse> GetApplyToForCompanyByTypeAsync(ApiCredentials credentials, int companyId, ApplyToType type) {
            GetApplyToForCompanyByTypeRequest inValue = new GetApplyToForCompanyByTypeRequest();
            inValue.Body = new GetApplyToForCompanyByTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.type = type;
            return ((InvoiceApiSoap)(this)).GetApplyToForCompanyByTypeAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FindSpecialInvoicesResponse InvoiceApiSoap.FindSpecialInvoices(FindSpecialInvoicesRequest request) {
            return base.Channel.FindSpecialInvoices(request);
        }

        public System.Collections.Generic.List<SpecialInvoiceFindResult> FindSpecialInvoices(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, ArrayOfString returnFields) {
            FindSpecialInvoicesRequest inValue = new FindSpecialInvoicesRequest();
            inValue.Body = new FindSpecialInvoicesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.returnFields = returnFields;
            FindSpecialInvoicesResponse retVal = ((InvoiceApiSoap)(this)).FindSpecialInvoices(inValue);
            return retVal.Body.FindSpecialInvoicesResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<FindSpecialInvoicesResponse> InvoiceApiSoap.FindSpecialInvoicesAsync(FindSpecialInvoicesRequest request) {
            return base.Channel.FindSpecialInvoicesAsync(request);
        }

        public Task<FindSpecialInvoicesResponse> FindSpecialInvoicesAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, ArrayOfString returnFields) {
            FindSpecialInvoicesRequest inValue = new FindSpecialInvoicesRequest();
            inValue.Body = new FindSpecialInvoicesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.returnFields = returnFields;
            return ((InvoiceApiSoap)(this)).FindSpecialInvoicesAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOrUpdateSpecialInvoiceProductResponse InvoiceApiSoap.AddOrUpdateSpecialInvoiceProduct(AddOrUpdateSpecialInvoiceProductRequest request) {
            return base.Channel.AddOrUpdateSpecialInvoiceProduct(request);
        }

        public SpecialInvoiceProduct AddOrUpdateSpecialInvoiceProduct(ApiCredentials credentials, SpecialInvoiceProduct specialInvoiceProduct) {
            AddOrUpdateSpecialInvoiceProductRequest inValue = new AddOrUpdateSpecialInvoiceProductRequest();
            inValue.Body = new AddOrUpdateSpecialInvoiceProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.specialInvoiceProduct = specialInvoiceProduct;
            AddOrUpdateSpecialInvoiceProductResponse retVal = ((InvoiceApiSoap)(this)).AddOrUpdateSpecialInvoiceProduct(inValue);
            return retVal.Body.AddOrUpdateSpecialInvoiceProductResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<AddOrUpdateSpecialInvoiceProductResponse> InvoiceApiSoap.AddOrUpdateSpecialInvoiceProductAsync(AddOrUpdateSpecialInvoiceProductRequest request) {
            return base.Channel.AddOrUpdateSpecialInvoiceProductAsync(request);
        }

        public Task<AddOrUpdateSpecialInvoiceProductResponse> AddOrUpdateSpecialInvoiceProductAsync(ApiCredentials credentials, SpecialInvoiceProduct specialInvoiceProduct) {
            AddOrUpdateSpecialInvoiceProductRequest inValue = new AddOrUpdateSpecialInvoiceProductRequest();
            inValue.Body = new AddOrUpdateSpecialInvoiceProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.specialInvoiceProduct = specialInvoiceProduct;
            return ((InvoiceApiSoap)(this)).AddOrUpdateSpecialInvoiceProductAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteSpecialInvoiceProductResponse InvoiceApiSoap.DeleteSpecialInvoiceProduct(DeleteSpecialInvoiceProductRequest request) {
            return base.Channel.DeleteSpecialInvoiceProduct(request);
        }

        public void DeleteSpecialInvoiceProduct(ApiCredentials credentials, int id) {
            DeleteSpecialInvoiceProductRequest inValue = new DeleteSpecialInvoiceProductRequest();
            inValue.Body = new DeleteSpecialInvoiceProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((InvoiceApiSoap)(this)).DeleteSpecialInvoiceProduct(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Task<DeleteSpecialInvoiceProductResponse> InvoiceApiSoap.DeleteSpecialInvoiceProductAsync(DeleteSpecialInvoiceProductRequest request) {
            return base.Channel.DeleteSpecialInvoiceProductAsync(request);
        }

        public Task<DeleteSpecialInvoiceProductResponse> DeleteSpecialInvoiceProductAsync(ApiCredentials credentials, int id) {
            DeleteSpecialInvoiceProductRequest inValue = new DeleteSpecialInvoiceProductRequest();
            inValue.Body = new DeleteSpecialInvoiceProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((InvoiceApiSoap)(this)).DeleteSpecialInvoiceProductAsync(inValue);
        }
    }
}
