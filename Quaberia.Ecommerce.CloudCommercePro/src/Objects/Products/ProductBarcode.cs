/*
 * Converts product barcodes between the product service's ProductBarcode type and the local
 * Barcode class, both one at a time and as a BarcodeList. The list operators loop over the
 * elements and hand each one to the Barcode operators. Those operators copy plain fields one to
 * one and translate the two enum-typed properties through switch statements that match values by
 * name. The numeric ProductBarcodeType and StatusId fields travel alongside their enum
 * counterparts and are copied independently, so nothing keeps a number and its enum in agreement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products {

    [System.Xml.Serialization.XmlType("ProductBarcodes")]
    public class BarcodeList : List<Barcode> {
        /// <summary>
        /// Null or empty input yields an empty list rather than null. Each element goes through the
        /// Barcode conversion below.
        /// </summary>
        public static implicit operator BarcodeList(CloudCommerceProApiProductService.ProductBarcode[] productBarcodes) {
            var barcodes = new BarcodeList();
            if (productBarcodes != null && productBarcodes.Count() > 0) {
                foreach (CloudCommerceProApiProductService.ProductBarcode productBarcode in productBarcodes) {
                    barcodes.Add(productBarcode);
                }
            }
            return barcodes;
        }
        /// <summary>
        /// The foreach variable is typed as Barcode and the Add call takes the service type, so
        /// each element passes through Barcode's conversion to ProductBarcode. A null or empty list
        /// gives an empty array.
        /// </summary>
        public static implicit operator CloudCommerceProApiProductService.ProductBarcode[] (BarcodeList barcodes) {
            var productBarcodes = new List<CloudCommerceProApiProductService.ProductBarcode>();
            if (barcodes != null && barcodes.Count > 0) {
                foreach (Barcode barcode in barcodes) {
                    productBarcodes.Add(barcode);
                }
            }
            return productBarcodes.ToArray();
        }
    }

    [System.Xml.Serialization.XmlType("ProductBarcode")]
    public class Barcode {
        /// <summary>
        /// Enum form of the barcode type. It is filled by name in the conversions, independently of
        /// the numeric ProductBarcodeType below.
        /// </summary>
        public BarcodeType ProductBarcodeTypeEnum { get; set; }
        public int ID { get; set; }
        public int ProductID { get; set; }
        public string Name { get; set; }
        public int ProductBarcodeType { get; set; }
        public DateTime DateCreated { get; set; }
        public int StatusId { get; set; }
        /// <summary>
        /// Enum form of the status. It is translated by name from the service enum and kept
        /// separate from the numeric StatusId.
        /// </summary>
        public Status StatusIdEnum { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BarcodeNumber { get; set; }
        public int EcomProductId { get; set; }
        public int BrandId { get; set; }
        public string FunctionalParameter { get; set; }

        /// <summary>
        /// Builds a new Barcode from a service barcode. The argument is dereferenced at once, so
        /// null throws NullReferenceException. Enum values are matched by name rather than cast
        /// numerically, so the two enum types need not share numbering.
        /// </summary>
        public static implicit operator Barcode(CloudCommerceProApiProductService.ProductBarcode productBarcode) {
            var barcode = new Barcode();
            // Only the additional value has a case. Any other source value leaves the property at
            // the default value of BarcodeType.
            switch (productBarcode.ProductBarcodeTypeEnum) {
                case CloudCommerceProApiProductService.ProductBarcodeType.additional:
                    barcode.ProductBarcodeTypeEnum = BarcodeType.additional;
                    break;
            }
            barcode.ID = productBarcode.ID;
            barcode.ProductID = productBarcode.ProductID;
            barcode.Name = productBarcode.Name;
            barcode.ProductBarcodeType = productBarcode.ProductBarcodeType;
            barcode.DateCreated = productBarcode.DateCreated;
            barcode.StatusId = productBarcode.StatusId;
            // Each of the ten listed statuses maps to the local Status member with the same name.
            // A value with no case leaves StatusIdEnum at the default of Status. Example:
            // IStatusID.PartCancel becomes Status.PartCancel, whatever numbers the two enums
            // assign to it.
            switch (productBarcode.StatusIdEnum) {
                case CloudCommerceProApiProductService.IStatusID.Archived:
                    barcode.StatusIdEnum = Status.Archived;
                    break;
                case CloudCommerceProApiProductService.IStatusID.Completed:
                    barcode.StatusIdEnum = Status.Completed;
                    break;
                case CloudCommerceProApiProductService.IStatusID.Deleted:
                    barcode.StatusIdEnum = Status.Deleted;
                    break;
                case CloudCommerceProApiProductService.IStatusID.Disabled:
                    barcode.StatusIdEnum = Status.Disabled;
                    break;
                case CloudCommerceProApiProductService.IStatusID.Enabled:
                    barcode.StatusIdEnum = Status.Enabled;
                    break;
                case CloudCommerceProApiProductService.IStatusID.PartAdd:
                    barcode.StatusIdEnum = Status.PartAdd;
                    break;
                case CloudCommerceProApiProductService.IStatusID.PartCancel:
                    barcode.StatusIdEnum = Status.PartCancel;
                    break;
                case CloudCommerceProApiProductService.IStatusID.PartUpdate:
                    barcode.StatusIdEnum = Status.PartUpdate;
                    break;
                case CloudCommerceProApiProductService.IStatusID.PreDelete:
                    barcode.StatusIdEnum = Status.PreDelete;
                    break;
                case CloudCommerceProApiProductService.IStatusID.Unknown:
                    barcode.StatusIdEnum = Status.Unknown;
                    break;
            }
            // The remaining scalar fields are copied one to one, with no validation or conversion.
            barcode.FromDate = productBarcode.FromDate;
            barcode.ToDate = productBarcode.ToDate;
            barcode.BarcodeNumber = productBarcode.BarcodeNumber;
            barcode.EcomProductId = productBarcode.EcomProductId;
            barcode.BrandId = productBarcode.BrandId;
            barcode.FunctionalParameter = productBarcode.FunctionalParameter;
            return barcode;
        }
        /// <summary>
        /// Reverse of the conversion above, producing a new service ProductBarcode. A null Barcode
        /// throws when its first property is read.
        /// </summary>
        public static implicit operator CloudCommerceProApiProductService.ProductBarcode(Barcode barcode) {
            var cloudCommcerceProBarcode = new CloudCommerceProApiProductService.ProductBarcode();
            // As in the other direction, only additional is translated. Other values leave the
            // service property at its default.
            switch (barcode.ProductBarcodeTypeEnum) {
                case BarcodeType.additional:
                    cloudCommcerceProBarcode.ProductBarcodeTypeEnum = CloudCommerceProApiProductService.ProductBarcodeType.additional;
                    break;
            }
            cloudCommcerceProBarcode.ID = barcode.ID;
            cloudCommcerceProBarcode.ProductID = barcode.ProductID;
            cloudCommcerceProBarcode.Name = barcode.Name;
            cloudCommcerceProBarcode.ProductBarcodeType = barcode.ProductBarcodeType;
            cloudCommcerceProBarcode.DateCreated = barcode.DateCreated;
            cloudCommcerceProBarcode.StatusId = barcode.StatusId;
            // Uses the same ten-way name match as the incoming conversion, so converting a barcode
            // out and back keeps any of these statuses unchanged.
            switch (barcode.StatusIdEnum) {
                case Status.Archived:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.Archived;
                    break;
                case Status.Completed:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.Completed;
                    break;
                case Status.Deleted:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.Deleted;
                    break;
                case Status.Disabled:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.Disabled;
                    break;
                case Status.Enabled:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.Enabled;
                    break;
                case Status.PartAdd:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.PartAdd;
                    break;
                case Status.PartCancel:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.PartCancel;
                    break;
                case Status.PartUpdate:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.PartUpdate;
                    break;
                case Status.PreDelete:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.PreDelete;
                    break;
                case Status.Unknown:
                    cloudCommcerceProBarcode.StatusIdEnum = CloudCommerceProApiProductService.IStatusID.Unknown;
                    break;
            }
            // These fields mirror the incoming conversion one to one, so their values round-trip
            // exactly.
            cloudCommcerceProBarcode.FromDate = barcode.FromDate;
            cloudCommcerceProBarcode.ToDate = barcode.ToDate;
            cloudCommcerceProBarcode.BarcodeNumber = barcode.BarcodeNumber;
            cloudCommcerceProBarcode.EcomProductId = barcode.EcomProductId;
            cloudCommcerceProBarcode.BrandId = barcode.BrandId;
            cloudCommcerceProBarcode.FunctionalParameter = barcode.FunctionalParameter;
            return cloudCommcerceProBarcode;
        }
    }
}
