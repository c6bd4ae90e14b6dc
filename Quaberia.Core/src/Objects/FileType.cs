namespace Quaberia.Core.Objects
{
    /// <summary>
    /// The file type of the records being read in.
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Input
        /// </summary>
        Input,

        /// <summary>
        /// Output
        /// </summary>
        Output
    }
}
