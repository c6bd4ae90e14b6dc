namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox
{
    /// <summary>
    /// List of Courier Services
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ShippingCourierType", Namespace = "http://tempuri.org/")]
    public enum ShippingCourierType
    {
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoyalMail = 0,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Interlink = 1,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UPS = 2,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelForce = 3,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Yodel = 4,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Manual = 5,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DPD = 6,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XDP = 7,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LowCostParcels = 8,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DHL = 9,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APC = 10,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UKMail = 11,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoyalMailNetDespatch = 12,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DespatchBay = 13,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fedex = 14,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TNT = 15,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        External = 16,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JamesAndJames = 17,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GlobalE = 18,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AmazonLogistics = 19,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GFS = 20,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DX = 21,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        B2C = 22,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelStation = 23,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IntersoftRoyalMail = 24,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MyHermes = 25,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelHub = 26,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Panther = 27,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParcelForceNetDespatch = 28,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TrakPak = 29,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APCNewHorizon = 30,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecuredMail = 31,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Whistl = 32,
    }
}
