/*
 * Shows one TruthNameValueMatch as its name, then the SQL text of its match type from
 * GetTruthValueMatchTypeEnumSqlString, then its quoted value. A null match shows as an empty
 * string.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Objects;

    public class TruthNameValueMatchTypeConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            TruthNameValueMatch match = (TruthNameValueMatch) value;
            if (match == null)
            {
                return string.Empty;
            }
            // The quoted value is left out when the match is IsNull or IsNotNull, since those SQL
            // tests take no operand.
            return string.Format("{0} {1}{2}'", match.Name.ToString(), match.Match.GetTruthValueMatchTypeEnumSqlString(), !((match.Match != TruthValueMatchTypeEnum.IsNotNull) && (match.Match != TruthValueMatchTypeEnum.IsNull)) ? string.Empty : string.Format("'{0}'", match.Value));
        }
    }
}
