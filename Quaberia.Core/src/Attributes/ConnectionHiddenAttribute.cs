using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute specifying if a control instance should be treated as hidden.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConnectionHiddenAttribute : Attribute
    {
        private bool _hidden;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionHiddenAttribute"/> class.
        /// </summary>
        /// <param name="hidden">if set to <c>true</c> [hidden].</param>
        public ConnectionHiddenAttribute(bool hidden)
        {
            // Marking a class with this attribute does not hide it by itself; only a true argument
            // does.
            _hidden = hidden;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ConnectionHiddenAttribute"/> is hidden.
        /// </summary>
        /// <value>
        ///   <c>true</c> if hidden; otherwise, <c>false</c>.
        /// </value>
        public bool Hidden
        {
            // Hidden reflects the constructor argument unless it is reassigned later.
            get { return _hidden; }
            set { _hidden = value; }
        }
    }
}
