/*
 * Converts enum values to and from strings, and only strings. It uses each member's
 * DescriptionAttribute text where there is one and the member name otherwise.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Reflection;
    using Quaberia.Authentication.Core;

    public class EnumTypeConverter : EnumConverter
    {
        private Type _enumType;

        public EnumTypeConverter(Type type) : base(type)
        {
            this._enumType = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) =>
            (srcType == typeof(string));

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) =>
            (destType == typeof(string));

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // GetFields also yields the enum's backing instance field, which has no
            // DescriptionAttribute and so is skipped.
            foreach (FieldInfo info in this._enumType.GetFields())
            {
                DescriptionAttribute customAttribute = (DescriptionAttribute) Attribute.GetCustomAttribute(info, typeof(DescriptionAttribute));
                // Descriptions are compared exactly, case included, and the first member whose
                // description matches wins.
                if ((customAttribute != null) && (((string) value) == customAttribute.Description))
                {
                    return Enum.Parse(this._enumType, info.Name);
                }
            }
            // With no matching description the text is parsed as a member name, and Enum.Parse
            // throws ArgumentException if nothing matches.
            return Enum.Parse(this._enumType, (string) value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            DescriptionAttribute customAttribute = (DescriptionAttribute) Attribute.GetCustomAttribute(this._enumType.GetField(Enum.GetName(this._enumType, value)), typeof(DescriptionAttribute));
            // Members without a description show their ToString text.
            if (customAttribute != null)
            {
                return customAttribute.Description;
            }
            return value.ToString();
        }
    }
}
