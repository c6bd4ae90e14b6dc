/*
 * Shows a List<Task> as a count. For example, null gives "0 tasks (click to view)" and one task
 * gives "1 task (click to view)". destType is ignored.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;

    public class TaskConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            int num = 0;
            if (value != null)
            {
                num = ((List<Task>) value).Count;
            }
            string str = (num == 1) ? "task" : "tasks";
            return string.Format("{0} {1} (click to view)", num, str);
        }
    }
}
