namespace Quaberia.VelriRen.Objects.Rest {
    /// <summary>
    /// Capabilities a GL interface can report through its capabilities list.
    /// </summary>
    public enum GLInterfaceCapabilityEnum {
        /// <summary>
        /// This capability will be enabled when VelriRen is able to read state, classes, locations
        /// and streams configured in an external accounting system.
        /// </summary>
        BasicsSync,

        /// <summary>
        /// This capability will be enabled when VelriRen is able to pull transactional data
        /// from an outside application for display within VelriRen.
        /// </summary>
        Consume,

        /// <summary>
        /// This capability will be enabled when VelriRen is able to push transactional data
        /// to an outside application.
        /// </summary>
        ManualJournalExport,

        /// <summary>
        /// This capability will be enabled when the VelriRen application allows users to push
        /// state, classes, locations and streams to an external accounting system.
        /// </summary>
        ConfigureGLChanges
    }
}
