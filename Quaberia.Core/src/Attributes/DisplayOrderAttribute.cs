using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute that specifies the display order of a connection in a list of ordered connections.
    /// </summary>
    public class DisplayOrderAttribute : Attribute
    {
        /// <summary>
        /// Gets the display order of a connection in a list of ordered connections.
        /// </summary>
        public int Order { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayOrderAttribute"/> class.
        /// </summary>
        /// <param name="order">The order of the connection.</param>
        public DisplayOrderAttribute(int order)
        {
            // Order is fixed at construction and has no public setter, so a connection's position
            // cannot be changed after the attribute is read.
            Order = order;
        }
    }
}
