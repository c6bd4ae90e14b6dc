/*
 * Shows VatSettings values as text and reports that no source type can be converted from, so
 * conversion runs one way only.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace WeltaFen.Objects.TypeConverters
{
    public class VatSettingsTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => false;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return (VatSettings)value ?? new VatSettings();
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => true;

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value is replaced by a newly constructed VatSettings, so default settings are
            // shown; the result is a string whatever destination type is asked for.
            var type = (VatSettings)value ?? new VatSettings();

            return type.ToString();
        }
    }
}
