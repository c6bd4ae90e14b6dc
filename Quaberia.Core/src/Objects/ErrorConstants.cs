namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Names given to the errors that tasks add to records.
    /// </summary>
    public static class ErrorConstants
    {
        /// <summary>
        /// The kinds of error, used as the error's name.
        /// </summary>
        public static class ErrorType
        {
            /// <summary>
            /// A record could not be imported.
            /// </summary>
            public const string ImportError = "Import Error";
        }
    }
}
