namespace Quaberia.Ecommerce.ChannelAdvisor.CA_Order {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OrderServiceSoap", Namespace="http://api.channeladvisor.com/webservices/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderLineItemBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Order))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressInfo))]
    public class OrderService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private APICredentials aPICredentialsValueField;
        
        private System.Threading.SendOrPostCallback SetOrdersExportStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitOrderRefundOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSellerOrderIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSellerOrderItemIDListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOrderRefundHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOrderListOperationCompleted;
        
        private System.Threading.SendOrPostCallback OrderMergeOperationCompleted;
        
        private System.Threading.SendOrPostCallback OrderSplitOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOrderListOperationCompleted;
        
        private System.Threading.SendOrPostCallback PingOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public OrderService() {
            this.Url = global::Quaberia.Ecommerce.ChannelAdvisor.Properties.Settings.Default.Quaberia_Ecommerce_ChannelAdvisor_CA_Order_OrderService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public APICredentials APICredentialsValue {
            get {
                return this.aPICredentialsValueField;
            }
            set {
                this.aPICredentialsValueField = value;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event SetOrdersExportStatusCompletedEventHandler SetOrdersExportStatusCompleted;
        
        /// <remarks/>
        public event SubmitOrderRefundCompletedEventHandler SubmitOrderRefundCompleted;
        
        /// <remarks/>
        public event SetSellerOrderIDCompletedEventHandler SetSellerOrderIDCompleted;
        
        /// <remarks/>
        public event SetSellerOrderItemIDListCompletedEventHandler SetSellerOrderItemIDListCompleted;
        
        /// <remarks/>
        public event GetOrderRefundHistoryCompletedEventHandler GetOrderRefundHistoryCompleted;
        
        /// <remarks/>
        public event UpdateOrderListCompletedEventHandler UpdateOrderListCompleted;
        
        /// <remarks/>
        public event OrderMergeCompletedEventHandler OrderMergeCompleted;
        
        /// <remarks/>
        public event OrderSplitCompletedEventHandler OrderSplitCompleted;
        
        /// <remarks/>
        public event SubmitOrderCompletedEventHandler SubmitOrderCompleted;
        
        /// <remarks/>
        public event GetOrderListCompletedEventHandler GetOrderListCompleted;
        
        /// <remarks/>
        public event PingCompletedEventHandler PingCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/SetOrdersExportStatus", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfArrayOfSetExportStatusResponse SetOrdersExportStatus([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, int[] orderIDList, string[] clientOrderIdentifierList, bool markAsExported) {
            object[] results = this.Invoke("SetOrdersExportStatus", new object[] {
                        accountID,
                        orderIDList,
                        clientOrderIdentifierList,
                        markAsExported});
            return ((APIResultOfArrayOfSetExportStatusResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SetOrdersExportStatusAsync(string accountID, int[] orderIDList, string[] clientOrderIdentifierList, bool markAsExported) {
            this.SetOrdersExportStatusAsync(accountID, orderIDList, clientOrderIdentifierList, markAsExported, null);
        }
        
        /// <remarks/>
        public void SetOrdersExportStatusAsync(string accountID, int[] orderIDList, string[] clientOrderIdentifierList, bool markAsExported, object userState) {
            if ((this.SetOrdersExportStatusOperationCompleted == null)) {
                this.SetOrdersExportStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetOrdersExportStatusOperationCompleted);
            }
            this.InvokeAsync("SetOrdersExportStatus", new object[] {
                        accountID,
                        orderIDList,
                        clientOrderIdentifierList,
                        markAsExported}, this.SetOrdersExportStatusOperationCompleted, userState);
        }
        
        private void OnSetOrdersExportStatusOperationCompleted(object arg) {
            if ((this.SetOrdersExportStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetOrdersExportStatusCompleted(this, new SetOrdersExportStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/SubmitOrderRefund", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfRefundOrderResponse SubmitOrderRefund([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] RefundOrderRequest request) {
            object[] results = this.Invoke("SubmitOrderRefund", new object[] {
                        accountID,
                        request});
            return ((APIResultOfRefundOrderResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SubmitOrderRefundAsync(string accountID, RefundOrderRequest request) {
            this.SubmitOrderRefundAsync(accountID, request, null);
        }
        
        /// <remarks/>
        public void SubmitOrderRefundAsync(string accountID, RefundOrderRequest request, object userState) {
            if ((this.SubmitOrderRefundOperationCompleted == null)) {
                this.SubmitOrderRefundOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitOrderRefundOperationCompleted);
            }
            this.InvokeAsync("SubmitOrderRefund", new object[] {
                        accountID,
                        request}, this.SubmitOrderRefundOperationCompleted, userState);
        }
        
        private void OnSubmitOrderRefundOperationCompleted(object arg) {
            if ((this.SubmitOrderRefundCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubmitOrderRefundCompleted(this, new SubmitOrderRefundCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/SetSellerOrderID", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfArrayOfInt32 SetSellerOrderID([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, int[] orderIDList, string[] sellerOrderIDList) {
            object[] results = this.Invoke("SetSellerOrderID", new object[] {
                        accountID,
                        orderIDList,
                        sellerOrderIDList});
            return ((APIResultOfArrayOfInt32)(results[0]));
        }
        
        /// <remarks/>
        public void SetSellerOrderIDAsync(string accountID, int[] orderIDList, string[] sellerOrderIDList) {
            this.SetSellerOrderIDAsync(accountID, orderIDList, sellerOrderIDList, null);
        }
        
        /// <remarks/>
        public void SetSellerOrderIDAsync(string accountID, int[] orderIDList, string[] sellerOrderIDList, object userState) {
            if ((this.SetSellerOrderIDOperationCompleted == null)) {
                this.SetSellerOrderIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSellerOrderIDOperationCompleted);
            }
            this.InvokeAsync("SetSellerOrderID", new object[] {
                        accountID,
                        orderIDList,
                        sellerOrderIDList}, this.SetSellerOrderIDOperationCompleted, userState);
        }
        
        private void OnSetSellerOrderIDOperationCompleted(object arg) {
            if ((this.SetSellerOrderIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSellerOrderIDCompleted(this, new SetSellerOrderIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/SetSellerOrderItemIDList", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfArrayOfBoolean SetSellerOrderItemIDList([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, int orderID, int[] lineItemIDList, string[] sellerOrderItemIDList) {
            object[] results = this.Invoke("SetSellerOrderItemIDList", new object[] {
                        accountID,
                        orderID,
                        lineItemIDList,
                        sellerOrderItemIDList});
            return ((APIResultOfArrayOfBoolean)(results[0]));
        }
        
        /// <remarks/>
        public void SetSellerOrderItemIDListAsync(string accountID, int orderID, int[] lineItemIDList, string[] sellerOrderItemIDList) {
            this.SetSellerOrderItemIDListAsync(accountID, orderID, lineItemIDList, sellerOrderItemIDList, null);
        }
        
        /// <remarks/>
        public void SetSellerOrderItemIDListAsync(string accountID, int orderID, int[] lineItemIDList, string[] sellerOrderItemIDList, object userState) {
            if ((this.SetSellerOrderItemIDListOperationCompleted == null)) {
                this.SetSellerOrderItemIDListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSellerOrderItemIDListOperationCompleted);
            }
            this.InvokeAsync("SetSellerOrderItemIDList", new object[] {
                        accountID,
                        orderID,
                        lineItemIDList,
                        sellerOrderItemIDList}, this.SetSellerOrderItemIDListOperationCompleted, userState);
        }
        
        private void OnSetSellerOrderItemIDListOperationCompleted(object arg) {
            if ((this.SetSellerOrderItemIDListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSellerOrderItemIDListCompleted(this, new SetSellerOrderItemIDListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/GetOrderRefundHistory", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfOrderRefundHistoryResponse GetOrderRefundHistory([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, int orderID) {
            object[] results = this.Invoke("GetOrderRefundHistory", new object[] {
                        accountID,
                        orderID});
            return ((APIResultOfOrderRefundHistoryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetOrderRefundHistoryAsync(string accountID, int orderID) {
            this.GetOrderRefundHistoryAsync(accountID, orderID, null);
        }
        
        /// <remarks/>
        public void GetOrderRefundHistoryAsync(string accountID, int orderID, object userState) {
            if ((this.GetOrderRefundHistoryOperationCompleted == null)) {
                this.GetOrderRefundHistoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOrderRefundHistoryOperationCompleted);
            }
            this.InvokeAsync("GetOrderRefundHistory", new object[] {
                        accountID,
                        orderID}, this.GetOrderRefundHistoryOperationCompleted, userState);
        }
        
        private void OnGetOrderRefundHistoryOperationCompleted(object arg) {
            if ((this.GetOrderRefundHistoryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOrderRefundHistoryCompleted(this, new GetOrderRefundHistoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/UpdateOrderList", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfArrayOfOrderUpdateResponse UpdateOrderList([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, OrderUpdateSubmit[] updateOrderSubmitList) {
            object[] results = this.Invoke("UpdateOrderList", new object[] {
                        accountID,
                        updateOrderSubmitList});
            return ((APIResultOfArrayOfOrderUpdateResponse)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateOrderListAsync(string accountID, OrderUpdateSubmit[] updateOrderSubmitList) {
            this.UpdateOrderListAsync(accountID, updateOrderSubmitList, null);
        }
        
        /// <remarks/>
        public void UpdateOrderListAsync(string accountID, OrderUpdateSubmit[] updateOrderSubmitList, object userState) {
            if ((this.UpdateOrderListOperationCompleted == null)) {
                this.UpdateOrderListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOrderListOperationCompleted);
            }
            this.InvokeAsync("UpdateOrderList", new object[] {
                        accountID,
                        updateOrderSubmitList}, this.UpdateOrderListOperationCompleted, userState);
        }
        
        private void OnUpdateOrderListOperationCompleted(object arg) {
            if ((this.UpdateOrderListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateOrderListCompleted(this, new UpdateOrderListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/OrderMerge", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfBoolean OrderMerge([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, int primaryOrderID, int[] orderIDMergeList) {
            object[] results = this.Invoke("OrderMerge", new object[] {
                        accountID,
                        primaryOrderID,
                        orderIDMergeList});
            return ((APIResultOfBoolean)(results[0]));
        }
        
        /// <remarks/>
        public void OrderMergeAsync(string accountID, int primaryOrderID, int[] orderIDMergeList) {
            this.OrderMergeAsync(accountID, primaryOrderID, orderIDMergeList, null);
        }
        
        /// <remarks/>
        public void OrderMergeAsync(string accountID, int primaryOrderID, int[] orderIDMergeList, object userState) {
            if ((this.OrderMergeOperationCompleted == null)) {
                this.OrderMergeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOrderMergeOperationCompleted);
            }
            this.InvokeAsync("OrderMerge", new object[] {
                        accountID,
                        primaryOrderID,
                        orderIDMergeList}, this.OrderMergeOperationCompleted, userState);
        }
        
        private void OnOrderMergeOperationCompleted(object arg) {
            if ((this.OrderMergeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OrderMergeCompleted(this, new OrderMergeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/OrderSplit", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfBoolean OrderSplit([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, int orderID, int[] lineItemIDList) {
            object[] results = this.Invoke("OrderSplit", new object[] {
                        accountID,
                        orderID,
                        lineItemIDList});
            return ((APIResultOfBoolean)(results[0]));
        }
        
        /// <remarks/>
        public void OrderSplitAsync(string accountID, int orderID, int[] lineItemIDList) {
            this.OrderSplitAsync(accountID, orderID, lineItemIDList, null);
        }
        
        /// <remarks/>
        public void OrderSplitAsync(string accountID, int orderID, int[] lineItemIDList, object userState) {
            if ((this.OrderSplitOperationCompleted == null)) {
                this.OrderSplitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOrderSplitOperationCompleted);
            }
            this.InvokeAsync("OrderSplit", new object[] {
                        accountID,
                        orderID,
                        lineItemIDList}, this.OrderSplitOperationCompleted, userState);
        }
        
        private void OnOrderSplitOperationCompleted(object arg) {
            if ((this.OrderSplitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OrderSplitCompleted(this, new OrderSplitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/SubmitOrder", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfInt32 SubmitOrder([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] OrderSubmit order) {
            object[] results = this.Invoke("SubmitOrder", new object[] {
                        accountID,
                        order});
            return ((APIResultOfInt32)(results[0]));
        }
        
        /// <remarks/>
        public void SubmitOrderAsync(string accountID, OrderSubmit order) {
            this.SubmitOrderAsync(accountID, order, null);
        }
        
        /// <remarks/>
        public void SubmitOrderAsync(string accountID, OrderSubmit order, object userState) {
            if ((this.SubmitOrderOperationCompleted == null)) {
                this.SubmitOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitOrderOperationCompleted);
            }
            this.InvokeAsync("SubmitOrder", new object[] {
                        accountID,
                        order}, this.SubmitOrderOperationCompleted, userState);
        }
        
        private void OnSubmitOrderOperationCompleted(object arg) {
            if ((this.SubmitOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubmitOrderCompleted(this, new SubmitOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/GetOrderList", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfArrayOfOrderResponseItem GetOrderList([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] OrderCriteria orderCriteria) {
            object[] results = this.Invoke("GetOrderList", new object[] {
                        accountID,
                        orderCriteria});
            return ((APIResultOfArrayOfOrderResponseItem)(results[0]));
        }
        
        /// <remarks/>
        public void GetOrderListAsync(string accountID, OrderCriteria orderCriteria) {
            this.GetOrderListAsync(accountID, orderCriteria, null);
        }
        
        /// <remarks/>
        public void GetOrderListAsync(string accountID, OrderCriteria orderCriteria, object userState) {
            if ((this.GetOrderListOperationCompleted == null)) {
                this.GetOrderListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOrderListOperationCompleted);
            }
            this.InvokeAsync("GetOrderList", new object[] {
                        accountID,
                        orderCriteria}, this.GetOrderListOperationCompleted, userState);
        }
        
        private void OnGetOrderListOperationCompleted(object arg) {
            if ((this.GetOrderListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOrderListCompleted(this, new GetOrderListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/Ping", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfString Ping() {
            object[] results = this.Invoke("Ping", new object[0]);
            return ((APIResultOfString)(results[0]));
        }
        
        /// <remarks/>
        public void PingAsync() {
            this.PingAsync(null);
        }
        
        /// <remarks/>
        public void PingAsync(object userState) {
            if ((this.PingOperationCompleted == null)) {
                this.PingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPingOperationCompleted);
            }
            this.InvokeAsync("Ping", new object[0], this.PingOperationCompleted, userState);
        }
        
        private void OnPingOperationCompleted(object arg) {
            if ((this.PingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PingCompleted(this, new PingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
