using System.IO;
using Quaberia.ConnectorManager.Interfaces;
using Quaberia.Core;

namespace Quaberia.ConnectorManager.IntegrationConverters
{
    /// <summary>
    /// Upgrades the integrations (the workflow files under My Workflows of the working directory)
    /// with the given converter; a file is written back only when the converter changed it.
    /// </summary>
    public class IntegrationConverter<T> where T : IIntegrationConverter
    {
        private readonly T _converter;

        public IntegrationConverter(T converter)
        {
            _converter = converter;
        }

        public void Convert()
        {
            RunTime.SetWorkingDirectory();

            if (!Directory.Exists(RunTime.WorkflowDirectory)) return;

            foreach (var file in Directory.GetFiles(RunTime.WorkflowDirectory, "*" + Consts.WorkflowExtension, SearchOption.AllDirectories))
            {
                var integration = File.ReadAllText(file, RunTime.DefaultEncoding);
                var converted = _converter.Convert(integration);

                if (converted != integration) File.WriteAllText(file, converted, RunTime.DefaultEncoding);
            }
        }
    }
}
