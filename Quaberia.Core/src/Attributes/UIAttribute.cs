/*
 * Attaches a description string to a class; the attribute can be applied to classes only.
 */
using System;

namespace Quaberia.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UIAttribute : Attribute
    {
        public string Description { get; set; }

        public UIAttribute(string description)
        {
            this.Description = description;
        }
    }
}
