using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute that assigns a name to a class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConnectionTypeNameAttribute : Attribute
    {
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionTypeNameAttribute"/> class.
        /// </summary>
        /// <param name="name">Name of the connection.</param>
        public ConnectionTypeNameAttribute(string name)
        {
            // The name is stored as given; null or empty values are not rejected here.
            _name = name;
        }

        /// <summary>
        /// Gets or sets the name of the connection.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            // Name has a public setter, so code reading the attribute can overwrite the declared
            // connection type name.
            get { return _name; }
            set { _name = value; }
        }
    }
}
