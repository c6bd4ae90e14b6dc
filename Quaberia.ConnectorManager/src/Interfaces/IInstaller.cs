namespace Quaberia.ConnectorManager.Interfaces
{
    /// <summary>
    /// Something the connector manager can install: a connector, or one version of a connector
    /// that comes in versions per country.
    /// </summary>
    public interface IInstaller
    {
        /// <summary>The address the install file is downloaded from.</summary>
        string InstallURL { get; }

        /// <summary>Where the downloaded install file is saved and run from.</summary>
        string InstallFile { get; }

        /// <summary>The file that removes the installation again (run with /SILENT).</summary>
        string UninstallFile { get; }

        /// <summary>The file name of the workflow library the installation adds to the program.</summary>
        string QuaberiaWorkflowDLLFileName { get; }

        /// <summary>The workflow library's path in the program folder.</summary>
        string QuaberiaWorkflowDLLFile { get; }

        /// <summary>Whether the workflow library is in the program folder.</summary>
        bool IsInstalled { get; }
    }
}
