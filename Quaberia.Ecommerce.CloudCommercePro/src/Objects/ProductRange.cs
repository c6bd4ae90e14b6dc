/*
 * Holds a product range and converts it both ways with the product range service's APIProductRange
 * through two implicit operators, so either type can be assigned to the other without a cast. The
 * constructor sets up an empty fault list, error and custom-field list. The ShouldSerialize
 * methods keep those, and an empty external id, out of serialized output while they hold nothing.
 * Neither conversion touches the faults, error, custom fields or external id, so after a
 * conversion from the service type they keep their constructor defaults.
 */
using System.Collections.Generic;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService;
using Interfaces = Quaberia.Ecommerce.CloudCommercePro.Interfaces;
using System;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    public class ProductRange : Interfaces.IHasExternalId, Interfaces.IHasErrorCollection, Interfaces.IHasCustomFieldCollection
    {
        public ProductRange()
        {
            // Creating these here means callers can add faults or custom fields, or read the
            // error, without a null check first.
            this.ApiFaults = new ApiFaultList();
            this.Error = new Error();
            this.CustomFields = new List<CustomField>();
        }


        #region IHasApiFaultCollection
        public ApiFaultList ApiFaults { get; set; }
        public List<CustomField> CustomFields { get; set; }
        #endregion

        #region IHasError
        public Error Error { get; set; }
        #endregion

        #region IHasExternalId
        public string ExternalId { get; set; }
        #endregion

        #region Standard Properties

        public int ID { get; set; }
        public int BrandID { get; set; }
        public int CategoryID { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerSKU { get; set; }
        public string Name { get; set; }
        public string NeckShape { get; set; }
        public int Weight { get; set; }
        public DateTime LastStockCheck { get; set; }
        public int GroupBy { get; set; }
        public int WarehousePickOrder { get; set; }

        #endregion

        #region Serialization Helpers
        /// <summary>
        /// Serializers that honour the ShouldSerialize naming pattern write the fault list only
        /// when it exists and has at least one entry, so zero faults produce no element at all.
        /// </summary>
        public bool ShouldSerializeApiFaults() { return (this.ApiFaults != null && this.ApiFaults.Count > 0); }
        public bool ShouldSerializeCustomFields() { return ((this.CustomFields != null) && (this.CustomFields.Count > 0)); }
        /// <summary>
        /// The error is written only when it carries a non-empty message, so the blank Error made
        /// by the constructor never shows up in output.
        /// </summary>
        public bool ShouldSerializeError() { return (this.Error != null && !string.IsNullOrEmpty(this.Error.Message)); }
        public bool ShouldSerializeExternalId() { return (!string.IsNullOrEmpty(this.ExternalId)); }
        #endregion

        #region Conversion operators

        /// <summary>
        /// Starts from a new ProductRange, so the result gets the constructor's empty collections,
        /// then copies the scalar fields across one at a time.
        /// </summary>
        public static implicit operator ProductRange(SL.APIProductRange apiProductRange)
        {
            var range = new ProductRange();

            range.ID = apiProductRange.ID;
            range.BrandID = apiProductRange.BrandID;
            range.CategoryID = apiProductRange.CategoryID;
            range.Manufacturer = apiProductRange.Manufacturer;
            range.ManufacturerSKU = apiProductRange.ManufacturerSKU;
            range.Name = apiProductRange.Name;
            range.NeckShape = apiProductRange.NeckShape;
            range.Weight = apiProductRange.Weight;
            range.LastStockCheck = apiProductRange.LastStockCheck;
            range.WarehousePickOrder = apiProductRange.WarehousePickOrder;

            return range;
        }

        /// <summary>
        /// Builds a new service object and copies the same scalar fields back. String properties
        /// are assigned as references, and the fault, error and custom-field collections are not
        /// carried over.
        /// </summary>
        public static implicit operator SL.APIProductRange(ProductRange range)
        {
            var apiProductRange = new SL.APIProductRange();

            apiProductRange.ID = range.ID;
            apiProductRange.BrandID = range.BrandID;
            apiProductRange.CategoryID = range.CategoryID;
            apiProductRange.Manufacturer = range.Manufacturer;
            apiProductRange.ManufacturerSKU = range.ManufacturerSKU;
            apiProductRange.Name = range.Name;
            apiProductRange.NeckShape = range.NeckShape;
            apiProductRange.Weight = range.Weight;
            apiProductRange.LastStockCheck = range.LastStockCheck;
            apiProductRange.WarehousePickOrder = range.WarehousePickOrder;

            return apiProductRange;
        }

        #endregion
    }
}
