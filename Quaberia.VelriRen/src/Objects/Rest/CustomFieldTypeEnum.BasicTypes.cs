namespace Quaberia.VelriRen.Objects.Rest {
    /// <summary>
    /// Custom field types available for a custom field.
    /// </summary>
    public enum CustomFieldTypeEnum {
        /// <summary>
        /// Indicates a custom field of type: Checkbox
        /// </summary>
        Checkbox,

        /// <summary>
        /// Indicates a custom field of type: Date
        /// </summary>
        Date,

        /// <summary>
        /// Indicates a custom field of type: Number
        /// </summary>
        Number,

        /// <summary>
        /// Indicates a custom field of type: Text
        /// </summary>
        Text
    }
}
