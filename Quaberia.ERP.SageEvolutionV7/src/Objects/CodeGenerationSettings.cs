using System;
using System.ComponentModel;

namespace Quaberia.ERP.SageEvolutionV7.Objects
{
    /// <summary>
    /// How codes for new customers are generated: letters taken from the record, then a number, fitted
    /// into an optional mask.
    /// </summary>
    [Serializable]
    public class CodeGenerationSettings
    {
        [DisplayName("Auto Generate Codes")]
        public bool AutoGenerateCodes { get; set; }

        [DisplayName("Code Convention")]
        public CodeGenerationConventionEnum CodeConvention { get; set; }

        [DisplayName("Alphabetic Length")]
        public int AlphabeticLength { get; set; }

        [DisplayName("Numeric Length")]
        public int NumericLength { get; set; }

        [DisplayName("Mask")]
        public string Mask { get; set; }

        public CodeGenerationSettings()
        {
            AlphabeticLength = 3;
            NumericLength = 3;
        }

        public bool Validate(out string error)
        {
            error = string.Empty;
            if (AutoGenerateCodes && AlphabeticLength + NumericLength > Consts.CodeMaxLength)
                error = $"The generated codes can be at most {Consts.CodeMaxLength} characters long";
            return string.IsNullOrEmpty(error);
        }

        public override string ToString() => AutoGenerateCodes ? "On" : "Off";
    }
}
