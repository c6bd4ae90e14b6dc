/*
 * Lets a property grid show an IDictionary as an object whose properties are its entries.
 * GetProperties makes one DictionaryPropertyDescriptor per key, in the dictionary's enumeration
 * order. GetPropertyOwner hands back the dictionary itself, and the remaining members defer to
 * TypeDescriptor.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections;
    using System.ComponentModel;

    public class DictionaryPropertyGridAdapter : ICustomTypeDescriptor
    {
        private IDictionary _dictionary;

        public DictionaryPropertyGridAdapter(IDictionary d)
        {
            this._dictionary = d;
        }

        /// <summary>
        /// The true argument makes TypeDescriptor skip this ICustomTypeDescriptor and use the
        /// default lookup, so the call does not come back into this class.
        /// </summary>
        public AttributeCollection GetAttributes() =>
            TypeDescriptor.GetAttributes(this, true);

        public string GetClassName() =>
            TypeDescriptor.GetClassName(this, true);

        public string GetComponentName() =>
            TypeDescriptor.GetComponentName(this, true);

        public TypeConverter GetConverter() =>
            TypeDescriptor.GetConverter(this, true);

        public EventDescriptor GetDefaultEvent() =>
            TypeDescriptor.GetDefaultEvent(this, true);

        /// <summary>
        /// No entry is marked as the default property.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty() =>
            null;

        public object GetEditor(Type editorBaseType) =>
            TypeDescriptor.GetEditor(this, editorBaseType, true);

        public EventDescriptorCollection GetEvents(Attribute[] attributes) =>
            TypeDescriptor.GetEvents(this, attributes, true);

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() =>
            TypeDescriptor.GetEvents(this, true);

        public object GetPropertyOwner(PropertyDescriptor pd) =>
            this._dictionary;

        /// <summary>
        /// The attributes filter is ignored, and every entry becomes a property.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            ArrayList list = new ArrayList();
            foreach (DictionaryEntry entry in this._dictionary)
            {
                list.Add(new DictionaryPropertyDescriptor(this._dictionary, entry.Key));
            }
            return new PropertyDescriptorCollection((PropertyDescriptor[]) list.ToArray(typeof(PropertyDescriptor)));
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => 
            this.GetProperties(new Attribute[0]);
    }
}
