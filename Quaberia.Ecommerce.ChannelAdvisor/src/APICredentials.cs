namespace Quaberia.Ecommerce.ChannelAdvisor {
    
    
    /// <summary>
    /// The SOAP header that carries the developer key and password to each service call.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://api.channeladvisor.com/webservices/", IsNullable=false)]
    public partial class APICredentials : System.Web.Services.Protocols.SoapHeader {
        
        public string DeveloperKey { get; set; }
        
        public string Password { get; set; }
    }
}
