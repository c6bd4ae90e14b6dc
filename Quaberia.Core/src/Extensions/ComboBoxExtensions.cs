/*
 * Binds a WinForms ComboBox to the members of an enum type. Each entry shows the member's
 * Description attribute text when it is present and not empty, and the member's name otherwise,
 * and the entry's value is the member's integer value.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions {
    public static class ComboBoxExtensions {
        public static void SetEnumDataSource(this ComboBox cb, Type t) {
            if (!t.IsEnum) {
                throw new ArgumentException("Only Enum types can be set");
            }
            var enumValues = new List<KeyValuePair<String, int>>();
            // Unboxing each value to int requires the enum's underlying type to be int; other
            // underlying types throw InvalidCastException here. Enum.GetName returns one name per
            // value, so members that share a value get the same text.
            foreach (int value in Enum.GetValues(t)) {
                var name = Enum.GetName(t, value);
                var finalName = name;
                var fieldName = t.GetField(name);
                var attributes = (DescriptionAttribute[]) fieldName.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((attributes.Length > 0) && !String.IsNullOrEmpty(attributes[0].Description)) {
                    finalName = attributes[0].Description;
                }

                enumValues.Add(new KeyValuePair<String, int>(finalName, value));
            }

            // Key and Value are the KeyValuePair property names, so the list shows the chosen text
            // and SelectedValue returns the enum's int.
            cb.DisplayMember = "Key";
            cb.ValueMember = "Value";
            cb.DataSource = enumValues;
        }
    }
}
