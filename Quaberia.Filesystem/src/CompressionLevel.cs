namespace Quaberia.Filesystem
{
    /// <summary>
    /// Available archive compression levels
    /// </summary>
    public enum CompressionLevel
    {
        /// <summary>
        /// Values pass directly to SharpZipLib SetLevel.
        /// </summary>
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8,
        Nine = 9
    }
}
