namespace Quaberia.Core.Objects
{
    /// <summary>
    /// The encoding of the file.
    /// </summary>
    public enum EncodingType
    {
        /// <summary>
        /// ASCII encoding
        /// </summary>
        ASCII,

        /// <summary>
        /// Unicode encoding
        /// </summary>
        Unicode,

        /// <summary>
        /// UTF7 encoding
        /// </summary>
        UTF7,

        /// <summary>
        /// UTF8 encoding
        /// </summary>
        UTF8
    }
}
