using System;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Only classes can carry this attribute, and at most once each, because AllowMultiple defaults
    /// to false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RestApiResourceAttribute : Attribute
    {
        public string Path { get; set; }

        /// <summary>
        /// Stores the path unchanged, with no check for null or empty input.
        /// </summary>
        public RestApiResourceAttribute(string path)
        {
            Path = path;
        }
    }
}
