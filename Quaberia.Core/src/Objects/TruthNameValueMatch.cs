using System;
using Quaberia.Core.TypeConverters;
using System.ComponentModel;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Name value match
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(TruthNameValueMatchTypeConverter))]
    public class TruthNameValueMatch : TruthNameValue
    {
        /// <summary>
        /// Match type
        /// </summary>
        [DisplayName("Match Type")]
        [Description("The type of match to use when searching for records")]
        public TruthValueMatchTypeEnum Match { get; set; }
    }
}
