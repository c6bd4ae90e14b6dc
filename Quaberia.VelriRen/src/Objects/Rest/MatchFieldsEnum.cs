using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// A list of encoded possible match field names
    /// </summary>
    public enum MatchFieldsEnum
    {
        /// <summary>
        /// Field names usable for matching; lower case as named.
        /// </summary>
        identifier,
        accountNumber,
        vendorIdentifier,
        name,
        zip
    }
}
