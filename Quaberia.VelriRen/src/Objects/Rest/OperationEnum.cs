/*
 * Lower-case operation names: add, replace, remove and update.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum OperationEnum
    {
        add,
        replace,
        remove,
        update
    }
}
