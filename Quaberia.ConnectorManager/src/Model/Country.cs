using System.Collections.Generic;

namespace Quaberia.ConnectorManager.Model
{
    /// <summary>
    /// The versions of a connector for one country.
    /// </summary>
    public class Country
    {
        public string Name { get; set; }

        public string DocumentationURL { get; set; }

        public List<Version> Versions { get; set; } = new List<Version>();
    }
}
