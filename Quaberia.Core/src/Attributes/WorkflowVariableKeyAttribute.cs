using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute that assigns a name to a class
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class WorkflowVariableKeyAttribute : Attribute
    {
        private string _key;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowVariableKeyAttribute"/> class.
        /// </summary>
        /// <param name="key">The key of the Workflow property that the <see cref="ConnectionProperty"/> holds.</param>
        public WorkflowVariableKeyAttribute(string key)
        {
            // The key names the Workflow property that this connection property is bound to.
            _key = key;
        }

        /// <summary>
        /// Gets or sets the Workflow key
        /// </summary>
        /// <value>
        /// The key of the Workflow property that holds this <see cref="ConnectionProperty"/>.
        /// </value>
        public string Key
        {
            // The key is settable, so the binding can be redirected after the attribute is
            // created.
            get { return _key; }
            set { _key = value; }
        }
    }
}
