/*
 * Pairs a header name with a value for searching. The ComponentModel attributes give property
 * grids and other designers a display label and help text.
 */
using System;
using System.ComponentModel;

namespace WeltaFen.Objects
{
    [Serializable()]
    public class SearchCategory : BaseObject
    {
        #region Properties

        [DisplayName("Name")]
        [Description("Header name of the search category.")]
        public string Name
        {
            get; set;
        }

        [DisplayName("Name")]
        [Description("Value name of the search category.")]
        public string Value
        {
            get; set;
        }

        #endregion
    }
}
