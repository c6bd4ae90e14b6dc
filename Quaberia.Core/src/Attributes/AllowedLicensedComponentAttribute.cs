using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// A connection attribute that specifies which licensed connection group this connection should be under
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class AllowedLicensedComponentAttribute : Attribute
    {
        /// <summary>
        /// The characteristic string that is used to determine the correct component grouping.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Takes one grouping name; because the attribute allows multiple uses, a class can be
        /// listed under several licensed component groups at once.
        /// </summary>
        public AllowedLicensedComponentAttribute(string componentName)
        {
            ComponentName = componentName;
        }
    }
}
