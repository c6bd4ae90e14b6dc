namespace Quaberia.XsltFunctions.Connectors.Ecommerce
{
    /// <summary>
    /// Extension object the XSLT Transform task adds to every transform.
    /// </summary>
    public class MagentoXsltConnector
    {
    }
}
