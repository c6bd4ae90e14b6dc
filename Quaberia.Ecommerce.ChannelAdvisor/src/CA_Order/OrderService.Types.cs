namespace Quaberia.Ecommerce.ChannelAdvisor.CA_Order {
    using System;
    
    
    // The request and result types and the completion events that OrderService names; no task
    // calls the order service, so they carry no members.
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class OrderLineItemBase {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class Order {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class AddressInfo {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class RefundOrderRequest {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class OrderUpdateSubmit {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class OrderSubmit {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class OrderCriteria {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfSetExportStatusResponse {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfRefundOrderResponse {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfInt32 {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfBoolean {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfOrderRefundHistoryResponse {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfOrderUpdateResponse {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfBoolean {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfInt32 {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfOrderResponseItem {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfString {
    }
    
    public delegate void SetOrdersExportStatusCompletedEventHandler(object sender, SetOrdersExportStatusCompletedEventArgs e);
    
    public partial class SetOrdersExportStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SetOrdersExportStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void SubmitOrderRefundCompletedEventHandler(object sender, SubmitOrderRefundCompletedEventArgs e);
    
    public partial class SubmitOrderRefundCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SubmitOrderRefundCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void SetSellerOrderIDCompletedEventHandler(object sender, SetSellerOrderIDCompletedEventArgs e);
    
    public partial class SetSellerOrderIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SetSellerOrderIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void SetSellerOrderItemIDListCompletedEventHandler(object sender, SetSellerOrderItemIDListCompletedEventArgs e);
    
    public partial class SetSellerOrderItemIDListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SetSellerOrderItemIDListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void GetOrderRefundHistoryCompletedEventHandler(object sender, GetOrderRefundHistoryCompletedEventArgs e);
    
    public partial class GetOrderRefundHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetOrderRefundHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void UpdateOrderListCompletedEventHandler(object sender, UpdateOrderListCompletedEventArgs e);
    
    public partial class UpdateOrderListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal UpdateOrderListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void OrderMergeCompletedEventHandler(object sender, OrderMergeCompletedEventArgs e);
    
    public partial class OrderMergeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal OrderMergeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void OrderSplitCompletedEventHandler(object sender, OrderSplitCompletedEventArgs e);
    
    public partial class OrderSplitCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal OrderSplitCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void SubmitOrderCompletedEventHandler(object sender, SubmitOrderCompletedEventArgs e);
    
    public partial class SubmitOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal SubmitOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void GetOrderListCompletedEventHandler(object sender, GetOrderListCompletedEventArgs e);
    
    public partial class GetOrderListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetOrderListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    public delegate void PingCompletedEventHandler(object sender, PingCompletedEventArgs e);
    
    public partial class PingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal PingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
}
