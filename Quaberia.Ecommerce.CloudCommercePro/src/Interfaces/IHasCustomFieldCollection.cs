/*
 * Contract for types that carry a list of custom fields.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Interfaces
{
    public interface IHasCustomFieldCollection
    {
        List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// XmlSerializer calls this by name; returning false leaves CustomFields out of the XML.
        /// </summary>
        bool ShouldSerializeCustomFields();
    }
}
