using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    /// <summary>
    /// Attirbute to customise the pluralise name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluralNameAttribute : Attribute
    {
        /// <summary>
        /// Supplied by the constructor and replaceable through Name.
        /// </summary>
        private string _name;

        /// <summary>
        /// Constructor which sets the name.
        /// </summary>
        /// <param name="name">The friendly name.</param>
        public PluralNameAttribute(string name)
        {
            this._name = name;
        }

        /// <summary>
        /// Returns the name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
