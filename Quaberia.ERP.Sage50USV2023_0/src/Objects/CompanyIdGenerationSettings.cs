/*
 * Settings for generating a company ID on import when none is given: lengths for an alphabetic and
 * a numeric part, an optional pattern and an optional mask. The attributes drive a property grid,
 * where the mask is edited as a QuaberiaObject while the plain Mask string stays hidden. The
 * compiled Regex is cached and dropped whenever the pattern text changes, and Validate checks that
 * the parts fit in 20 characters.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class CompanyIdGenerationSettings
    {
        [DisplayName("Auto Generate IDs"), Description("If Quaberia should automatically generate an ID on import if one isn't specified.")]
        public bool AutoGenerateId { get; set; }
        [DisplayName("Alphabetic Length"), Description("The length of the alphabetic part of the ID.")]
        public int AlphabeticLength { get; set; }
        [DisplayName("Numeric Length"), Description("The length of the numeric part of the ID.")]
        public int NumericLength { get; set; }

        /// <summary>
        /// Change it only through the property so the cached Regex stays in step with the pattern.
        /// </summary>
        protected string _regularExpression;
        [DisplayName("Regular Expression"), Description("The regular expression to use for stripping out undesired characters from the generated ID (e.g. use '\\s*' to strip out any spaces).")]
        public string RegularExpression
        {
            get
            {
                return _regularExpression;
            }
            set
            {
                // Clearing _regex makes the next Regex read compile the new text; assigning the
                // same text keeps the cache.
                if (_regularExpression != value)
                {
                    _regex = null;
                    _regularExpression = value;
                }
            }
        }
        [Browsable(false)]
        public string Mask { get; set; }
        [DisplayName("Mask"), Description("The mask to apply to the generated ID e.g A?????? to prefix with an A, (optional).")]
        public Quaberia.Core.Objects.QuaberiaObject QuaberiaObjectMask
        {
            get
            {
                // Built from Mask on first read only; later changes to Mask do not rebuild it
                // unless this property is assigned.
                if (_quaberiaObjectMask == null)
                {
                    _quaberiaObjectMask = new QuaberiaObject(QuaberiaObjectType.StaticValue, Mask);
                }
                return _quaberiaObjectMask;
            }
            set
            {
                _quaberiaObjectMask = value;
            }
        }
        protected QuaberiaObject _quaberiaObjectMask;

        protected Regex _regex;
        /// <summary>
        /// Kept out of XML so only the pattern text is stored; the compiled object is rebuilt when
        /// first read.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public Regex Regex
        {
            get
            {
                if(_regex == null)
                {
                    try
                    {
                        _regex = new Regex(RegularExpression);
                    }
                    catch (Exception ex)
                    {
                        // A bad pattern is rethrown with a message naming these settings and the
                        // original as InnerException; nothing is cached, so the next read tries
                        // again.
                        throw new Exception("There is an error in the Regular Expression being used in the Auto Generate ID Settings", ex);
                    }
                }
                return _regex;
            }
        }

        public CompanyIdGenerationSettings()
        {
            AutoGenerateId = true;
            // Defaults: generation on, all 20 characters alphabetic, no numeric part, no pattern
            // and no mask.
            AlphabeticLength = 20;
            NumericLength = 0;
            RegularExpression = string.Empty;
            Mask = string.Empty;
        }

        /// <summary>
        /// With generation off this returns true and an empty message without checking any length.
        /// </summary>
        public bool Validate(out string errorMessage, char maskWildcard = '?')
        {
            var result = true;
            errorMessage = string.Empty;
            if (AutoGenerateId)
            {
                // validate the settings
                Mask = (string) QuaberiaObjectMask;
                // Characters other than the wildcard take ID positions. Example: mask A?????? with
                // lengths 20 and 0 gives 20 + 0 + 1 = 21, which fails.
                var userMask = Mask.Where(x => x != maskWildcard).Count();
                if (AlphabeticLength + NumericLength + userMask > 20)
                {
                    errorMessage = "The Auto Generate ID Settings are invalid. The ID cannot exceed 20 characters.";
                    result = false;
                }
            }
            return result;
        }

        public override string ToString()
        {
            if (AutoGenerateId == false)
            {
                return "Auto generate not enabled";
            }
            else
            {
                return "Auto generate enabled";
            }
        }
    }
}
