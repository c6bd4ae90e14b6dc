namespace Quaberia.XsltFunctions
{
    /// <summary>
    /// Extension object the XSLT Transform task adds to every transform.
    /// </summary>
    public class DateFunctions
    {
    }
}
