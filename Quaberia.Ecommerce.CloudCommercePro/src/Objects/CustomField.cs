/*
 * Holds a named string value that can carry its own list of child fields, forming a tree; both
 * constructors start that list empty, and serialization omits it while it has no entries.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;


namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    public class CustomField : IHasCustomFieldCollection
    {
        public CustomField()
        {
            CustomFields = new List<CustomField>();
        }

        public CustomField(string name, string value)
        {
            Name = name;
            Value = value;
            CustomFields = new List<CustomField>();
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public List<CustomField> CustomFields { get; set; }

        public bool ShouldSerializeCustomFields()
        {
            return (CustomFields != null &&
                    CustomFields.Count > 0);
        }

    }
}
