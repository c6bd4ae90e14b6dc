namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderPickStatus", Namespace="http://tempuri.org/")]
    public enum OrderPickStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickReady,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CantPick,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LockPick,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Picked,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Picking,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CourierError,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OverwriteOrderNoteType", Namespace="http://tempuri.org/")]
    public enum OverwriteOrderNoteType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Empty,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Filled,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Prepend,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Append,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductDispatchIdentifierOption", Namespace="http://tempuri.org/")]
    public enum ProductDispatchIdentifierOption {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Off,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FreeText,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UniquePerProduct,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreselectedSingleUse,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreselectedMultiUse,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductStockType", Namespace="http://tempuri.org/")]
    public enum ProductStockType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcludeAll,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcludeMultiMultipack,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcludeSingle,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesChannelType", Namespace="http://tempuri.org/")]
    public enum SalesChannelType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Marketplace,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Amazon,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ebay,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Epos,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TelephoneOrders,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Magento,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BigCommerce,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WooCommerce,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wholesale,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CcpAPI,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CcpShopify,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GoogleAdwords,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CDiscount,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TescoDirect,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Magento2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eBayMotors,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AmazonPrime,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShippingCourierType", Namespace="http://tempuri.org/")]
    public enum ShippingCourierType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoyalMail,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Interlink,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UPS,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelForce,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Yodel,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Manual,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DPD,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XDP,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LowCostParcels,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DHL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APC,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UKMail,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoyalMailNetDespatch,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DespatchBay,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fedex,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TNT,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        External,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JamesAndJames,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GlobalE,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AmazonLogistics,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GFS,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DX,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        B2C,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelStation,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IntersoftRoyalMail,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MyHermes,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelHub,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Panther,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelForceNetDespatch,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TrakPak,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APCNewHorizon,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecuredMail,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Whistl,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusID", Namespace="http://tempuri.org/")]
    public enum StatusID {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartCancel,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartUpdate,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartAdd,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreDelete,
    }
}
