/*
 * Declares an attribute that holds one field-name string, set by its constructor and changeable
 * afterwards.
 */
using System;

namespace WeltaFen.Sage50.Objects.Attributes
{
    public class UniqueIdAttribute : Attribute
    {

        public string Field { get; set; }

        public UniqueIdAttribute(string field)
        {
            Field = field;
        }

    }
}
