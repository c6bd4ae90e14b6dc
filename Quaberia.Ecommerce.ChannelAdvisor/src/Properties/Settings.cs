namespace Quaberia.Ecommerce.ChannelAdvisor.Properties {
    
    
    /// <summary>
    /// The addresses of the Channel Advisor web services (the host of their XML namespace).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.channeladvisor.com/webservices/OrderService.asmx")]
        public string Quaberia_Ecommerce_ChannelAdvisor_CA_Order_OrderService {
            get {
                return ((string)(this["Quaberia_Ecommerce_ChannelAdvisor_CA_Order_OrderService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.channeladvisor.com/webservices/InventoryService.asmx")]
        public string Quaberia_Ecommerce_ChannelAdvisor_CA_Inventory_InventoryService {
            get {
                return ((string)(this["Quaberia_Ecommerce_ChannelAdvisor_CA_Inventory_InventoryService"]));
            }
        }
    }
}
