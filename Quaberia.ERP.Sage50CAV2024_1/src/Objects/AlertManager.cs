namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    using System.Collections.Generic;
    using System.Linq;

    using Model;
    using Simply.Domain.Support;

    /// <summary>
    /// Answers the alerts that Sage 50 CA raises while the current record is saved, by the task's rules. An alert that
    /// no rule answers is added to the record's errors and left unanswered, so the save does not happen.
    /// </summary>
    public class AlertManager : IAlertImplementation
    {
        private List<AlertManagementRule> _rules = new List<AlertManagementRule>();
        private BaseObject _currentRecord;

        public void SetRules(List<AlertManagementRule> rules)
        {
            _rules = rules ?? new List<AlertManagementRule>();
        }

        public void SetCurrentRecord(BaseObject record)
        {
            _currentRecord = record;
        }

        public void ClearRulesAndCurrentRecord()
        {
            _rules = new List<AlertManagementRule>();
            _currentRecord = null;
        }

        public string Alert(string message, string[] buttons)
        {
            var rule = _rules.FirstOrDefault(r => r.IsMatch(message) && buttons.Contains(r.Result.ToString()));
            if (rule != null)
                return rule.Result.ToString();

            _currentRecord?.Errors.Add(new Error("Alert", message));
            return null;
        }
    }
}
