using System;

using Quaberia.Core.Objects;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute that assigns a connection to a group/type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SystemAttribute : Attribute
    {
        /// <summary>
        /// Each attribute instance holds its own SystemInfo, so a class marked with several
        /// SystemAttributes gets one distinct system per attribute.
        /// </summary>
        private SystemInfo _system;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemAttribute"/> class.
        /// </summary>
        /// <param name="type">The type of the system.</param>
        /// <param name="name">The name of the system.</param>
        public SystemAttribute(string type, string name)
        {
            // SubCategory is left unset by this constructor, so callers must allow for a missing
            // sub-category.
            _system = new SystemInfo() { Type = type, Name = name };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemAttribute"/> class.
        /// </summary>
        /// <param name="type">The type of the system.</param>
        /// <param name="name">The name of the system.</param>
        /// <param name="subCategory">The sub-category of the system.</param>
        public SystemAttribute(string type, string name, string subCategory)
        {
            _system = new SystemInfo()
            {
                Type = type,
                Name = name,
                SubCategory = subCategory
            };
        }

        /// <summary>
        /// Gets or sets the system.
        /// </summary>
        public SystemInfo System
        {
            get { return _system; }
            // Replacing System swaps the whole SystemInfo object rather than updating its fields
            // in place.
            set { _system = value; }
        }
    }
}
