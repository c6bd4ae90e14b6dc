using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Indicates if the additions are amount, hours or incidents.
    /// </summary>
    public enum ApplicationUnitsEnum
    {
        /// <summary>
        /// Unit in which agreement additions are counted.
        /// </summary>
        Amount,
        Hours,
        Incidents
    }
}
