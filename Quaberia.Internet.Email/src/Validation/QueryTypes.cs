namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// 0x000f is the standard DNS record type number for MX.
    /// </summary>
    public enum QueryTypes
    {
        DNS_TYPE_MX = 0x000f, //start of MX types
    }
}
