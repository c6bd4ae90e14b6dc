namespace Quaberia.XsltFunctions.Connectors.Ecommerce.WooCommerce
{
    /// <summary>
    /// Extension object the XSLT Transform task adds to every transform.
    /// </summary>
    public class WooCommerceXsltConnector
    {
    }
}
