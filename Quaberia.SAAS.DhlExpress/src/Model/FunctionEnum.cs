namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of predefined function types
    ///     - IMPORT
    ///     - EXPORT
    ///     - BOTH
    /// </summary>
    public enum FunctionEnum
    {
        import = 1,
        /// <summary>
        /// Serialized by name, so these members must keep their lowercase spelling.
        /// </summary>
        export = 2,
        both = 3
    }
}
