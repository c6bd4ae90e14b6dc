/*
 * Attribute carrying serialization hints for a class or property: an override name, a choice
 * between attribute and element, a culture, a name style and an ordering index.
 */
using System;
using System.Globalization;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Extensions;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = false)]
    public sealed class SerializeAsAttribute : Attribute
    {
        public SerializeAsAttribute()
        {
            NameStyle = NameStyle.AsIs;
            Index = int.MaxValue;
            Culture = CultureInfo.InvariantCulture;
        }

        public string Name { get; set; }
        public bool Attribute { get; set; }
        public CultureInfo Culture { get; set; }
        public NameStyle NameStyle { get; set; }
        public int Index { get; set; }

        public string TransformName(string input)
        {
            // Name, when set, replaces the member name before styling. LowerCase uses ToLower,
            // which follows the current culture rather than the Culture property. Any style not
            // matched, AsIs included, returns the name unchanged.
            var name = Name ?? input;

            switch (NameStyle)
            {
                case NameStyle.CamelCase:
                    return name.ToCamelCase(Culture);

                case NameStyle.LowerCase:
                    return name.ToLower();

                case NameStyle.PascalCase:
                    return name.ToPascalCase(Culture);

                default:
                    return name;
            }
        }
    }
}
