/*
 * Offers the system's TimeZoneInfo list as the property's only allowed values, so a grid shows a
 * fixed drop-down. It adds no conversion of its own.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;

    public class TimeZoneConverter : TypeConverter
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) =>
            new StandardValuesCollection(TimeZoneInfo.GetSystemTimeZones());

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) =>
            true;

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) =>
            true;
    }
}
