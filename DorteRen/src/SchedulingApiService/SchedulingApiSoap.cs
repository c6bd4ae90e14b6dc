namespace DorteRen.SchedulingApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="SchedulingApiService.SchedulingApiSoap")]
    public interface SchedulingApiSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTicketScheduleEntry", ReplyAction="*")]
        GetTicketScheduleEntryResponse GetTicketScheduleEntry(GetTicketScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTicketScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTicketScheduleEntryResponse> GetTicketScheduleEntryAsync(GetTicketScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetActivityScheduleEntry", ReplyAction="*")]
        GetActivityScheduleEntryResponse GetActivityScheduleEntry(GetActivityScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetActivityScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<GetActivityScheduleEntryResponse> GetActivityScheduleEntryAsync(GetActivityScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetMiscScheduleEntry", ReplyAction="*")]
        GetMiscScheduleEntryResponse GetMiscScheduleEntry(GetMiscScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetMiscScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<GetMiscScheduleEntryResponse> GetMiscScheduleEntryAsync(GetMiscScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindScheduleEntries", ReplyAction="*")]
        FindScheduleEntriesResponse FindScheduleEntries(FindScheduleEntriesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindScheduleEntries", ReplyAction="*")]
        System.Threading.Tasks.Task<FindScheduleEntriesResponse> FindScheduleEntriesAsync(FindScheduleEntriesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTicketScheduleEntry", ReplyAction="*")]
        AddOrUpdateTicketScheduleEntryResponse AddOrUpdateTicketScheduleEntry(AddOrUpdateTicketScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTicketScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateTicketScheduleEntryResponse> AddOrUpdateTicketScheduleEntryAsync(AddOrUpdateTicketScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTicketScheduleEntry", ReplyAction="*")]
        DeleteTicketScheduleEntryResponse DeleteTicketScheduleEntry(DeleteTicketScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTicketScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteTicketScheduleEntryResponse> DeleteTicketScheduleEntryAsync(DeleteTicketScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateActivityScheduleEntry", ReplyAction="*")]
        AddOrUpdateActivityScheduleEntryResponse AddOrUpdateActivityScheduleEntry(AddOrUpdateActivityScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateActivityScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateActivityScheduleEntryResponse> AddOrUpdateActivityScheduleEntryAsync(AddOrUpdateActivityScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteActivityScheduleEntry", ReplyAction="*")]
        DeleteActivityScheduleEntryResponse DeleteActivityScheduleEntry(DeleteActivityScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteActivityScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteActivityScheduleEntryResponse> DeleteActivityScheduleEntryAsync(DeleteActivityScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateMiscScheduleEntry", ReplyAction="*")]
        AddOrUpdateMiscScheduleEntryResponse AddOrUpdateMiscScheduleEntry(AddOrUpdateMiscScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateMiscScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateMiscScheduleEntryResponse> AddOrUpdateMiscScheduleEntryAsync(AddOrUpdateMiscScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteMiscScheduleEntry", ReplyAction="*")]
        DeleteMiscScheduleEntryResponse DeleteMiscScheduleEntry(DeleteMiscScheduleEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteMiscScheduleEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteMiscScheduleEntryResponse> DeleteMiscScheduleEntryAsync(DeleteMiscScheduleEntryRequest request);
    }
}
