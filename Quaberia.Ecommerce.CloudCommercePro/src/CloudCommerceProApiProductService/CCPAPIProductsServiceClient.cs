/*
 * Acts as a client-side proxy for the ICCPAPIProductsService contract: each public method hands
 * its request object to the channel supplied by ClientBase and returns the reply exactly as it
 * arrives, with no checking, retrying or conversion in between. Most operations come in pairs, a
 * blocking form and a Task-returning form, and the two share one request type and one response
 * type. Three operations (GetData, GetDataUsingDataContract and TestCredentials) take two steps: a
 * public overload packs the argument into a request wrapper, then calls an explicit interface
 * member that talks to the channel. The blocking overloads of those three also unwrap the single
 * result field. Every call on one instance goes through the same base-owned channel, so the
 * instance must be built with usable endpoint settings before the first call. The channel's state
 * (open, faulted or closed) affects all methods alike.
 */
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService {
    /// <summary>
    /// Inherits the channel factory, the channel and the open/close lifecycle from
    /// ClientBase&lt;ICCPAPIProductsService&gt;. It also implements that interface itself, so an
    /// instance can be passed anywhere the contract type is expected. DebuggerStepThrough makes the
    /// debugger step over these one-line forwarders rather than into them, so stepping from a
    /// caller lands straight back in the caller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CCPAPIProductsServiceClient : System.ServiceModel.ClientBase<ICCPAPIProductsService>, ICCPAPIProductsService {
        
        /// <summary>
        /// The body is empty; all setup happens in the base constructor. That constructor looks up
        /// the endpoint for this contract in the application configuration, and it fails if it
        /// finds no matching endpoint or more than one.
        /// </summary>
        public CCPAPIProductsServiceClient() {
        }
        
        /// <summary>
        /// Picks one named endpoint element from configuration. Use this when several endpoints are
        /// configured for the contract and the parameterless constructor cannot choose between
        /// them. A name that matches no element makes the base constructor throw.
        /// </summary>
        public CCPAPIProductsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes the binding and behaviours from the named configuration element but replaces its
        /// address with this string. The string is turned into an EndpointAddress, so it must be a
        /// well-formed absolute URI or construction fails.
        /// </summary>
        public CCPAPIProductsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, except that the caller supplies a ready EndpointAddress.
        /// That object can carry more than a URI, such as an identity or address headers, which a
        /// plain string cannot express.
        /// </summary>
        public CCPAPIProductsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration file: binding and address both come from code. Settings such as
        /// timeouts or message size limits therefore have to be placed on the Binding before it is
        /// passed in. The channel built from it then serves every call made on this instance.
        /// </summary>
        public CCPAPIProductsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Takes a RequestObjectOfInt32 wrapper rather than a bare int. Nothing here inspects the
        /// returned response object, so the caller decides what counts as success or failure.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseDetails GetWarehouses(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            // ClientBase creates the channel on first access to Channel and reuses it for later
            // calls on the same instance. If an earlier call left that channel faulted, this call
            // throws instead of reaching the service, and only a new client instance gets a
            // working channel again.
            return base.Channel.GetWarehouses(request);
        }
        
        /// <summary>
        /// Returns the channel's Task directly instead of awaiting it. Failures during the exchange
        /// therefore show up when the caller awaits the Task, not at this line.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseDetails> GetWarehousesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.GetWarehousesAsync(request);
        }
        
        /// <summary>
        /// Shares RequestObjectOfInt32 with GetWarehouses, getProductByID, getProductImages and
        /// deleteProductImage. Which entity the integer refers to is set by the operation invoked,
        /// not by the wrapper, so one built request object could be sent to any of them by mistake
        /// without a compile error.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBays(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.GetWarehouseBays(request);
        }
        
        /// <summary>
        /// Task form of GetWarehouseBays. It uses the same request and response types, so switching
        /// between blocking and async use needs no other change.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.GetWarehouseBaysAsync(request);
        }
        
        /// <summary>
        /// First of six operations that take
        /// RequestObjectOfAPIProductWarehouseBayStockMovementRequest: this one,
        /// GetWarehouseBaysForProduct, AddStockToBay, MoveStockToBay, RemoveStockFromBay and
        /// ReleaseMovementsForOrder. Because the request type is the same, only the method chosen
        /// decides what the service is asked to do.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockFromBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetActiveStockFromBay(request);
        }
        
        /// <summary>
        /// Async form. The Task completes with the same
        /// ResponseObjectOfListOfAPIProductWarehouseBayStockMovement that the blocking form
        /// returns.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockFromBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetActiveStockFromBayAsync(request);
        }
        
        /// <summary>
        /// Takes a RequestObjectOfListOfString, the same request type as GetStockLevelsBySKUList.
        /// The two reply types differ: this one returns stock movement records, while
        /// GetStockLevelsBySKUList returns stock level records.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockForProducts(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request) {
            return base.Channel.GetActiveStockForProducts(request);
        }
        
        /// <summary>
        /// Async form. The list inside the request is serialized as it stands when the call starts,
        /// so changes the caller makes to it afterwards should not be relied on to reach the
        /// service.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockForProductsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request) {
            return base.Channel.GetActiveStockForProductsAsync(request);
        }
        
        /// <summary>
        /// Uses the stock movement request type, but its reply is
        /// ResponseObjectOfListOfAPIWarehouseBay, the same reply type as GetWarehouseBays.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBaysForProduct(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetWarehouseBaysForProduct(request);
        }
        
        /// <summary>
        /// Async form of GetWarehouseBaysForProduct, forwarded to the channel unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysForProductAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetWarehouseBaysForProductAsync(request);
        }
        
        /// <summary>
        /// This class does no retry. If the call times out, this method cannot tell whether the
        /// service acted on the request, so sending the same request object again may repeat its
        /// effect.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement AddStockToBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.AddStockToBay(request);
        }
        
        /// <summary>
        /// Async form of AddStockToBay. The timeout caveat above applies equally when the awaited
        /// Task faults.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> AddStockToBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.AddStockToBayAsync(request);
        }
        
        /// <summary>
        /// Returns the same movement-list response type as AddStockToBay and GetActiveStockFromBay.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement MoveStockToBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.MoveStockToBay(request);
        }
        
        /// <summary>
        /// Async form of MoveStockToBay.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> MoveStockToBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.MoveStockToBayAsync(request);
        }
        
        /// <summary>
        /// One of the two bay operations that reply with ResponseObjectOfBoolean rather than a
        /// list. The other is ReleaseMovementsForOrder.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean RemoveStockFromBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.RemoveStockFromBay(request);
        }
        
        /// <summary>
        /// Async form of RemoveStockFromBay.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> RemoveStockFromBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.RemoveStockFromBayAsync(request);
        }
        
        /// <summary>
        /// Takes the same stock movement request type as the bay operations above and replies with
        /// ResponseObjectOfBoolean.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean ReleaseMovementsForOrder(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.ReleaseMovementsForOrder(request);
        }
        
        /// <summary>
        /// Async form of ReleaseMovementsForOrder.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> ReleaseMovementsForOrderAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.ReleaseMovementsForOrderAsync(request);
        }
        
        /// <summary>
        /// Explicit implementation of the interface member. It is marked Advanced so that editors
        /// hide it from ordinary completion. It passes the GetDataRequest wrapper to the channel
        /// and returns the GetDataResponse wrapper unopened. The public GetData(int) overload
        /// reaches it through an interface cast.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService.GetData(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest request) {
            // The wrapper goes to the channel as received; its value field holds whatever the
            // public overload placed there.
            return base.Channel.GetData(request);
        }
        
        /// <summary>
        /// Example: GetData(5) creates a GetDataRequest, sets its value field to 5, sends it
        /// through the explicit member above, and returns the GetDataResult string taken from the
        /// reply.
        /// </summary>
        public string GetData(int value) {
            // A new wrapper is created on every call, so separate calls never share request state
            // through it.
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest();
            inValue.value = value;
            // An explicit interface implementation can only be called through an interface-typed
            // reference, which is why this is cast to ICCPAPIProductsService. No public overload
            // here accepts a GetDataRequest.
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService)(this)).GetData(inValue);
            // If the channel hands back a null response object, this dereference throws
            // NullReferenceException. A null GetDataResult inside a non-null response is simply
            // returned as null.
            return retVal.GetDataResult;
        }
        
        /// <summary>
        /// Async twin of the explicit GetData member. It is hidden from ordinary completion in the
        /// same way and forwards the wrapper untouched.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService.GetDataAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest request) {
            return base.Channel.GetDataAsync(request);
        }
        
        /// <summary>
        /// Unlike GetData(int), this returns the whole GetDataResponse rather than the string, so
        /// after awaiting the caller must read GetDataResult itself.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataResponse> GetDataAsync(int value) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest();
            inValue.value = value;
            // The cast is needed for the same reason as in GetData(int): it is the only way to
            // reach the explicit async member.
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService)(this)).GetDataAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member that exchanges the GetDataUsingDataContractRequest and
        /// GetDataUsingDataContractResponse wrappers with the channel. Callers normally go through
        /// the CompositeType overloads below instead.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService.GetDataUsingDataContract(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest request) {
            // Passes the wrapper through with its composite field as set by the public overload.
            return base.Channel.GetDataUsingDataContract(request);
        }
        
        /// <summary>
        /// Sends the given CompositeType inside a wrapper and returns the CompositeType found in
        /// the reply. The reply is deserialized from the message, so the result is a separate
        /// object from the argument, and changing one does not affect the other.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.CompositeType GetDataUsingDataContract(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.CompositeType composite) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest();
            // A null composite is placed in the wrapper as null; this code makes no check before
            // sending.
            inValue.composite = composite;
            // Routed through the interface cast so that the explicit member at the top of this
            // group handles the channel call.
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService)(this)).GetDataUsingDataContract(inValue);
            // Unwraps the result. A null response object would throw here, as in GetData(int).
            return retVal.GetDataUsingDataContractResult;
        }
        
        /// <summary>
        /// Async explicit member. It returns the channel's Task of the response wrapper without
        /// awaiting it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService.GetDataUsingDataContractAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest request) {
            // Forwards the wrapper unchanged.
            return base.Channel.GetDataUsingDataContractAsync(request);
        }
        
        /// <summary>
        /// Like GetDataAsync(int), this returns the response wrapper rather than the CompositeType.
        /// Read GetDataUsingDataContractResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractResponse> GetDataUsingDataContractAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.CompositeType composite) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest();
            inValue.composite = composite;
            // The interface cast reaches the explicit async member above.
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService)(this)).GetDataUsingDataContractAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member exchanging the TestCredentialsRequest and TestCredentialsResponse
        /// wrappers with the channel. It is hidden from ordinary completion like the other explicit
        /// members.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService.TestCredentials(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest request) {
            // Forwards the wrapper; its request field carries the caller's RequestObjectOfstring.
            return base.Channel.TestCredentials(request);
        }
        
        /// <summary>
        /// Accepts RequestObjectOfstring and returns ResponseObjectOfboolean. These names differ
        /// only in letter case from RequestObjectOfString and ResponseObjectOfBoolean used by other
        /// members, and C# treats them as distinct types, so an object of one cannot be passed
        /// where the other is expected.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfboolean TestCredentials(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfstring request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest();
            // The caller's request object becomes the single field of the outgoing wrapper. No
            // copy or validation is made here.
            inValue.request = request;
            // Goes through the interface cast to the explicit member, like the other two wrapped
            // operations.
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService)(this)).TestCredentials(inValue);
            // Returns only TestCredentialsResult. Anything else the response wrapper carries is
            // dropped by this overload.
            return retVal.TestCredentialsResult;
        }
        
        /// <summary>
        /// Async explicit member for TestCredentials, forwarding the wrapper to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService.TestCredentialsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest request) {
            // Returns the channel's Task unchanged.
            return base.Channel.TestCredentialsAsync(request);
        }
        
        /// <summary>
        /// Returns the TestCredentialsResponse wrapper, not ResponseObjectOfboolean, so the
        /// blocking and async overloads hand back different types for the same operation.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsResponse> TestCredentialsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfstring request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest();
            inValue.request = request;
            // The interface cast selects the explicit async member above.
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ICCPAPIProductsService)(this)).TestCredentialsAsync(inValue);
        }
        
        /// <summary>
        /// Shares RequestObjectOfListOfString with GetActiveStockForProducts but replies with
        /// ResponseObjectOfListOfAPIProductStockLevel.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductStockLevel GetStockLevelsBySKUList(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request) {
            return base.Channel.GetStockLevelsBySKUList(request);
        }
        
        /// <summary>
        /// Async form of GetStockLevelsBySKUList.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductStockLevel> GetStockLevelsBySKUListAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request) {
            return base.Channel.GetStockLevelsBySKUListAsync(request);
        }
        
        /// <summary>
        /// Replies with ResponseObjectOfInt32 rather than a product object, unlike AddMultiPack,
        /// which replies with ResponseObjectOfAPIProduct.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 AddProduct(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.AddProduct(request);
        }
        
        /// <summary>
        /// Async form of AddProduct.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> AddProductAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.AddProductAsync(request);
        }
        
        /// <summary>
        /// Takes RequestObjectOfAPIAddMultiPackRequest, a request type used by no other member
        /// here.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct AddMultiPack(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIAddMultiPackRequest request) {
            return base.Channel.AddMultiPack(request);
        }
        
        /// <summary>
        /// Async form of AddMultiPack.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> AddMultiPackAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIAddMultiPackRequest request) {
            return base.Channel.AddMultiPackAsync(request);
        }
        
        /// <summary>
        /// Takes a whole RequestObjectOfAPIProduct and returns ResponseObjectOfAPIProduct, the same
        /// reply type as the lookup methods that follow.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct SetProductOptionValues(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.SetProductOptionValues(request);
        }
        
        /// <summary>
        /// Async form of SetProductOptionValues.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> SetProductOptionValuesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.SetProductOptionValuesAsync(request);
        }
        
        /// <summary>
        /// Each public method with the same signature as an ICCPAPIProductsService member
        /// implements that member implicitly. The lower-case names must therefore stay exactly as
        /// they are: renaming one breaks the interface implementation and stops the class
        /// compiling.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.getProductByID(request);
        }
        
        /// <summary>
        /// Async form of getProductByID.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.getProductByIDAsync(request);
        }
        
        /// <summary>
        /// The only member taking RequestObjectOfAPIProductGetProductListRequest. It replies with
        /// ResponseObjectOfAPIProductList, not a bare list.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProductList getProducts(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductGetProductListRequest request) {
            return base.Channel.getProducts(request);
        }
        
        /// <summary>
        /// Async form of getProducts.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProductList> getProductsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductGetProductListRequest request) {
            return base.Channel.getProductsAsync(request);
        }
        
        /// <summary>
        /// First of three lookups that take RequestObjectOfString and reply with
        /// ResponseObjectOfAPIProduct. The operation chosen, not the wrapper, decides how the
        /// string is matched.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByExternalProductId(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getProductByExternalProductId(request);
        }
        
        /// <summary>
        /// Async form of getProductByExternalProductId.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByExternalProductIdAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getProductByExternalProductIdAsync(request);
        }
        
        /// <summary>
        /// Same request and reply types as getProductByExternalProductId. Only the invoked
        /// operation differs.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByManufacturerSKU(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getProductByManufacturerSKU(request);
        }
        
        /// <summary>
        /// Async form of getProductByManufacturerSKU.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByManufacturerSKUAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getProductByManufacturerSKUAsync(request);
        }
        
        /// <summary>
        /// Third string-keyed lookup. It is independent of the additional-barcode members further
        /// down.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByBarcode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getProductByBarcode(request);
        }
        
        /// <summary>
        /// Async form of getProductByBarcode.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByBarcodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getProductByBarcodeAsync(request);
        }
        
        /// <summary>
        /// From here most single-field setters take a full RequestObjectOfAPIProduct, and the whole
        /// object is serialized and sent, with nothing limiting it to one field. Each setter is a
        /// separate round trip with no transaction spanning them here, so if a later call fails,
        /// earlier ones are not undone by this class.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setName(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setName(request);
        }
        
        /// <summary>
        /// Async form of setName.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setNameAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setNameAsync(request);
        }
        
        /// <summary>
        /// Same request and reply types as setName.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setDescription(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setDescription(request);
        }
        
        /// <summary>
        /// Async form of setDescription.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setDescriptionAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setDescriptionAsync(request);
        }
        
        /// <summary>
        /// Same shape as the other setters, replying with ResponseObjectOfBoolean.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setManufacturerSKU(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setManufacturerSKU(request);
        }
        
        /// <summary>
        /// Async form of setManufacturerSKU.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setManufacturerSKUAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setManufacturerSKUAsync(request);
        }
        
        /// <summary>
        /// Replies with ResponseObjectOfBoolean like the neighbouring setters.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setVatRateID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setVatRateID(request);
        }
        
        /// <summary>
        /// Async form of setVatRateID.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setVatRateIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setVatRateIDAsync(request);
        }
        
        /// <summary>
        /// Same request and reply types as the other product setters.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setPrice(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setPrice(request);
        }
        
        /// <summary>
        /// Async form of setPrice.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setPriceAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setPriceAsync(request);
        }
        
        /// <summary>
        /// Replies with ResponseObjectOfBoolean, while setAdditionalBarcodes just below replies
        /// with the product object.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setBarCode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setBarCode(request);
        }
        
        /// <summary>
        /// Async form of setBarCode.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setBarCodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setBarCodeAsync(request);
        }
        
        /// <summary>
        /// Unlike most setters, this replies with ResponseObjectOfAPIProduct rather than a Boolean
        /// wrapper.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct setAdditionalBarcodes(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setAdditionalBarcodes(request);
        }
        
        /// <summary>
        /// Async form of setAdditionalBarcodes.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> setAdditionalBarcodesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setAdditionalBarcodesAsync(request);
        }
        
        /// <summary>
        /// Takes its own RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest rather than a
        /// product wrapper, and replies with ResponseObjectOfAPIProduct.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct deleteAdditionalBarcode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request) {
            return base.Channel.deleteAdditionalBarcode(request);
        }
        
        /// <summary>
        /// Async form of deleteAdditionalBarcode.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> deleteAdditionalBarcodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request) {
            return base.Channel.deleteAdditionalBarcodeAsync(request);
        }
        
        /// <summary>
        /// Back to the common setter shape: RequestObjectOfAPIProduct in, ResponseObjectOfBoolean
        /// out.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setProductRangeID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setProductRangeID(request);
        }
        
        /// <summary>
        /// Async form of setProductRangeID.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setProductRangeIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setProductRangeIDAsync(request);
        }
        
        /// <summary>
        /// Same shape as the other Boolean-returning setters.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setPreOrder(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setPreOrder(request);
        }
        
        /// <summary>
        /// Async form of setPreOrder.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setPreOrderAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setPreOrderAsync(request);
        }
        
        /// <summary>
        /// Same shape as the other Boolean-returning setters.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setEndOfLine(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setEndOfLine(request);
        }
        
        /// <summary>
        /// Async form of setEndOfLine.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setEndOfLineAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setEndOfLineAsync(request);
        }
        
        /// <summary>
        /// setLength, setWidth and setHeight are three separate calls. Setting all dimensions takes
        /// three round trips, and a failure part-way leaves the earlier ones in effect.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setLength(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setLength(request);
        }
        
        /// <summary>
        /// Async form of setLength.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setLengthAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setLengthAsync(request);
        }
        
        /// <summary>
        /// Same shape as setLength.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setWidth(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setWidth(request);
        }
        
        /// <summary>
        /// Async form of setWidth.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setWidthAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setWidthAsync(request);
        }
        
        /// <summary>
        /// Same shape as setLength.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setHeight(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setHeight(request);
        }
        
        /// <summary>
        /// Async form of setHeight.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setHeightAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setHeightAsync(request);
        }
        
        /// <summary>
        /// Same shape as the other product setters.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setExternalProductId(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setExternalProductId(request);
        }
        
        /// <summary>
        /// Async form of setExternalProductId.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setExternalProductIdAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setExternalProductIdAsync(request);
        }
        
        /// <summary>
        /// First of three stock-level setters that share RequestObjectOfAPIProductStockTransaction
        /// with addStockTransaction and all reply with ResponseObjectOfInt32. They differ only in
        /// the operation invoked, so the caller fills whichever fields that operation reads.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 setStockLevel(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevel(request);
        }
        
        /// <summary>
        /// Async form of setStockLevel.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> setStockLevelAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelAsync(request);
        }
        
        /// <summary>
        /// Same request and reply types as setStockLevel.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 setStockLevelBySKU(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelBySKU(request);
        }
        
        /// <summary>
        /// Async form of setStockLevelBySKU.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> setStockLevelBySKUAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelBySKUAsync(request);
        }
        
        /// <summary>
        /// Same request and reply types as setStockLevel.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 setStockLevelByProductCode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelByProductCode(request);
        }
        
        /// <summary>
        /// Async form of setStockLevelByProductCode.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> setStockLevelByProductCodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelByProductCodeAsync(request);
        }
        
        /// <summary>
        /// Sends a whole RequestObjectOfAPIBulkUpdateStockRequest in one call. The reply type is
        /// the same ResponseObjectOfBoolean used by the single-field setters.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean BatchStockUpdates(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkUpdateStockRequest request) {
            return base.Channel.BatchStockUpdates(request);
        }
        
        /// <summary>
        /// Async form of BatchStockUpdates. A large batch is one message, so it is subject to the
        /// binding's message size and timeout limits as a whole.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> BatchStockUpdatesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkUpdateStockRequest request) {
            return base.Channel.BatchStockUpdatesAsync(request);
        }
        
        /// <summary>
        /// Bulk counterpart for supplier prices, with its own request type and a Boolean wrapper
        /// reply.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean BatchSupplierPriceUpdates(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkSupplierPriceUpdateRequest request) {
            return base.Channel.BatchSupplierPriceUpdates(request);
        }
        
        /// <summary>
        /// Async form of BatchSupplierPriceUpdates.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> BatchSupplierPriceUpdatesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkSupplierPriceUpdateRequest request) {
            return base.Channel.BatchSupplierPriceUpdatesAsync(request);
        }
        
        /// <summary>
        /// Same shape as the other product setters: RequestObjectOfAPIProduct in,
        /// ResponseObjectOfBoolean out.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setStatusID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setStatusID(request);
        }
        
        /// <summary>
        /// Async form of setStatusID.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setStatusIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request) {
            return base.Channel.setStatusIDAsync(request);
        }
        
        /// <summary>
        /// Shares the stock transaction request type and the Int32 reply type with the three
        /// setStockLevel operations.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 addStockTransaction(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.addStockTransaction(request);
        }
        
        /// <summary>
        /// Async form of addStockTransaction.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> addStockTransactionAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.addStockTransactionAsync(request);
        }
        
        /// <summary>
        /// Shares RequestObjectOfAPIProductImage with AddProductImageByUrl, but replies with
        /// ResponseObjectOfInt32 rather than the product object.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 AddProductImage(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImage(request);
        }
        
        /// <summary>
        /// Async form of AddProductImage.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> AddProductImageAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImageAsync(request);
        }
        
        /// <summary>
        /// Same request type as AddProductImage but replies with ResponseObjectOfAPIProduct.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct AddProductImageByUrl(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImageByUrl(request);
        }
        
        /// <summary>
        /// Async form of AddProductImageByUrl.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> AddProductImageByUrlAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImageByUrlAsync(request);
        }
        
        /// <summary>
        /// Takes the same RequestObjectOfInt32 as deleteProductImage. Only the operation chosen
        /// separates a read from a delete.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductImage getProductImages(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.getProductImages(request);
        }
        
        /// <summary>
        /// Async form of getProductImages.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductImage> getProductImagesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.getProductImagesAsync(request);
        }
        
        /// <summary>
        /// Replies with ResponseObjectOfAPIProduct even though the request is only an integer
        /// wrapper.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct deleteProductImage(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.deleteProductImage(request);
        }
        
        /// <summary>
        /// Async form of deleteProductImage.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> deleteProductImageAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request) {
            return base.Channel.deleteProductImageAsync(request);
        }
        
        /// <summary>
        /// Single-link form. AddSalesChannelLinks below takes a list and replies with a list of
        /// products.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct AddSalesChannelLink(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSalesChannelLink request) {
            return base.Channel.AddSalesChannelLink(request);
        }
        
        /// <summary>
        /// Async form of AddSalesChannelLink.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> AddSalesChannelLinkAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSalesChannelLink request) {
            return base.Channel.AddSalesChannelLinkAsync(request);
        }
        
        /// <summary>
        /// Sends all links in one message and replies with ResponseObjectOfListOfAPIProduct, so
        /// many links cost one round trip instead of one per link.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProduct AddSalesChannelLinks(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfAPIProductSalesChannelLink request) {
            return base.Channel.AddSalesChannelLinks(request);
        }
        
        /// <summary>
        /// Async form of AddSalesChannelLinks.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProduct> AddSalesChannelLinksAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfAPIProductSalesChannelLink request) {
            return base.Channel.AddSalesChannelLinksAsync(request);
        }
        
        /// <summary>
        /// Takes the same RequestObjectOfString as the string-keyed product lookups but replies
        /// with ResponseObjectOfListOfAPISalesChannel.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPISalesChannel getActiveSalesChannels(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getActiveSalesChannels(request);
        }
        
        /// <summary>
        /// Async form of getActiveSalesChannels.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPISalesChannel> getActiveSalesChannelsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request) {
            return base.Channel.getActiveSalesChannelsAsync(request);
        }
        
        /// <summary>
        /// The only member whose reply is ResponseObjectOfDecimal. It takes
        /// RequestObjectOfAPIProductSupplierLink.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfDecimal setSupplierCost(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSupplierLink request) {
            return base.Channel.setSupplierCost(request);
        }
        
        /// <summary>
        /// Async form of setSupplierCost.
        /// </summary>
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfDecimal> setSupplierCostAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSupplierLink request) {
            return base.Channel.setSupplierCostAsync(request);
        }
        
        /// <summary>
        /// Takes RequestObjectOfAPISetShoBarCodeRequest, whose name differs from the method name;
        /// it must be used exactly as declared.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct SetShopBarCode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPISetShoBarCodeRequest request) {
            return base.Channel.SetShopBarCode(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> SetShopBarCodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPISetShoBarCodeRequest request) {
            // Last forwarder. Like every other one here, it returns the channel's Task without
            // awaiting or inspecting it.
            return base.Channel.SetShopBarCodeAsync(request);
        }
    }
}
