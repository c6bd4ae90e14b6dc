using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicate prefix or suffix
    /// </summary>
    public enum PrefixSuffixOptionEnum
    {
        /// <summary>
        /// Whether text is put before or after the value.
        /// </summary>
        Prefix,
        Suffix
    }
}
