using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// A report of the Reporting API, with its fields when they were asked for.
    /// </summary>
    public class Report
    {
        public string Name { get; set; }

        public int Id { get; set; }

        public string Url { get; set; }

        public bool IsCustom { get; set; }

        public bool VisibleFlag { get; set; }

        public bool OpenNewWindowFlag { get; set; }

        public List<FieldInfo> Fields { get; set; }
    }

    /// <summary>
    /// The type of a report field, as the find conditions compare it.
    /// </summary>
    public enum FindConditionsType
    {
        Text,
        Boolean,
        Numeric,
        DateTime,
    }
}
