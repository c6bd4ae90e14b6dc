using System;
using System.ComponentModel;

namespace WeltaFen.SageOne.Objects
{
    /// <summary>
    /// How references for new contacts are made when the input gives none.
    /// </summary>
    [Serializable]
    public class AutoGenerateReferenceSettings
    {
        [DisplayName(Consts.Settings.AutoGenerateReferences)]
        [Description(Consts.Settings.AutoGenerateReferencesDescription)]
        public bool AutoGenerateReferences { get; set; }

        [DisplayName(Consts.Settings.ReferenceConvention)]
        [Description(Consts.Settings.ReferenceConventionDescription)]
        public AutoGenerateReferenceConventionEnum ReferenceConvention { get; set; }

        [DisplayName(Consts.Settings.AlphabeticLength)]
        [Description(Consts.Settings.AlphabeticLengthDescription)]
        public int AlphabeticLength { get; set; }

        [DisplayName(Consts.Settings.NumericLength)]
        [Description(Consts.Settings.NumericLengthDescription)]
        public int NumericLength { get; set; }

        [DisplayName(Consts.Settings.Mask)]
        [Description(Consts.Settings.MaskDescription)]
        public string Mask { get; set; }

        public AutoGenerateReferenceSettings()
        {
            AlphabeticLength = 4;
            NumericLength = 3;
        }

        public override string ToString()
        {
            return AutoGenerateReferences ? "Auto generate enabled" : "Auto generate not enabled";
        }
    }
}
