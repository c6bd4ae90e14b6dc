namespace Quaberia.Core
{
    /// <summary>
    /// The system types and names that tasks name in their <see cref="Attributes.SystemAttribute"/>.
    /// </summary>
    public static class SystemEnum
    {
        public const string Other = "Other";
        public const string Quaberia = "Quaberia";
        public const string Files = "Files";
        public const string File = "File";
    }
}
