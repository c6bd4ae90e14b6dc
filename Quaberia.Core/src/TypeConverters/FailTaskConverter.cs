/*
 * Shows a Task property as the task's Name, or "No task configured." when it is null. Text cannot
 * be converted back.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class FailTaskConverter : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            false;

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            string name;
            if (value == null)
            {
                name = "No task configured.";
            }
            else
            {
                // Any non-null value must be a Task, or the cast throws InvalidCastException.
                name = ((Task) value).Name;
            }
            return name;
        }
    }
}
