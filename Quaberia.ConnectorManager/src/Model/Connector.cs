using System.Collections.Generic;
using System.Linq;

namespace Quaberia.ConnectorManager.Model
{
    /// <summary>
    /// A connector listed in the manifest. One that comes in versions per country is installed
    /// through one of its versions.
    /// </summary>
    public class Connector : Installer
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string DocumentationURL { get; set; }

        public List<Country> Countries { get; set; } = new List<Country>();

        public bool HasCountries => Countries.Any();

        public override bool IsInstalled => HasCountries ? Countries.Any(c => c.Versions.Any(v => v.IsInstalled)) : base.IsInstalled;
    }
}
