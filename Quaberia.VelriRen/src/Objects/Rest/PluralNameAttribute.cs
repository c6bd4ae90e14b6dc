using System;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Defines pluralized names for use in REST queries.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluralNameAttribute : Attribute
    {
        /// <summary>
        /// Settable after construction, so the stored name can differ from the constructor
        /// argument.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Stores the name as given; null or empty is not rejected.
        /// </summary>
        public PluralNameAttribute(string name) 
        {
            Name = name;
        }
    }
}
