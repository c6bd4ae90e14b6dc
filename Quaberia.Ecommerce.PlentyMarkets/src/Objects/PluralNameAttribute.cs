/*
 * Attaches a plural name to a class; AttributeUsage allows it on classes only, once per class.
 */
using System;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluralNameAttribute : Attribute
    {
        public string Name { get; set; }

        public PluralNameAttribute(string name)
        {
            Name = name;
        }
    }
}
