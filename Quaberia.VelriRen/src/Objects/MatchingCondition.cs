using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects
{
    /// <summary>
    /// Building blocks for conditions to attempt matching
    /// </summary>
    [Serializable]
    [XmlType("MatchField")]
    public class MatchField
    {
        [XmlAttribute]
        public string Field { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        [XmlAttribute]
        public ComparisonEnum Comparison { get; set; }

        [XmlAttribute]
        public ValueTypeEnum ValueType { get; set; }
    }

    /// <summary>
    /// Conditions for matching an external Quaberia Mapping Object on to a VelriRen Object using the Quaberia getSingle API call
    /// </summary>
    [Serializable]
    [XmlType("MatchCondition")]
    public class MatchCondition : List<MatchField>
    {
        [XmlAttribute]
        public LogicOperatorEnum LogicOperator { get; set; }
    }

    /// <summary>
    /// Conditions set for matching an external Quaberia Mapping Object on to a VelriRen Object using the Quaberia getSingle API call
    /// </summary>
    [Serializable]
    [XmlType("MatchConditions")]
    public class MatchConditions : List<MatchCondition>
    {
        [XmlAttribute]
        public LogicOperatorEnum LogicOperator { get; set; }

        [XmlAttribute]
        public MatchTypeEnum MatchType { get; set; }
    }
}
