namespace Quaberia.VelriRen.Objects.Rest.Attributes.Query {
    using System;

    /// <summary>
    /// Flags enum: values may be combined, for example FieldsComparison | ChildConditions is 5.
    /// </summary>
    [Flags]
    public enum FilterType {
        /// <summary>
        /// Indicates that no special processing will be done to this property
        /// when used in a request.
        /// </summary>
        NoFilter = 0x00,

        /// <summary>
        /// The property contains fields that implement the equality/comparison convention.
        /// </summary>
        /// <example>contactName/LastName eq 'Smith'</example>
        FieldsComparison = 0x01,

        /// <summary>
        /// Indicates that the property is a list of fields to be selected from a resource.
        /// </summary>
        FieldsSelect = 0x02,

        /// <summary>
        /// Indicates that the property is a list of conditions to be used to filter results.
        /// </summary>
        ChildConditions = 0x04
    }
}
