/*
 * Holds the editable rules for generating a missing company ID on import: whether to generate, the
 * alphabetic and numeric lengths, a regular expression for stripping characters, and a mask. The
 * regular expression is compiled lazily and cached until its text changes. The mask exists in two
 * forms, a serialized string and an editable QuaberiaObject built from it on first read. Validate
 * copies the editable mask back into the string and checks that all parts fit in 20 characters.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Objects
{
    /// <summary>
    /// Settings for auto-generating missing IDs. The defaults are 20 alphabetic and 0 numeric
    /// characters with an empty regular expression and mask.
    /// </summary>
    [Serializable]
    public class CompanyIdGenerationSettings
    {
        #region Private variables
        protected string _regularExpression;
        /// <summary>
        /// Cached compiled form of _regularExpression; null means the next read of Regex compiles
        /// it again.
        /// </summary>
        protected Regex _regex;
        /// <summary>
        /// Built from Mask on first read and then kept, so later changes to Mask alone are not seen
        /// through QuaberiaObjectMask.
        /// </summary>
        protected QuaberiaObject _quaberiaObjectMask = null;
        #endregion

        #region Public properties
        [DisplayName("Auto Generate IDs")]
        [Description("If Quaberia should automatically generate an ID on import if one isn't specified.")]
        public bool AutoGenerateId { get; set; }
        [DisplayName("Alphabetic Length")]
        [Description("The length of the alphabetic part of the ID.")]
        public int AlphabeticLength { get; set; }
        [DisplayName("Numeric Length")]
        [Description("The length of the numeric part of the ID.")]
        public int NumericLength { get; set; }
        [DisplayName("Regular Expression")]
        [Description("The regular expression to use for stripping out undesired characters from the generated ID (e.g. use '\\s*' to strip out any spaces).")]
        public string RegularExpression
        {
            get
            {
                return this._regularExpression;
            }
            set
            {
                // Setting the same text keeps the cached Regex; any change drops it so the next
                // read recompiles.
                if (this._regularExpression != value)
                {
                    this._regex = null;
                    this._regularExpression = value;
                }
            }
        }
        /// <summary>
        /// Mask stores the mask text for serialization; QuaberiaObjectMask is the editable form that
        /// is built lazily from it.
        /// </summary>
        [Browsable(false)]
        public string Mask { get; set; }
        /// <summary>
        /// Reading creates the object from Mask if none is cached; setting replaces the cached
        /// object and leaves Mask unchanged until Validate runs.
        /// </summary>
        [DisplayName("Mask")]
        [Description("The mask to apply to the generated ID e.g A?????? to prefix with an A, (optional).")]
        public QuaberiaObject QuaberiaObjectMask { 
            get
            {
                if (_quaberiaObjectMask == null)
                {
                    _quaberiaObjectMask = new QuaberiaObject(QuaberiaObjectType.StaticValue, Mask);
                }
                return _quaberiaObjectMask;
            }
            set { _quaberiaObjectMask = value; }
        }

        /// <summary>
        /// Not serialized and compiled on first access, so a bad pattern only surfaces here,
        /// wrapped in an exception that names these settings. The default empty pattern compiles
        /// and matches the empty string.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Regex Regex
        {
            get
            {
                if (this._regex == null)
                {
                    try
                    {
                        this._regex = new Regex(this.RegularExpression);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("There is an error in the Regular Expression being used in the Auto Generate ID Settings", ex);
                    }
                }
                return this._regex;
            }
        }
        #endregion

        #region Constructor(s)/Destructor
        /// <summary>
        /// Generation is on by default.
        /// </summary>
        public CompanyIdGenerationSettings()
        {
            this.AutoGenerateId = true;
            this.AlphabeticLength = 20;
            this.NumericLength = 0;
            this.RegularExpression = String.Empty;
            this.Mask = String.Empty;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Always valid when generation is off; errorMessage stays empty unless the length limit is
        /// exceeded.
        /// </summary>
        public bool Validate(out string errorMessage, char maskWildcard = '?')
        {
            bool isValid = true;

            errorMessage = String.Empty;

            if (AutoGenerateId)
            {
                // Writes the edited mask back into the string form through the conversion
                // QuaberiaObject offers to string, so the serialized Mask matches what was edited.
                Mask = QuaberiaObjectMask;

                // Only mask characters other than the wildcard add length. The defaults give
                // 20+0+0 = 20, which is valid; the mask A?????? with 20 alphabetic characters
                // gives 20+0+1 = 21, which is invalid.
                if ((AlphabeticLength + NumericLength + Mask.Count(x => x != maskWildcard)) > 20)
                {
                    errorMessage = "The Auto Generate ID Settings are invalid. The ID cannot exceed 20 characters.";
                    isValid = false;
                }
            }

            return isValid;
        }

        public override string ToString()
        {
            return AutoGenerateId ? "Auto generate enabled" : "Auto generate not enabled";
        }
        #endregion
    }
}
