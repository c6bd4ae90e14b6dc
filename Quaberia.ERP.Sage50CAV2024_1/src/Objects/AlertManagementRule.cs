namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Answers an alert that Sage 50 CA raises while a record is saved, when the alert text matches.
    /// </summary>
    [Serializable]
    public class AlertManagementRule
    {
        [DisplayName("Match Type")]
        [Description("How the Match Value is compared with the alert text.")]
        public AlertMatchTypeEnum MatchType { get; set; }

        [DisplayName("Match Value")]
        [Description("The text to look for in the alert.")]
        public string MatchValue { get; set; }

        [DisplayName("Result")]
        [Description("The answer to give the alert.")]
        public AlertResult Result { get; set; }

        public bool IsMatch(string alertText)
        {
            if (string.IsNullOrEmpty(MatchValue) || alertText == null)
                return false;

            switch (MatchType)
            {
                case AlertMatchTypeEnum.Equals: return alertText.Equals(MatchValue, StringComparison.OrdinalIgnoreCase);
                case AlertMatchTypeEnum.StartsWith: return alertText.StartsWith(MatchValue, StringComparison.OrdinalIgnoreCase);
                case AlertMatchTypeEnum.EndsWith: return alertText.EndsWith(MatchValue, StringComparison.OrdinalIgnoreCase);
                default: return alertText.IndexOf(MatchValue, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        public override string ToString()
        {
            return $"{MatchType} '{MatchValue}': {Result}";
        }
    }
}
