/*
 * Holds a named budget profile whose per-period entries sit in periods; XmlArrayItem writes each
 * entry as a period element, and the list is null until assigned.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class NominalBudgetProfile : IHasId
    {
        public int? id
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        [XmlArrayItem("period")]
        public List<NominalPeriodBudgetProfile> periods
        {
            get;
            set;
        }
    }
}
