namespace Quaberia.VelriRen.Objects.Rest.Attributes {
    using System;

    /// <summary>
    /// Not inherited, so every resource class must declare its own path.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class RestApiResource : Attribute {

        // This is a positional argument
        public RestApiResource(string baseUrl) {
            BaseUrl = baseUrl;
        }

        public string BaseUrl { get; private set; }

        // This is a named argument
        public int DefaultPageSize { get; set; }
    }
}
