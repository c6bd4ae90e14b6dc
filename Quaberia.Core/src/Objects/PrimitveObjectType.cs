/*
 * Primitive value kinds: integer, double, floating point, character, string, date-time.
 */
namespace Quaberia.Core.Objects
{
    public enum PrimitveObjectType
    {
        Integer, 

        Double, 

        FloatingPoint, 

        Character, 

        String, 

        DateTime
    }
}
