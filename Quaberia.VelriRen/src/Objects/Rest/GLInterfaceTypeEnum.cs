namespace Quaberia.VelriRen.Objects.Rest {
    /// <summary>
    /// Default is Exporter, because the property using it is not nullable.
    /// </summary>
    public enum GLInterfaceTypeEnum {
        /// <summary>
        /// This interface type represents an outbound only "exporter" target.
        /// </summary>
        Exporter,

        /// <summary>
        /// This interface type represents an inbound only "accounting data connection" integration.
        /// </summary>
        AccountingDataConnection,

        /// <summary>
        /// This interface type represents a bi-directional integration.
        /// </summary>
        Both
    }
}
