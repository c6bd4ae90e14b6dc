namespace DorteRen.ActivityApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ActivityApiService.ActivityApiSoap")]
    public interface ActivityApiSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetActivity", ReplyAction="*")]
        GetActivityResponse GetActivity(GetActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<GetActivityResponse> GetActivityAsync(GetActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadActivity", ReplyAction="*")]
        LoadActivityResponse LoadActivity(LoadActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadActivityResponse> LoadActivityAsync(LoadActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddActivity", ReplyAction="*")]
        AddActivityResponse AddActivity(AddActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<AddActivityResponse> AddActivityAsync(AddActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateActivity", ReplyAction="*")]
        UpdateActivityResponse UpdateActivity(UpdateActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateActivityResponse> UpdateActivityAsync(UpdateActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateActivity", ReplyAction="*")]
        AddOrUpdateActivityResponse AddOrUpdateActivity(AddOrUpdateActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateActivityResponse> AddOrUpdateActivityAsync(AddOrUpdateActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteActivity", ReplyAction="*")]
        DeleteActivityResponse DeleteActivity(DeleteActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteActivityResponse> DeleteActivityAsync(DeleteActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindActivities", ReplyAction="*")]
        FindActivitiesResponse FindActivities(FindActivitiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindActivities", ReplyAction="*")]
        System.Threading.Tasks.Task<FindActivitiesResponse> FindActivitiesAsync(FindActivitiesRequest request);
    }
}
