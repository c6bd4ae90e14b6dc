namespace Quaberia.VelriRen.Objects.Rest {
    /// <summary>
    /// Entry methods available for a custom field.
    /// </summary>
    public enum CustomFieldEntryMethodEnum {
        /// <summary>
        /// Indicates a custom field where the data entry method is list of pre-defined values.
        /// </summary>
        EditableList,

        /// <summary>
        /// Indicates a custom field where the data entry method is list of values or a
        /// free form entry of user's choice.
        /// </summary>
        EntryField,

        /// <summary>
        /// Indicates a custom field where the data entry method is a list of values populated from an integration.
        /// </summary>
        IntegrationList
    }
}
