using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// How this rate is calculated
    /// </summary>
    public enum OverageRateTypeEnum
    {
        /// <summary>
        /// How an overage rate is calculated.
        /// </summary>
        AdjAmount,
        Custom,
        Multiplier
    }
}
