using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// How this rate is calculated
    /// </summary>
    public enum RateTypeEnum
    {
        /// <summary>
        /// How a rate is calculated.
        /// </summary>
        AdjAmount,
        Custom,
        Multiplier
    }
}
