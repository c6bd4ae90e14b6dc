namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections;
    using System.ComponentModel;

    /// <summary>
    /// One dictionary entry as a grid property: the key is its name, and the value is read from
    /// and written to the dictionary.
    /// </summary>
    public class DictionaryPropertyDescriptor : PropertyDescriptor
    {
        private IDictionary _dictionary;
        private object _key;

        internal DictionaryPropertyDescriptor(IDictionary d, object key)
            : base(key.ToString(), null)
        {
            this._dictionary = d;
            this._key = key;
        }

        /// <summary>
        /// The type of the current value; object while the value is null.
        /// </summary>
        public override Type PropertyType =>
            this._dictionary[this._key]?.GetType() ?? typeof(object);

        public override void SetValue(object component, object value) =>
            this._dictionary[this._key] = value;

        public override object GetValue(object component) =>
            this._dictionary[this._key];

        public override bool IsReadOnly =>
            false;

        public override Type ComponentType =>
            null;

        public override bool CanResetValue(object component) =>
            false;

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component) =>
            false;
    }
}
