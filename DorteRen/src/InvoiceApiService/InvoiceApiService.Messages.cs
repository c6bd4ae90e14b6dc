// The InvoiceApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.InvoiceApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetInvoiceRequest
    {
        [MessageBodyMember(Name="GetInvoice", Namespace="http://velriren.com", Order=0)]
        public GetInvoiceRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetInvoiceRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetInvoiceResponse
    {
        [MessageBodyMember(Name="GetInvoiceResponse", Namespace="http://velriren.com", Order=0)]
        public GetInvoiceResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetInvoiceResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Invoice GetInvoiceResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadInvoiceRequest
    {
        [MessageBodyMember(Name="LoadInvoice", Namespace="http://velriren.com", Order=0)]
        public LoadInvoiceRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadInvoiceRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadInvoiceResponse
    {
        [MessageBodyMember(Name="LoadInvoiceResponse", Namespace="http://velriren.com", Order=0)]
        public LoadInvoiceResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadInvoiceResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Invoice LoadInvoiceResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetInvoiceByInvoiceNumberRequest
    {
        [MessageBodyMember(Name="GetInvoiceByInvoiceNumber", Namespace="http://velriren.com", Order=0)]
        public GetInvoiceByInvoiceNumberRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetInvoiceByInvoiceNumberRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string invoiceNumber;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetInvoiceByInvoiceNumberResponse
    {
        [MessageBodyMember(Name="GetInvoiceByInvoiceNumberResponse", Namespace="http://velriren.com", Order=0)]
        public GetInvoiceByInvoiceNumberResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetInvoiceByInvoiceNumberResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Invoice GetInvoiceByInvoiceNumberResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindInvoicesRequest
    {
        [MessageBodyMember(Name="FindInvoices", Namespace="http://velriren.com", Order=0)]
        public FindInvoicesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindInvoicesRequestBody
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
    public partial class FindInvoicesResponse
    {
        [MessageBodyMember(Name="FindInvoicesResponse", Namespace="http://velriren.com", Order=0)]
        public FindInvoicesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindInvoicesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<InvoiceFindResult> FindInvoicesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindInvoiceCountRequest
    {
        [MessageBodyMember(Name="FindInvoiceCount", Namespace="http://velriren.com", Order=0)]
        public FindInvoiceCountRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindInvoiceCountRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public System.Nullable<bool> isOpen;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindInvoiceCountResponse
    {
        [MessageBodyMember(Name="FindInvoiceCountResponse", Namespace="http://velriren.com", Order=0)]
        public FindInvoiceCountResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindInvoiceCountResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public int FindInvoiceCountResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetInvoicePdfRequest
    {
        [MessageBodyMember(Name="GetInvoicePdf", Namespace="http://velriren.com", Order=0)]
        public GetInvoicePdfRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetInvoicePdfRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string invoiceNumber;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetInvoicePdfResponse
    {
        [MessageBodyMember(Name="GetInvoicePdfResponse", Namespace="http://velriren.com", Order=0)]
        public GetInvoicePdfResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetInvoicePdfResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public byte[] GetInvoicePdfResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetSpecialInvoiceRequest
    {
        [MessageBodyMember(Name="GetSpecialInvoice", Namespace="http://velriren.com", Order=0)]
        public GetSpecialInvoiceRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetSpecialInvoiceRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetSpecialInvoiceResponse
    {
        [MessageBodyMember(Name="GetSpecialInvoiceResponse", Namespace="http://velriren.com", Order=0)]
        public GetSpecialInvoiceResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetSpecialInvoiceResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public SpecialInvoice GetSpecialInvoiceResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetSpecialInvoiceByInvoiceNumberRequest
    {
        [MessageBodyMember(Name="GetSpecialInvoiceByInvoiceNumber", Namespace="http://velriren.com", Order=0)]
        public GetSpecialInvoiceByInvoiceNumberRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetSpecialInvoiceByInvoiceNumberRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string invoiceNumber;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetSpecialInvoiceByInvoiceNumberResponse
    {
        [MessageBodyMember(Name="GetSpecialInvoiceByInvoiceNumberResponse", Namespace="http://velriren.com", Order=0)]
        public GetSpecialInvoiceByInvoiceNumberResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetSpecialInvoiceByInvoiceNumberResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public SpecialInvoice GetSpecialInvoiceByInvoiceNumberResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateSpecialInvoiceRequest
    {
        [MessageBodyMember(Name="AddOrUpdateSpecialInvoice", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateSpecialInvoiceRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateSpecialInvoiceRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public SpecialInvoice specialInvoice;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateSpecialInvoiceResponse
    {
        [MessageBodyMember(Name="AddOrUpdateSpecialInvoiceResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateSpecialInvoiceResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateSpecialInvoiceResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public SpecialInvoice AddOrUpdateSpecialInvoiceResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteSpecialInvoiceRequest
    {
        [MessageBodyMember(Name="DeleteSpecialInvoice", Namespace="http://velriren.com", Order=0)]
        public DeleteSpecialInvoiceRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteSpecialInvoiceRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteSpecialInvoiceResponse
    {
        [MessageBodyMember(Name="DeleteSpecialInvoiceResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteSpecialInvoiceResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteSpecialInvoiceResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteSpecialInvoiceByInvoiceNumberRequest
    {
        [MessageBodyMember(Name="DeleteSpecialInvoiceByInvoiceNumber", Namespace="http://velriren.com", Order=0)]
        public DeleteSpecialInvoiceByInvoiceNumberRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteSpecialInvoiceByInvoiceNumberRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string invoiceNumber;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteSpecialInvoiceByInvoiceNumberResponse
    {
        [MessageBodyMember(Name="DeleteSpecialInvoiceByInvoiceNumberResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteSpecialInvoiceByInvoiceNumberResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteSpecialInvoiceByInvoiceNumberResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetApplyToForCompanyByTypeRequest
    {
        [MessageBodyMember(Name="GetApplyToForCompanyByType", Namespace="http://velriren.com", Order=0)]
        public GetApplyToForCompanyByTypeRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetApplyToForCompanyByTypeResponse
    {
        [MessageBodyMember(Name="GetApplyToForCompanyByTypeResponse", Namespace="http://velriren.com", Order=0)]
        public GetApplyToForCompanyByTypeResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetApplyToForCompanyByTypeResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ApplyTo> GetApplyToForCompanyByTypeResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindSpecialInvoicesRequest
    {
        [MessageBodyMember(Name="FindSpecialInvoices", Namespace="http://velriren.com", Order=0)]
        public FindSpecialInvoicesRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindSpecialInvoicesResponse
    {
        [MessageBodyMember(Name="FindSpecialInvoicesResponse", Namespace="http://velriren.com", Order=0)]
        public FindSpecialInvoicesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindSpecialInvoicesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<SpecialInvoiceFindResult> FindSpecialInvoicesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateSpecialInvoiceProductRequest
    {
        [MessageBodyMember(Name="AddOrUpdateSpecialInvoiceProduct", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateSpecialInvoiceProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateSpecialInvoiceProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public SpecialInvoiceProduct specialInvoiceProduct;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateSpecialInvoiceProductResponse
    {
        [MessageBodyMember(Name="AddOrUpdateSpecialInvoiceProductResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateSpecialInvoiceProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateSpecialInvoiceProductResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public SpecialInvoiceProduct AddOrUpdateSpecialInvoiceProductResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteSpecialInvoiceProductRequest
    {
        [MessageBodyMember(Name="DeleteSpecialInvoiceProduct", Namespace="http://velriren.com", Order=0)]
        public DeleteSpecialInvoiceProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteSpecialInvoiceProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteSpecialInvoiceProductResponse
    {
        [MessageBodyMember(Name="DeleteSpecialInvoiceProductResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteSpecialInvoiceProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteSpecialInvoiceProductResponseBody
    {
    }

}
