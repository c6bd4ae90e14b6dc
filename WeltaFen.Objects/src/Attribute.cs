using System;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for Attribute.
    /// </summary>
    [Serializable]
    public class Attribute : BaseObject
    {
        /// <summary>
        /// Gets or sets name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Attribute"/> class.
        /// </summary>
        public Attribute() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Attribute"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public Attribute(string name, string value)
        {
            // Both values are stored as given, with no trimming or null check.
            Name = name;
            // Setting Value alone does not make the attribute findable by Contains, which matches
            // on Name.
            Value = value;
        }
    }
}
