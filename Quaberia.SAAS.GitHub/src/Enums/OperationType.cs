namespace Quaberia.SAAS.GitHub.Enums
{
    /// <summary>
    /// The operations available when you create, update or upsert a file.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// Create only.
        /// </summary>
        Create,

        /// <summary>
        /// Update only.
        /// </summary>
        Update,

        /// <summary>
        /// Create or update.
        /// </summary>
        Upsert
    }
}
