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

        /// <summary>
        /// The hash of the child tasks the value was kept for; the repeater sets only values whose
        /// hash matches its tasks.
        /// </summary>
        [XmlAttribute]
        public int TaskHashCode { get; set; }
    }
}
