/*
 * Two contracts for objects holding API faults; the second adds an Error and serialization
 * switches.
 */
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Interfaces
{
    public interface IHasApiFaultCollection
    {
        ApiFaultList ApiFaults { get; set; }
    }

    public interface IHasErrorCollection
    {
        ApiFaultList ApiFaults { get; set; }

        Error Error { get; set; }

        /// <summary>
        /// XmlSerializer calls these to decide whether to write each property.
        /// </summary>
        bool ShouldSerializeApiFaults();
        bool ShouldSerializeError();
    }
}
