/*
 * Settings for generating account references automatically: letter and digit lengths, a naming
 * convention, a pattern for stripping characters, and an optional mask. The pattern text and its
 * compiled Regex are kept together, so the Regex is rebuilt only after the text changes. The mask
 * is held both as a plain string and as a QuaberiaObject that is built from that string on first
 * use. Validate writes the mask object's value back into the string before it checks the length.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Quaberia.Core.Objects
{
    [Serializable()]
    public class ReferenceGenerationSettings
    {
        protected string _regularExpression;
        protected QuaberiaObject _quaberiaObjectMask;
        protected Regex _regex;


        [DisplayName("Auto Generate Account References")]
        [Description("If Quaberia should automatically create an account reference on import.")]
        public bool AutoGenerateAccountReference { get; set; }

        [DisplayName("Account Reference Convention")]
        [Description("The convention to use when auto generating an account reference for new accounts.")]
        public GenerateAccountReferenceConventionTypeEnum AccountReferenceConvention { get; set; }

        [DisplayName("Alphabetic Length")]
        [Description("The length of the alphabetic part of account references.")]
        public int AlphabeticLength { get; set; }

        [DisplayName("Numeric Length")]
        [Description("The length of the numeric part of account references.")]
        public int NumericLength { get; set; }
        
        [DisplayName("Regular Expression")]
        [Description("The regular expression to use for stripping out undesired characters from the generated account reference (e.g. use '\\s*' to strip out any spaces).")]        
        public string RegularExpression
        {
            get { return _regularExpression; }
            set
            {
                // Only a changed value clears the cached Regex, so the next read compiles the new
                // pattern. Setting the same text keeps the compiled one.
                if (_regularExpression != value)
                {
                    _regex = null;
                    _regularExpression = value;
                }
            }
        }

        [Browsable(false)]
        public string Mask { get; set; }

        [DisplayName("Mask")]
        [Description("The mask to apply to the auto generated account references e.g A?????? (optional)")]
        public QuaberiaObject QuaberiaObjectMask
        {
            get
            {
                // Built once from the Mask text as a static value and cached. Later writes to Mask
                // do not rebuild it, while the setter replaces it outright.
                if(_quaberiaObjectMask == null)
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

        [XmlIgnore]
        [Browsable(false)]
        public Regex Regex
        {
            get
            {
                // A bad pattern fails here, on the first read, and not when RegularExpression is
                // set. The cache stays null, so each later read tries again.
                if (_regex == null)
                {
                    try
                    {
                        _regex = new Regex(RegularExpression);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("There is an error in the Regular Expression being used in the Auto Generate Reference Settings", ex);
                    }
                }

                return _regex;
            }
        }

        #region constructor

        /// <summary>
        /// Defaults give references of up to four letters and four digits, with an empty pattern
        /// and mask and generation off.
        /// </summary>
        public ReferenceGenerationSettings()
        {
            AutoGenerateAccountReference = false;
            AccountReferenceConvention = GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseFullname;
            AlphabeticLength = 4;
            NumericLength = 4;
            RegularExpression = String.Empty;
            Mask = String.Empty;
        }

        #endregion

        #region methods

        /// <summary>
        /// Checks only when auto generation is on. The letter and digit lengths plus every mask
        /// character that is not the wildcard must total at most 8. For example, lengths 4 and 4
        /// with mask A?????? give 4 + 4 + 1 = 9, which fails. Either way, Mask is first overwritten
        /// with the mask object converted to a string.
        /// </summary>
        public bool Validate(out string errorMessage, char maskWildcard = '?')
        {
            var valid = true;
            errorMessage = string.Empty;

            if (AutoGenerateAccountReference)
            {
                Mask = (string)QuaberiaObjectMask;
                if ((AlphabeticLength + NumericLength + Mask.Count(x => x != maskWildcard)) > 8)
                {
                    errorMessage = "The account reference generation settings are invalid. The account reference cannot exceed 8 characters.";
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Reports only whether generation is on. Lengths, pattern and mask are left out.
        /// </summary>
        public override string ToString()
        {
            if (!AutoGenerateAccountReference)
            {
                return "Auto generate not enabled";
            }
            else
            {
                return "Auto generate enabled";
            }
        }

        #endregion
    }
}
