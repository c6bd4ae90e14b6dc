using Quaberia.Core.Interfaces;

namespace Quaberia.XsltFunctions
{
    /// <summary>
    /// Extension object the XSLT Transform task adds to every transform, given the run's log.
    /// </summary>
    public class HashFunctions
    {
        private readonly ILog _log;

        public HashFunctions(ILog log)
        {
            _log = log;
        }
    }
}
