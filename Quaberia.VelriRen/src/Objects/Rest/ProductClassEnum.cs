/*
 * Five product classes, Agreement through Service, declared in alphabetical order.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum ProductClassEnum
    {
        Agreement,
        Bundle,
        Inventory,
        NonInventory,
        Service
    }
}
