using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("StockLevels")]
    public class StockLevels : List<StockLevel> { }

    public class StockLevel : IHasExternalId, IHasErrorCollection
    {
        #region Public Members

        #region SalesChannel

        /// <summary>
        /// ID of the Sales Channel to update stock in
        /// </summary>
        public int? SalesChannelID { get; set; }

        /// <summary>
        /// Determines whether to serialise the SalesChannelID
        /// </summary>
        public bool ShouldSerializeSalesChannelID()
        {
            // The null check repeats HasValue; either test alone leaves an unset ID out of the
            // XML.
            return SalesChannelID != null && SalesChannelID.HasValue;
        }

        #endregion

        #region Product
        /// <summary>
        /// ID of the Product to update stock for
        /// </summary>
        public int? ProductID { get; set; }

        /// <summary>
        /// Determines whether to serialise the ProductID
        /// </summary>
        public bool ShouldSerializeProductID()
        {
            // Unset means the service falls back to SKU, then Barcode, then SupplierSKU, as
            // described on those properties.
            return ProductID != null && ProductID.HasValue;
        }

        /// <summary>
        /// SKU of the product to update stock for (Used if no ProductID passed, if both ProductID and SKU are passed then only ProductID will be used)
        /// </summary>
        public string SKU { get; set; }

        /// <summary>
        /// Barcode of the product to update stock for (Used if no ProductID or SKU passed, if ProductID, SKU and Barcode are sent then only ProductID and SKU will be used)
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// Supplier SKU of the product to update stock for (Used if no ProductID or SKU or Barcode passed)
        /// </summary>
        public string SupplierSKU { get; set; }  

        #endregion

        #region RealStock

        /// <summary>
        /// Flag to indicate whether to update the real stock level
        /// </summary>
        public bool? UpdateRealStock { get; set; }

        /// <summary>
        /// Determines whether to serialise the UpdateRealStock property
        /// </summary>
        public bool ShouldSerializeUpdateRealStock()
        {
            // Left out when unset; the outgoing operator sends false in that case.
            return UpdateRealStock != null && UpdateRealStock.HasValue;
        }

        /// <summary>
        /// Non-negative stock quantity to be copied to actual stock level
        /// </summary>
        public int StockQuantity { get; set; }

        #endregion

        #region PseudoStock

        /// <summary>
        /// Creates an alternate stock level for specific products (does not affect the actual stock)
        /// </summary>
        public int? PseudoStockLevel { get; set; }

        /// <summary>
        /// Determines whether to serialise the PseudoStockLevel
        /// </summary>
        public bool ShouldSerializePseudoStockLevel()
        {
            // Unset is left out of the XML but becomes 0 in the service request.
            return PseudoStockLevel != null && PseudoStockLevel.HasValue;
        }

        /// <summary>
        /// Left out of the XML when null; the outgoing operator sends false in that case.
        /// </summary>
        public bool? UpdatePseudoStock { get; set; }

        /// <summary>
        /// Determines whether to serialise the UpdatePseudoStock property
        /// </summary>
        public bool ShouldSerializeUpdatePseudoStock()
        {
            return UpdatePseudoStock != null && UpdatePseudoStock.HasValue;
        }

        /// <summary>
        /// Creates an alternate stock level for specific products (does not affect the actual stock)
        /// </summary>
        public int? PseudoStockType { get; set; }

        /// <summary>
        /// Determines whether to serialise the PseudoStockType
        /// </summary>
        public bool ShouldSerializePseudoStockType()
        {
            // Unset is left out of the XML but becomes 0 in the service request.
            return PseudoStockType != null && PseudoStockType.HasValue;
        }

        /// <summary>
        /// Flag to indicate whether to update the pseudo stock type
        /// </summary>
        public bool? UpdatePseudoStockType { get; set; }

        /// <summary>
        /// Determines whether to serialise the UpdatePseudoStockType property
        /// </summary>
        public bool ShouldSerializeUpdatePseudoStockType()
        {
            // Left out when unset; sent to the service as false.
            return UpdatePseudoStockType != null && UpdatePseudoStockType.HasValue;
        }

        #endregion

        /// <summary>
        /// Name of the supplier to be updated
        /// </summary>
        public string SupplierName { get; set; }

        /// <summary>
        /// Id passed in the web request, this will be echoed back in the response
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// Determines whether to serialise the external ID
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            // Written only when non-empty, so a request without an ID has no ExternalId element to
            // echo.
            return !string.IsNullOrEmpty(ExternalId);
        }

        /// <summary>
        /// Containes any errors that have occured during processing of the order
        /// </summary>
        public ApiFaultList ApiFaults { get; set; }

        /// <summary>
        /// Determines whether to serialise the collection of API errors
        /// </summary>
        public bool ShouldSerializeApiFaults()
        {
            // A null or empty fault list writes no ApiFaults element.
            return ApiFaults != null && ApiFaults.Count > 0;
        }

        /// <summary>
        /// Containes the last API error that has occured during processing of the order
        /// </summary>
        public Error Error { get; set; }

        /// <summary>
        /// Determines whether to serialise the collection of errors
        /// </summary>
        public bool ShouldSerializeError()
        {
            // An Error with no message is treated as no error and is not written.
            return Error != null && !string.IsNullOrEmpty(Error.Message);
        } 

        #endregion

        #region Operators

        /// <summary>
        /// Unset nullable values become 0 or false, so the service cannot tell "not set" from an
        /// explicit 0 or false. For example, null ProductID is sent as 0. ExternalId, ApiFaults and
        /// Error are not sent.
        /// </summary>
        public static implicit operator APIUpdateStockRequest(StockLevel stockLevel)
        {
            var apiStockLevel = new APIUpdateStockRequest()
            {
                Barcode = stockLevel.Barcode,
                ProductID = stockLevel.ProductID ?? 0,
                PseudoStockLevel = stockLevel.PseudoStockLevel ?? 0,
                PseudoStockType = stockLevel.PseudoStockType ?? 0,
                SalesChannelID = stockLevel.SalesChannelID ?? 0,
                SKU = stockLevel.SKU,
                StockQuantity = stockLevel.StockQuantity,
                SupplierName = stockLevel.SupplierName,
                SupplierSKU = stockLevel.SupplierSKU,
                UpdatePseudoStock = stockLevel.UpdatePseudoStock ?? false,
                UpdatePseudoStockType = stockLevel.UpdatePseudoStockType ?? false,
                UpdateRealStock = stockLevel.UpdateRealStock ?? false
            };

            return apiStockLevel;
        }

        /// <summary>
        /// The service values are always set here, so every nullable field gets a value and is
        /// serialised, including zeros and false. ExternalId and the error fields stay unset.
        /// </summary>
        public static implicit operator StockLevel(APIUpdateStockRequest stock)
        {
            var newStock = new StockLevel()
            {
                Barcode = stock.Barcode,
                ProductID = stock.ProductID,
                PseudoStockLevel = stock.PseudoStockLevel,
                PseudoStockType = stock.PseudoStockType,
                SalesChannelID = stock.SalesChannelID,
                SKU = stock.SKU,
                StockQuantity = stock.StockQuantity,
                SupplierName = stock.SupplierName,
                SupplierSKU = stock.SupplierSKU,
                UpdatePseudoStock = stock.UpdatePseudoStock,
                UpdatePseudoStockType = stock.UpdatePseudoStockType,
                UpdateRealStock = stock.UpdateRealStock
            };

            return newStock;
        }

        #endregion
    }
}
