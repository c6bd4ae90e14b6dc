namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Keeps the log, the truth store and the workflow id that every helper uses for lookups and
    /// messages.
    /// </summary>
    public abstract class GenericHelper
    {
        protected Core.Interfaces.ILog _log;

        protected Core.Interfaces.ITruth _truth;

        protected string _workflowId;

        public GenericHelper(Core.Interfaces.ILog log, Core.Interfaces.ITruth truth, string workflowId)
        {
            _log = log;
            _truth = truth;
            _workflowId = workflowId;
        }
    }
}
