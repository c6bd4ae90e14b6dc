using System.IO;
using Quaberia.ConnectorManager.Interfaces;

namespace Quaberia.ConnectorManager.Model
{
    /// <summary>
    /// The install details of a connector or connector version, as the manifest (connectors.xml)
    /// gives them; the local paths follow from the program's connectors folder.
    /// </summary>
    public abstract class Installer : IInstaller
    {
        public string InstallURL { get; set; }

        public string UninstallFile { get; set; }

        public string QuaberiaWorkflowDLLFileName { get; set; }

        public string InstallFile => Path.Combine(ConnectorManager.ConnectorsDirectory, Path.GetFileName(InstallURL));

        /// <summary>The program folder is the one that holds the connectors folder.</summary>
        public string QuaberiaWorkflowDLLFile => Path.Combine(Path.GetDirectoryName(ConnectorManager.ConnectorsDirectory), QuaberiaWorkflowDLLFileName);

        public virtual bool IsInstalled => File.Exists(QuaberiaWorkflowDLLFile);
    }
}
