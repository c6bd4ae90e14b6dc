/*
 * Holds the logger, ITruth store and workflow id that derived helpers share and use directly
 * through protected fields.
 */
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class GenericHelper
    {
        public GenericHelper(ILog log, ITruth truth, string workflowId)
        {
            _log = log;
            _truth = truth;
            _workflowId = workflowId;
        }

        protected ILog _log;
        protected ITruth _truth;
        protected string _workflowId;
    }
}
