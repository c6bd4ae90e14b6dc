namespace Quaberia.VelriRen.Objects.Rest.Attributes {
    using System;

    /// <summary>
    /// Used to define the plural name of a class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluralName : Attribute {

        /// <summary>
        /// Used where the plural cannot be formed by adding an s, such as Companies.
        /// </summary>
        public PluralName(string name) {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
