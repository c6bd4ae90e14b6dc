using System;
using Quaberia.Core.Objects;
using System.Xml.Serialization;

namespace Quaberia.Tasks.Objects
{
    [Serializable]
    [XmlInclude(typeof(QuaberiaObject))]
    public class ManagedSettingValue : ManagedSetting
    {
        public QuaberiaObject Value { get; set; }
    }
}
