/*
 * Holds the log, truth store and workflow id that every helper subclass receives through its
 * constructor and uses through protected fields.
 */
namespace WeltaFen.Sage200V10.Helpers
{
    public abstract class GenericHelper
    {
        protected Quaberia.Core.Interfaces.ILog _log;

        protected Quaberia.Core.Interfaces.ITruth _truth;

        protected string _workflowId;

        public GenericHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId)
        {
            _log = log;
            _truth = truth;
            _workflowId = workflowId;
        }
    }
}
