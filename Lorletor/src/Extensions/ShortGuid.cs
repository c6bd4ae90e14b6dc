/*
 * Wraps a string as a read-only value that converts implicitly to and from string, and makes new
 * values by passing a fresh random Guid to ToShortGuid.
 */
using System;

namespace Lorletor.Extensions
{
    public class ShortGuid
    {
        /// <summary>
        /// Set once by the private constructor, so instances come only from the string conversion
        /// or New.
        /// </summary>
        private readonly string _value;

        private ShortGuid(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Any string, including null, is wrapped as given; its format is not checked.
        /// </summary>
        public static implicit operator ShortGuid(string s)
        {
            return new ShortGuid(s);
        }

        public static implicit operator string(ShortGuid s)
        {
            return s.Value;
        }

        public override string ToString()
        {
            return Value;
        }

        public static ShortGuid New()
        {
            return Guid.NewGuid().ToShortGuid();
        }
    }
}
