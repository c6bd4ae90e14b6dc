/*
 * Holds invoice totals broken into cost categories. Most nullable values are paired with a
 * ShouldSerialize method. Both Json.NET and XmlSerializer call that method, so a null value is
 * left out of the output instead of being written empty.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Mintsoft.API.Model.Invoice
{
    [XmlType("MintsoftInvoice")]
    public class Invoice : BaseMintsoftObject
    {
        /// <summary>
        /// A null date is omitted, while any set date is written.
        /// </summary>
        public DateTime? Date { get; set; }

        public bool ShouldSerializeDate()
        {
            return Date != null;
        }

        /// <summary>
        /// Unlike the cost fields, this has no ShouldSerialize check, so it follows the
        /// serializer's default null handling.
        /// </summary>
        public int? ClientId { get; set; }

        public string Name { get; set; }

        public string Comments { get; set; }

        /// <summary>
        /// Count fields are nullable ints: zero parcels is written, an unknown count (null) is
        /// omitted.
        /// </summary>
        public int? NumberOfParcels { get; set; }

        public bool ShouldSerializeNumberOfParcels()
        {
            return NumberOfParcels != null;
        }

        public int? NumberOfItems { get; set; }

        public bool ShouldSerializeNumberOfItems()
        {
            return NumberOfItems != null;
        }

        /// <summary>
        /// Only null suppresses a cost, so a cost of 0.0 is still written.
        /// </summary>
        public double? PickingCost { get; set; }

        public bool ShouldSerializePickingCost()
        {
            return PickingCost != null;
        }

        public double? PackageCost { get; set; }

        public bool ShouldSerializePackageCost()
        {
            return PackageCost != null;
        }

        public double? PostageCost { get; set; }

        public bool ShouldSerializePostageCost()
        {
            return PostageCost != null;
        }

        public double? VatFreePostageCost { get; set; }

        public bool ShouldSerializeVatFreeFromPostageCost()
        {
            return VatFreePostageCost != null;
        }

        public double? ReworkCost { get; set; }

        public bool ShouldSerializeReworkCost()
        {
            return ReworkCost != null;
        }

        public double? PackagingCost { get; set; }

        public bool ShouldSerializePackagingCost()
        {
            return PackagingCost != null;
        }

        public double? GenericInvoiceItemsCost { get; set; }

        public bool ShouldSerializeGenericInvoiceItemsCost()
        {
            return GenericInvoiceItemsCost != null;
        }

        public double? CollectionsCost { get; set; }

        public bool ShouldSerializeCollectionsCost()
        {
            return CollectionsCost != null;
        }

        public double? ReturnsCost { get; set; }

        public bool ShouldSerializeReturnsCost()
        {
            return ReturnsCost != null;
        }

        public double? GoodsInCost { get; set; }

        public bool ShouldSerializeGoodsInCost()
        {
            return GoodsInCost != null;
        }

        public double? StorageCost { get; set; }

        public bool ShouldSerializeStorageCost()
        {
            return StorageCost != null;
        }

        /// <summary>
        /// Uses the same null check as the other costs: an AdminFee of 0.0 is written, null is
        /// dropped.
        /// </summary>
        public double? AdminFee { get; set; }

        public bool ShouldSerializeAdminFee()
        {
            return AdminFee != null;
        }
    }
}
