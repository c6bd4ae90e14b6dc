namespace Quaberia.Ecommerce.Ebay.com.ebay {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AccessRuleCurrentStatusCodeType {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        HourlyLimitExceeded,
        
        /// <remarks/>
        DailyLimitExceeded,
        
        /// <remarks/>
        PeriodicLimitExceeded,
        
        /// <remarks/>
        HourlySoftLimitExceeded,
        
        /// <remarks/>
        DailySoftLimitExceeded,
        
        /// <remarks/>
        PeriodicSoftLimitExceeded,
        
        /// <remarks/>
        CustomCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AccessRuleStatusCodeType {
        
        /// <remarks/>
        RuleOff,
        
        /// <remarks/>
        RuleOn,
        
        /// <remarks/>
        ApplicationBlocked,
        
        /// <remarks/>
        CustomCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AccountEntrySortTypeCodeType {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        AccountEntryCreatedTimeAscending,
        
        /// <remarks/>
        AccountEntryCreatedTimeDescending,
        
        /// <remarks/>
        AccountEntryItemNumberAscending,
        
        /// <remarks/>
        AccountEntryItemNumberDescending,
        
        /// <remarks/>
        AccountEntryFeeTypeAscending,
        
        /// <remarks/>
        AccountEntryFeeTypeDescending,
        
        /// <remarks/>
        CustomCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AccountHistorySelectionCodeType {
        
        /// <remarks/>
        LastInvoice,
        
        /// <remarks/>
        SpecifiedInvoice,
        
        /// <remarks/>
        BetweenSpecifiedDates,
        
        /// <remarks/>
        OrderId,
        
        /// <remarks/>
        CustomCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AccountStateCodeType {
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        Pending,
        
        /// <remarks/>
        Inactive,
        
        /// <remarks/>
        CustomCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AckCodeType {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Failure,
        
        /// <remarks/>
        Warning,
        
        /// <remarks/>
        PartialFailure,
        
        /// <remarks/>
        CustomCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AdFormatEnabledCodeType {
        
        /// <remarks/>
        Disabled,
        
        /// <remarks/>
        Enabled,
        
        /// <remarks/>
        Only,
        
        /// <remarks/>
        ClassifiedAdEnabled,
        
        /// <remarks/>
        ClassifiedAdOnly,
        
        /// <remarks/>
        LocalMarketBestOfferOnly,
        
        /// <remarks/>
        CustomCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AdFormatLeadStatusCodeType {
        
        /// <remarks/>
        New,
        
        /// <remarks/>
        Responded,
        
        /// <remarks/>
        CustomCode,
    }
}
