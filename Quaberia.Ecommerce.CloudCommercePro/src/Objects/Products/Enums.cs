/*
 * Product enums whose XmlType attributes give them the service's type names, so local names such
 * as Status, Dimension and BayType differ from the names in the XML.
 */
namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// XmlSerializer writes enum members by name, so renaming a member here changes the XML text
    /// sent and accepted.
    /// </summary>
    [System.Xml.Serialization.XmlType("IStatusId")]
    public enum Status
    {
        Unknown,

        PreDelete,

        Archived,

        Deleted,

        Disabled,

        Enabled,

        PartAdd,

        PartUpdate,

        PartCancel,

        Completed,
    }

    [System.Xml.Serialization.XmlType("DimensionMeasurement")]
    public enum Dimension
    {
        millimeter,

        centimeter,

        meter,

        kilometer,

        inch,

        feet,

        mile,
    }

    /// <summary>
    /// With one member, additional is the only defined value this type can serialize.
    /// </summary>
    [System.Xml.Serialization.XmlType("ProductBarcodeType")]
    public enum BarcodeType
    {
        additional
    }

    [System.Xml.Serialization.XmlType("WarehouseBayType")]
    public enum BayType
    {
        Default,
        TemporaryBay,
        ScannerBay,
        DeliveryBay,
        PackingBay,
        ProcessingBay,
        FBADefault,
        ReturnsBay,
    }
}
