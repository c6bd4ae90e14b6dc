namespace DorteRen.TimeEntryApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="TimeEntryApiService.TimeEntryApiSoap")]
    public interface TimeEntryApiSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTimeEntry", ReplyAction="*")]
        GetTimeEntryResponse GetTimeEntry(GetTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTimeEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTimeEntryResponse> GetTimeEntryAsync(GetTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadTimeEntry", ReplyAction="*")]
        LoadTimeEntryResponse LoadTimeEntry(LoadTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadTimeEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadTimeEntryResponse> LoadTimeEntryAsync(LoadTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddTimeEntry", ReplyAction="*")]
        AddTimeEntryResponse AddTimeEntry(AddTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddTimeEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<AddTimeEntryResponse> AddTimeEntryAsync(AddTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateTimeEntry", ReplyAction="*")]
        UpdateTimeEntryResponse UpdateTimeEntry(UpdateTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateTimeEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateTimeEntryResponse> UpdateTimeEntryAsync(UpdateTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTimeEntry", ReplyAction="*")]
        AddOrUpdateTimeEntryResponse AddOrUpdateTimeEntry(AddOrUpdateTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTimeEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateTimeEntryResponse> AddOrUpdateTimeEntryAsync(AddOrUpdateTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTimeEntry", ReplyAction="*")]
        DeleteTimeEntryResponse DeleteTimeEntry(DeleteTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTimeEntry", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteTimeEntryResponse> DeleteTimeEntryAsync(DeleteTimeEntryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindTimeEntries", ReplyAction="*")]
        FindTimeEntriesResponse FindTimeEntries(FindTimeEntriesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindTimeEntries", ReplyAction="*")]
        System.Threading.Tasks.Task<FindTimeEntriesResponse> FindTimeEntriesAsync(FindTimeEntriesRequest request);
    }
}
