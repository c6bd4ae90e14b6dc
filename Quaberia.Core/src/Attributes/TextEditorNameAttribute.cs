using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute that assigns a name to a class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TextEditorNameAttribute : Attribute
    {
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextEditorNameAttribute"/> class.
        /// </summary>
        /// <param name="name">Name of the text editor.</param>
        public TextEditorNameAttribute(string name)
        {
            // The editor name is stored unchanged, with no validation.
            _name = name;
        }

        /// <summary>
        /// Gets or sets the name of the text editor.
        /// </summary>
        /// <value>
        /// The name of the text editor.
        /// </value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
