using System;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Objects;
using System.ComponentModel;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Name value
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(TruthNameValueTypeConverter))]
    public class TruthNameValue
    {
        /// <summary>
        /// Name
        /// </summary>
        public TruthFieldsEnum Name { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public QuaberiaObject Value { get; set; }
    }
}
