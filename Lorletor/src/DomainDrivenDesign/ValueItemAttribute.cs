/*
 * Empty marker attribute that may be applied repeatedly to any property or field.
 */
using System;

namespace Lorletor.DomainDrivenDesign
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
        public class ValueItemAttribute : Attribute
        {
        }
}
