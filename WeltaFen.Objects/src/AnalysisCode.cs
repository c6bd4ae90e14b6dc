/*
 * Holds one analysis code as a Name and Value string pair, with Id, UniqueId, Errors and
 * CustomFields inherited from BaseObject.
 */
using System;
using System.ComponentModel;

namespace WeltaFen.Objects
{
    [Serializable]
    public class AnalysisCode : BaseObject
    { 
        /// <summary>
        /// DisplayName and Description give System.ComponentModel readers the label and help text
        /// for this property.
        /// </summary>
        [DisplayName("Name")]
        [Description("Header name of the analysis code.")]
        public string Name { get; set; }

        [DisplayName("Name")]
        [Description("Header name of the analysis code.")]                                  
        public string Value { get; set; }
    }
}
