using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute that defines which connector editor to use for a connector type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConnectionEditorAttribute : Attribute
    {
        private Type _type;
        private object[] _args;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionEditorAttribute" /> class.
        /// </summary>
        /// <param name="type">The type of connection editor.</param>
        public ConnectionEditorAttribute(Type type)
        {
            _type = type;
            // Null arguments mean the editor is built through its parameterless constructor path.
            _args = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionEditorAttribute" /> class.
        /// </summary>
        /// <param name="type">The type of connection editor.</param>
        /// <param name="args">The constructor args for the connection editor form.</param>
        public ConnectionEditorAttribute(Type type, params object[] args)
        {
            // A call with only a type binds to the single-argument constructor, so this overload
            // always receives at least one explicit argument value.
            _type = type;
            _args = args;
        }

        /// <summary>
        /// Gets or sets the editor type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets or sets the constructor arguments of the connection editor form.
        /// </summary>
        public object[] Args
        {
            // Args may be null, so readers must check it before indexing into the array.
            get { return _args; }
            set { _args = value; }
        }
    }
}
