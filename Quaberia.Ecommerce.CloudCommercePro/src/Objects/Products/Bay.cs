/*
 * Converts warehouse bay records in both directions between the product web service's WarehouseBay
 * type and the local Bay class, using two implicit operators. Inbound, the fields of a service
 * object are read into a new Bay; outbound, a new service WarehouseBay is filled from a Bay. The
 * two enum-valued properties are translated with switch statements that match members by name, not
 * by underlying number. Every other property is copied straight across. Neither operator keeps
 * state or changes its argument, so they can be called in any order, and each call returns a new
 * object.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// XmlSerializer writes and reads this class under the XML type name WarehouseBay rather than
    /// Bay, which is the same name as the service type it converts to and from.
    /// </summary>
    [XmlType("WarehouseBay")]
    public class Bay
    {
        /// <summary>
        /// Typed form of the bay kind. It is set only by the switch in the inbound operator and is
        /// kept apart from the integer WarehouseBayType below.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType WarehouseBayTypeEnum { get; set; }

        public string WarehouseName { get; set; }

        public int AvailableStock { get; set; }

        public int ID { get; set; }

        public int WarehouseID { get; set; }

        public string Name { get; set; }

        public string Aisle { get; set; }

        public int BayNumber { get; set; }

        public string Shelf { get; set; }

        /// <summary>
        /// Raw integer kind, copied verbatim in both directions. It is never derived from
        /// WarehouseBayTypeEnum, so if only one of the two is changed, they disagree and both are
        /// sent on as they are.
        /// </summary>
        public int WarehouseBayType { get; set; }

        /// <summary>
        /// Raw integer status. Like WarehouseBayType, it is copied unchanged and is not checked
        /// against StatusIdEnum.
        /// </summary>
        public int StatusId { get; set; }

        /// <summary>
        /// Typed status. It is filled by name from the service StatusID enum in the inbound
        /// operator and mapped back the same way in the outbound one.
        /// </summary>
        public Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity StatusIdEnum { get; set; }

        /// <summary>
        /// Runs whenever a service WarehouseBay is assigned or passed where a Bay is expected, with
        /// no cast written. A null argument throws NullReferenceException at the first switch,
        /// because its property is read before any check.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Bay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay warehouseBay)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Bay bay = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Bay();

            // Maps each of the eight service bay kinds to the same-named BayType member. For
            // example, WarehouseBayType.ReturnsBay becomes BayType.ReturnsBay whatever numbers
            // back the two enums. A service value not listed here matches no case, so the property
            // keeps the enum's default of zero.
            switch (warehouseBay.WarehouseBayTypeEnum)
            {
                case CloudCommerceProApiProductService.WarehouseBayType.Default:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.Default;
                    break;

                case CloudCommerceProApiProductService.WarehouseBayType.TemporaryBay:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.TemporaryBay;
                    break;

                case CloudCommerceProApiProductService.WarehouseBayType.ScannerBay:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.ScannerBay;
                    break;

                case CloudCommerceProApiProductService.WarehouseBayType.DeliveryBay:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.DeliveryBay;
                    break;

                case CloudCommerceProApiProductService.WarehouseBayType.PackingBay:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.PackingBay;
                    break;

                case CloudCommerceProApiProductService.WarehouseBayType.ProcessingBay:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.ProcessingBay;
                    break;

                case CloudCommerceProApiProductService.WarehouseBayType.FBADefault:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.FBADefault;
                    break;

                case CloudCommerceProApiProductService.WarehouseBayType.ReturnsBay:
                    bay.WarehouseBayTypeEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.ReturnsBay;
                    break;
            }

            // Plain fields are copied one to one. Any field added to the class must be added here
            // and in the outbound operator, or it is silently dropped in that direction.
            bay.WarehouseName = warehouseBay.WarehouseName;
            bay.AvailableStock = warehouseBay.AvailableStock;
            bay.ID = warehouseBay.ID;
            // WarehouseName is assigned once above, and WarehouseID is copied here.
            bay.WarehouseID = warehouseBay.WarehouseID;
            bay.Name = warehouseBay.Name;
            bay.Aisle = warehouseBay.Aisle;
            bay.BayNumber = warehouseBay.BayNumber;
            bay.Shelf = warehouseBay.Shelf;
            bay.WarehouseBayType = warehouseBay.WarehouseBayType;
            bay.StatusId = warehouseBay.StatusId;

            // Maps all nine named service statuses to the same-named StatusIdentity member. Any
            // other value leaves StatusIdEnum at its default of zero, while the integer StatusId
            // above still carries the raw number.
            switch (warehouseBay.StatusIdEnum)
            {
                case CloudCommerceProApiProductService.StatusID.Archived:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Archived;
                    break;

                case CloudCommerceProApiProductService.StatusID.Completed:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Completed;
                    break;

                case CloudCommerceProApiProductService.StatusID.Deleted:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Deleted;
                    break;

                case CloudCommerceProApiProductService.StatusID.Disabled:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Disabled;
                    break;

                case CloudCommerceProApiProductService.StatusID.Enabled:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Enabled;
                    break;

                case CloudCommerceProApiProductService.StatusID.PartAdd:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PartAdd;
                    break;

                case CloudCommerceProApiProductService.StatusID.PartCancel:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PartCancel;
                    break;

                case CloudCommerceProApiProductService.StatusID.PartUpdate:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PartUpdate;
                    break;

                case CloudCommerceProApiProductService.StatusID.PreDelete:
                    bay.StatusIdEnum = Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PreDelete;
                    break;
            }

            // The result is a new object, and the service instance is only read.
            return bay;
        }

        /// <summary>
        /// Builds a service WarehouseBay from a local Bay for sending. It mirrors the inbound
        /// operator, and a null bay throws.
        /// </summary>
        public static implicit operator CloudCommerceProApiProductService.WarehouseBay(Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Bay bay)
        {
            // A new service object is built on every conversion, so changes to it never reach the
            // Bay it came from.
            CloudCommerceProApiProductService.WarehouseBay warehouseBay = new CloudCommerceProApiProductService.WarehouseBay();

            // Reverse of the inbound kind mapping, matched by name. A BayType value outside these
            // eight cases leaves the service enum at zero.
            switch (bay.WarehouseBayTypeEnum)
            {
                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.Default:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.Default;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.TemporaryBay:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.TemporaryBay;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.ScannerBay:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.ScannerBay;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.DeliveryBay:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.DeliveryBay;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.PackingBay:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.PackingBay;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.ProcessingBay:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.ProcessingBay;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.FBADefault:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.FBADefault;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayType.ReturnsBay:
                    warehouseBay.WarehouseBayTypeEnum = CloudCommerceProApiProductService.WarehouseBayType.ReturnsBay;
                    break;
            }
            // Same field list as the inbound operator, in the same order, which keeps a round trip
            // from dropping data.
            warehouseBay.WarehouseName = bay.WarehouseName;
            warehouseBay.AvailableStock = bay.AvailableStock;
            warehouseBay.ID = bay.ID;
            warehouseBay.WarehouseID = bay.WarehouseID;
            warehouseBay.Name = bay.Name;
            warehouseBay.Aisle = bay.Aisle;
            warehouseBay.BayNumber = bay.BayNumber;
            warehouseBay.Shelf = bay.Shelf;
            warehouseBay.WarehouseBayType = bay.WarehouseBayType;
            warehouseBay.StatusId = bay.StatusId;

            // Reverse of the inbound status mapping. Unlisted values leave the service
            // StatusIdEnum at zero.
            switch (bay.StatusIdEnum)
            {
                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Archived:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.Archived;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Completed:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.Completed;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Deleted:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.Deleted;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Disabled:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.Disabled;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.Enabled:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.Enabled;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PartAdd:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.PartAdd;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PartCancel:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.PartCancel;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PartUpdate:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.PartUpdate;
                    break;

                case Quaberia.Ecommerce.CloudCommercePro.Objects.Products.StatusIdentity.PreDelete:
                    warehouseBay.StatusIdEnum = CloudCommerceProApiProductService.StatusID.PreDelete;
                    break;
            }

            // Returned for the caller to send on. The Bay passed in is left unchanged.
            return warehouseBay;
            }
        }
}
