/*
 * Pairs a name with a string value, and gives a collection of such pairs a linear check for
 * whether any entry carries a given name.
 */
using System;

namespace WeltaFen.Objects
{
    [Serializable]
    public class CustomFieldCollection : BaseCollection<CustomField>
    {
        /// <summary>
        /// The string == operator compares ordinally and case-sensitively, so "ab" never matches
        /// "AB", and a null name matches only entries whose Name is null; the loop stops at the
        /// first hit.
        /// </summary>
        public bool Contains(string name)
        {
            var result = false;
            foreach (CustomField cf in this)
            {
                if (cf.Name == name)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }

    [Serializable]
    public class CustomField : BaseObject
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public CustomField()
        {
        }

        public CustomField(string name, string val)
        {
            Name = name;
            Value = val;
        }

    }
}
