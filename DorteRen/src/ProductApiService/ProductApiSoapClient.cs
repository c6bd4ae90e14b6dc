namespace DorteRen.ProductApiService {



    [System.Diagnostics.DebuggerStepThrough()]

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]

    public class ProductApiSoapClient : System.ServiceModel.ClientBase<ProductApiSoap>, ProductApiSoap {

        public ProductApiSoapClient() {

        }

        public ProductApiSoapClient(string endpointConfigurationName) : 

                base(endpointConfigurationName) {

        }

        public ProductApiSoapClient(string endpointConfigurationName, string remoteAddress) : 

                base(endpointConfigurationName, remoteAddress) {

        }

        public ProductApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 

                base(endpointConfigurationName, remoteAddress) {

        }

        public ProductApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 

                base(binding, remoteAddress) {

        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        GetProductResponse ProductApiSoap.GetProduct(GetProductRequest request) {

            return base.Channel.GetProduct(request);

        }

        

        public Product GetProduct(ApiCredentials credentials, int id) {

            GetProductRequest inValue = new GetProductRequest();

            inValue.Body = new GetProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.id = id;

            GetProductResponse retVal = ((ProductApiSoap)(this)).GetProduct(inValue);

            return retVal.Body.GetProductResult;

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<GetProductResponse> ProductApiSoap.GetProductAsync(GetProductRequest request) {

            return base.Channel.GetProductAsync(request);

        }

        

        public System.Threading.Tasks.Task<GetProductResponse> GetProductAsync(ApiCredentials credentials, int id) {

            GetProductRequest inValue = new GetProductRequest();

            inValue.Body = new GetProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.id = id;

            return ((ProductApiSoap)(this)).GetProductAsync(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        LoadProductResponse ProductApiSoap.LoadProduct(LoadProductRequest request) {

            return base.Channel.LoadProduct(request);

        }

        

        public Product LoadProduct(ApiCredentials credentials, int id) {

            LoadProductRequest inValue = new LoadProductRequest();

            inValue.Body = new LoadProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.id = id;

            LoadProductResponse retVal = ((ProductApiSoap)(this)).LoadProduct(inValue);

            return retVal.Body.LoadProductResult;

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<LoadProductResponse> ProductApiSoap.LoadProductAsync(LoadProductRequest request) {

            return base.Channel.LoadProductAsync(request);

        }

        

        public System.Threading.Tasks.Task<LoadProductResponse> LoadProductAsync(ApiCredentials credentials, int id) {

            LoadProductRequest inValue = new LoadProductRequest();

            inValue.Body = new LoadProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.id = id;

            return ((ProductApiSoap)(this)).LoadProductAsync(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        AddProductResponse ProductApiSoap.AddProduct(AddProductRequest request) {

            return base.Channel.AddProduct(request);

        }

        

        public Product AddProduct(ApiCredentials credentials, Product product) {

            AddProductRequest inValue = new AddProductRequest();

            inValue.Body = new AddProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.product = product;

            AddProductResponse retVal = ((ProductApiSoap)(this)).AddProduct(inValue);

            return retVal.Body.AddProductResult;

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<AddProductResponse> ProductApiSoap.AddProductAsync(AddProductRequest request) {

            return base.Channel.AddProductAsync(request);

        }

        

        public System.Threading.Tasks.Task<AddProductResponse> AddProductAsync(ApiCredentials credentials, Product product) {

            AddProductRequest inValue = new AddProductRequest();

            inValue.Body = new AddProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.product = product;

            return ((ProductApiSoap)(this)).AddProductAsync(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        UpdateProductResponse ProductApiSoap.UpdateProduct(UpdateProductRequest request) {

            return base.Channel.UpdateProduct(request);

        }

        

        public Product UpdateProduct(ApiCredentials credentials, Product product) {

            UpdateProductRequest inValue = new UpdateProductRequest();

            inValue.Body = new UpdateProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.product = product;

            UpdateProductResponse retVal = ((ProductApiSoap)(this)).UpdateProduct(inValue);

            return retVal.Body.UpdateProductResult;

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<UpdateProductResponse> ProductApiSoap.UpdateProductAsync(UpdateProductRequest request) {

            return base.Channel.UpdateProductAsync(request);

        }

        

        public System.Threading.Tasks.Task<UpdateProductResponse> UpdateProductAsync(ApiCredentials credentials, Product product) {

            UpdateProductRequest inValue = new UpdateProductRequest();

            inValue.Body = new UpdateProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.product = product;

            return ((ProductApiSoap)(this)).UpdateProductAsync(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        AddOrUpdateProductResponse ProductApiSoap.AddOrUpdateProduct(AddOrUpdateProductRequest request) {

            return base.Channel.AddOrUpdateProduct(request);

        }

        

        public Product AddOrUpdateProduct(ApiCredentials credentials, Product product) {

            AddOrUpdateProductRequest inValue = new AddOrUpdateProductRequest();

            inValue.Body = new AddOrUpdateProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.product = product;

            AddOrUpdateProductResponse retVal = ((ProductApiSoap)(this)).AddOrUpdateProduct(inValue);

            return retVal.Body.AddOrUpdateProductResult;

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<AddOrUpdateProductResponse> ProductApiSoap.AddOrUpdateProductAsync(AddOrUpdateProductRequest request) {

            return base.Channel.AddOrUpdateProductAsync(request);

        }

        

        public System.Threading.Tasks.Task<AddOrUpdateProductResponse> AddOrUpdateProductAsync(ApiCredentials credentials, Product product) {

            AddOrUpdateProductRequest inValue = new AddOrUpdateProductRequest();

            inValue.Body = new AddOrUpdateProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.product = product;

            return ((ProductApiSoap)(this)).AddOrUpdateProductAsync(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        DeleteProductResponse ProductApiSoap.DeleteProduct(DeleteProductRequest request) {

            return base.Channel.DeleteProduct(request);

        }

        

        public void DeleteProduct(ApiCredentials credentials, int id) {

            DeleteProductRequest inValue = new DeleteProductRequest();

            inValue.Body = new DeleteProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.id = id;

            ((ProductApiSoap)(this)).DeleteProduct(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<DeleteProductResponse> ProductApiSoap.DeleteProductAsync(DeleteProductRequest request) {

            return base.Channel.DeleteProductAsync(request);

        }

        

        public System.Threading.Tasks.Task<DeleteProductResponse> DeleteProductAsync(ApiCredentials credentials, int id) {

            DeleteProductRequest inValue = new DeleteProductRequest();

            inValue.Body = new DeleteProductRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.id = id;

            return ((ProductApiSoap)(this)).DeleteProductAsync(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        FindProductsResponse ProductApiSoap.FindProducts(FindProductsRequest request) {

            return base.Channel.FindProducts(request);

        }

        

        public System.Collections.Generic.List<ProductFindResult> FindProducts(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, ArrayOfString returnFields) {

            FindProductsRequest inValue = new FindProductsRequest();

            inValue.Body = new FindProductsRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.conditions = conditions;

            inValue.Body.orderBy = orderBy;

            inValue.Body.limit = limit;

            inValue.Body.skip = skip;

            inValue.Body.returnFields = returnFields;

            FindProductsResponse retVal = ((ProductApiSoap)(this)).FindProducts(inValue);

            return retVal.Body.FindProductsResult;

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<FindProductsResponse> ProductApiSoap.FindProductsAsync(FindProductsRequest request) {

            return base.Channel.FindProductsAsync(request);

        }

        

        public System.Threading.Tasks.Task<FindProductsResponse> FindProductsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, ArrayOfString returnFields) {

            FindProductsRequest inValue = new FindProductsRequest();

            inValue.Body = new FindProductsRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.conditions = conditions;

            inValue.Body.orderBy = orderBy;

            inValue.Body.limit = limit;

            inValue.Body.skip = skip;

            inValue.Body.returnFields = returnFields;

            return ((ProductApiSoap)(this)).FindProductsAsync(inValue);

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        GetQuantityOnHandResponse ProductApiSoap.GetQuantityOnHand(GetQuantityOnHandRequest request) {

            return base.Channel.GetQuantityOnHand(request);

        }

        

        public int GetQuantityOnHand(ApiCredentials credentials, ProductQuantityOnHand productQuantityOnHand) {

            GetQuantityOnHandRequest inValue = new GetQuantityOnHandRequest();

            inValue.Body = new GetQuantityOnHandRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.productQuantityOnHand = productQuantityOnHand;

            GetQuantityOnHandResponse retVal = ((ProductApiSoap)(this)).GetQuantityOnHand(inValue);

            return retVal.Body.GetQuantityOnHandResult;

        }

        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]

        System.Threading.Tasks.Task<GetQuantityOnHandResponse> ProductApiSoap.GetQuantityOnHandAsync(GetQuantityOnHandRequest request) {

            return base.Channel.GetQuantityOnHandAsync(request);

        }

        

        public System.Threading.Tasks.Task<GetQuantityOnHandResponse> GetQuantityOnHandAsync(ApiCredentials credentials, ProductQuantityOnHand productQuantityOnHand) {

            GetQuantityOnHandRequest inValue = new GetQuantityOnHandRequest();

            inValue.Body = new GetQuantityOnHandRequestBody();

            inValue.Body.credentials = credentials;

            inValue.Body.productQuantityOnHand = productQuantityOnHand;

            return ((ProductApiSoap)(this)).GetQuantityOnHandAsync(inValue);

        }

    }

}
