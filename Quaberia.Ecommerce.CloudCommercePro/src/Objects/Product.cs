/*
 * Wraps the product service's APIProduct in a Product class that adds an ExternalId, fault and
 * error holders, custom fields and a product range, and serializes to XML under the APIProduct and
 * APIProducts element names. ProductList converts a whole APIProductList by passing each entry
 * through Product's implicit operator from APIProduct, and a reverse operator turns a Product back
 * into an APIProduct. Both conversions carry the same set of product fields; the wrapper-only
 * members keep their constructor defaults on the way in and are dropped on the way out. The
 * ShouldSerialize methods let the serializer omit empty extra sections.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;
using Quaberia.Ecommerce.CloudCommercePro.Objects.Products;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// XmlType makes the list serialize under the APIProducts element name rather than the class
    /// name.
    /// </summary>
    [XmlType("APIProducts")]
    public class ProductList : List<Product>
    {
        /// <summary>
        /// Converts a paged product service result; entries come only from the products array, so
        /// TotalCount decides whether the loop runs but not how many products are added.
        /// </summary>
        public static implicit operator
            ProductList(APIProductList apiProducts)
        {
            var retVal = new ProductList();

            // A null result, or a TotalCount of zero or below, returns an empty list instead of
            // null.
            if (apiProducts != null &&
                apiProducts.TotalCount > 0)
            {
                foreach (var product in apiProducts.products)
                {
                    // Adding an APIProduct to a List<Product> invokes Product's implicit operator
                    // from APIProduct for each entry.
                    retVal.Add(product);
                }
            }

            return retVal;
        }
    }


    /// <summary>
    /// XmlType gives each product the service entity's element name, APIProduct, in the XML output.
    /// </summary>
    [XmlType("APIProduct")]
    public class Product
        : IHasExternalId,
        IHasErrorCollection,
        IHasCustomFieldCollection,
        IHasApiFaultCollection
    {
        /// <summary>
        /// Every collection and helper object starts as an empty instance, so callers can add to
        /// them without null checks; images and imageB64Strings are not set here and stay null
        /// until assigned.
        /// </summary>
        public Product()
        {
            ApiFaults = new ApiFaultList();
            Error = new Error();
            CustomFields = new List<CustomField>();

            SupplierProductLinks = new SupplierLinkList();
            SelectedProductRangeOptionValues = new RangeOptionValueList();
            AmazonVariations = new AmazonVariationList();
            EbayVariations = new EbayVariationList();
            packItems = new PackageWithQuantityList();
            SalesChannelLinks = new SalesChannelLinkList();
            StockLocations = new BayStockLevelList();
            OnOrder = new OrderItemList();

            // Created empty here and not set by either conversion, so it has to be filled
            // separately.
            ProductRange = new ProductRange();
        }

        /// <summary>
        /// Now mapped from the APIProduct.ExternalProductId.
        /// Until this class was introduced the core Product.ExternalProductId
        /// was lost when the Product was constructed from a CCP Product.
        /// This is therefore the version of that property mapped from the APIProduct.
        /// </summary>
        public string ExternalId { get; set; }

        public ApiFaultList ApiFaults { get; set; }

        public Error Error { get; set; }

        public int ID { get; set; }

        public int BrandID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ManufacturerSKU { get; set; }

        public DateTime DateAdded { get; set; }

        public SupplierLinkList SupplierProductLinks { get; set; }

        public decimal BasePrice { get; set; }

        public decimal ChannelPrice { get; set; }

        public int VATRateID { get; set; }

        public string BarCodeNumber { get; set; }

        public string AdditionalBarCodes { get; set; }

        public string ASIN { get; set; }

        public int AmazonVariationID { get; set; }

        public string EbayListingID { get; set; }

        public int EbayVariationID { get; set; }

        public int ProductRangeID { get; set; }

        public bool PreOrder { get; set; }

        public bool EndOfLine { get; set; }

        public int LengthMM { get; set; }

        public int WidthMM { get; set; }

        public int HeightMM { get; set; }

        public int WeightGM { get; set; }

        public bool LargeLetterCompatible { get; set; }

        public int ProductType { get; set; }

        public int ProductVATRate { get; set; }

        public string SearchText { get; set; }

        public StatusID StatusID { get; set; }

        public bool AdditionalShippingLabel { get; set; }

        public string ExternalProductId { get; set; }

        public string Thumbs200x200 { get; set; }

        public string Thumbs75x75 { get; set; }

        public string MatchOptions { get; set; }

        public int StockLevel { get; set; }

        public int ChannelPseudoStockLevel { get; set; }

        public RangeOptionValueList SelectedProductRangeOptionValues { get; set; }

        /// <summary>
        /// Both conversions assign this array directly, so the Product and the APIProduct share one
        /// array and changing an element changes the other too.
        /// </summary>
        public string[] imageB64Strings { get; set; }

        public ImageList images { get; set; }
        
        public AmazonVariationList AmazonVariations { get; set; }

        public EbayVariationList EbayVariations { get; set; }

        public PackageWithQuantityList packItems { get; set; }

        public SalesChannelLinkList SalesChannelLinks { get; set; }

        public int PurchaseOrderMaxStock { get; set; }

        public int PurchaseOrderAtStockQuantity { get; set; }

        public int PurchaseOrderStockType { get; set; }

        public int PurchaseOrderBoxQuantity { get; set; }

        public int ProductStockType { get; set; }

        public int DispatchIdentifierOption { get; set; }

        public BayStockLevelList StockLocations { get; set; }

        public OrderItemList OnOrder { get; set; }


        /// <summary>
        /// The product range is retrieved from the CCP ProductRange endpoint,
        /// based on the IntegrationProductEntityMap. It's organised this way
        /// because it's only used by the Amazon Quaberia channels.
        /// </summary>
        public ProductRange ProductRange { get; set; }

        /// <summary>
        /// Populated from the products entity CustomFields.
        /// </summary>
        public List<CustomField> CustomFields { get; set; }


        /// <summary>
        /// Copies the product fields one by one from the service entity. ApiFaults, Error,
        /// CustomFields, ProductRange, the variation, pack item, sales channel link, stock location
        /// and on-order lists are not touched and keep the constructor's empty instances. The
        /// images property stays null.
        /// </summary>
        public static implicit operator
            Product(APIProduct apiProduct)
        {
            // Starting from a new Product means every collection already exists before any fields
            // are copied over it.
            Product newProduct = new Product();

            // ExternalId is taken from ExternalProductId, which is also copied unchanged further
            // down, so the two start equal.
            newProduct.ExternalId = apiProduct.ExternalProductId;
            newProduct.ID = apiProduct.ID;
            newProduct.BrandID = apiProduct.BrandID;
            newProduct.Name = apiProduct.Name;
            newProduct.Description = apiProduct.Description;
            newProduct.ManufacturerSKU = apiProduct.ManufacturerSKU;
            newProduct.DateAdded = apiProduct.DateAdded;
            newProduct.SupplierProductLinks = apiProduct.SupplierProductLinks;
            newProduct.BasePrice = apiProduct.BasePrice;
            newProduct.ChannelPrice = apiProduct.ChannelPrice;
            newProduct.VATRateID = apiProduct.VATRateID;
            newProduct.BarCodeNumber = apiProduct.BarCodeNumber;
            newProduct.AdditionalBarCodes = apiProduct.AdditionalBarCodes;
            newProduct.ASIN = apiProduct.ASIN;
            newProduct.AmazonVariationID = apiProduct.AmazonVariationID;
            newProduct.EbayListingID = apiProduct.EbayListingID;
            newProduct.EbayVariationID = apiProduct.EbayVariationID;
            newProduct.ProductRangeID = apiProduct.ProductRangeID;
            newProduct.PreOrder = apiProduct.PreOrder;
            newProduct.EndOfLine = apiProduct.EndOfLine;           
            newProduct.LengthMM = apiProduct.LengthMM;
            newProduct.WidthMM = apiProduct.WidthMM;
            newProduct.HeightMM = apiProduct.HeightMM;
            newProduct.WeightGM = apiProduct.WeightGM;
            newProduct.LargeLetterCompatible = apiProduct.LargeLetterCompatible;
            newProduct.ProductType = apiProduct.ProductType;
            newProduct.ProductVATRate = apiProduct.VATRateID;
            newProduct.SearchText = apiProduct.SearchText;
            newProduct.StatusID = apiProduct.StatusID;
            newProduct.AdditionalShippingLabel = apiProduct.AdditionalShippingLabel;
            newProduct.ExternalProductId = apiProduct.ExternalProductId;
            newProduct.Thumbs200x200 = apiProduct.Thumbs200x200;
            newProduct.Thumbs75x75 = apiProduct.Thumbs75x75;
            newProduct.MatchOptions = apiProduct.MatchOptions;
            newProduct.StockLevel = apiProduct.StockLevel;
            newProduct.ChannelPseudoStockLevel = apiProduct.ChannelPseudoStockLevel;
            newProduct.SelectedProductRangeOptionValues = apiProduct.SelectedProductRangeOptionValues;
            newProduct.imageB64Strings = apiProduct.imageB64Strings;
            newProduct.PurchaseOrderMaxStock = apiProduct.PurchaseOrderMaxStock;
            newProduct.PurchaseOrderAtStockQuantity = apiProduct.PurchaseOrderAtStockQuantity;
            newProduct.PurchaseOrderStockType = apiProduct.PurchaseOrderStockType;
            newProduct.PurchaseOrderBoxQuantity = apiProduct.PurchaseOrderBoxQuantity;
            newProduct.ProductStockType = apiProduct.ProductStockType;
            newProduct.DispatchIdentifierOption = apiProduct.DispatchIdentifierOption;
            
            return newProduct;
        }

        /// <summary>
        /// Builds an APIProduct from a Product. ExternalId, ApiFaults, Error, CustomFields,
        /// ProductRange, images and the variation, pack item, sales channel link, stock location
        /// and on-order lists are not copied, so changes made only to those do not reach the
        /// result.
        /// </summary>
        public static implicit
            operator APIProduct(Product product)
        {
            // A fresh APIProduct is created on each conversion, and the source Product is only
            // read, never modified.
            APIProduct newProduct = new APIProduct();
            newProduct.ID = product.ID;
            newProduct.BrandID = product.BrandID;
            newProduct.Name = product.Name;
            newProduct.Description = product.Description;
            newProduct.ManufacturerSKU = product.ManufacturerSKU;
            newProduct.DateAdded = product.DateAdded;
            newProduct.SupplierProductLinks = product.SupplierProductLinks;
            newProduct.BasePrice = product.BasePrice;
            newProduct.ChannelPrice = product.ChannelPrice;
            newProduct.VATRateID = product.VATRateID;
            newProduct.BarCodeNumber = product.BarCodeNumber;
            newProduct.AdditionalBarCodes = product.AdditionalBarCodes;
            newProduct.ASIN = product.ASIN;
            newProduct.AmazonVariationID = product.AmazonVariationID;
            newProduct.EbayListingID = product.EbayListingID;
            newProduct.EbayVariationID = product.EbayVariationID;
            newProduct.ProductRangeID = product.ProductRangeID;
            newProduct.PreOrder = product.PreOrder;
            newProduct.EndOfLine = product.EndOfLine;
            newProduct.LengthMM = product.LengthMM;
            newProduct.WidthMM = product.WidthMM;
            newProduct.HeightMM = product.HeightMM;
            newProduct.WeightGM = product.WeightGM;
            newProduct.LargeLetterCompatible = product.LargeLetterCompatible;
            newProduct.ProductType = product.ProductType;
            newProduct.ProductVATRate = product.VATRateID;
            newProduct.SearchText = product.SearchText;
            newProduct.StatusID = product.StatusID;
            newProduct.AdditionalShippingLabel = product.AdditionalShippingLabel;
            // Only ExternalProductId reaches the APIProduct; a value set on ExternalId alone is
            // not carried across.
            newProduct.ExternalProductId = product.ExternalProductId;
            newProduct.Thumbs200x200 = product.Thumbs200x200;
            newProduct.Thumbs75x75 = product.Thumbs75x75;
            newProduct.MatchOptions = product.MatchOptions;
            newProduct.StockLevel = product.StockLevel;
            newProduct.ChannelPseudoStockLevel = product.ChannelPseudoStockLevel;
            newProduct.SelectedProductRangeOptionValues = product.SelectedProductRangeOptionValues;
            newProduct.imageB64Strings = product.imageB64Strings;
            newProduct.PurchaseOrderMaxStock = product.PurchaseOrderMaxStock;
            newProduct.PurchaseOrderAtStockQuantity = product.PurchaseOrderAtStockQuantity;
            newProduct.PurchaseOrderStockType = product.PurchaseOrderStockType;
            newProduct.PurchaseOrderBoxQuantity = product.PurchaseOrderBoxQuantity;
            newProduct.ProductStockType = product.ProductStockType;
            newProduct.DispatchIdentifierOption = product.DispatchIdentifierOption;

            return newProduct;
        }

        /// <summary>
        /// These methods follow the ShouldSerialize-plus-property-name pattern of XmlSerializer,
        /// where returning false omits that property from the output. ExternalId is omitted when it
        /// is null or empty.
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(ExternalId);
        }

        /// <summary>
        /// Omits the fault list when it is null or empty; neither conversion fills it, so it
        /// appears only once a caller adds faults.
        /// </summary>
        public bool ShouldSerializeApiFaults()
        {
            return (ApiFaults != null &&
                    ApiFaults.Count > 0);
        }

        /// <summary>
        /// Error is written only when its Message is non-empty, which leaves out the default Error
        /// created in the constructor until a message is set.
        /// </summary>
        public bool ShouldSerializeError()
        {
            return (Error != null &&
                    !string.IsNullOrEmpty(Error.Message));
        }

        /// <summary>
        /// CustomFields is likewise written only when it holds at least one field.
        /// </summary>
        public bool ShouldSerializeCustomFields()
        {
            return (CustomFields != null &&
                    CustomFields.Count > 0);
        }

        /// <summary>
        /// ProductRange is written only when it exists and has a non-empty Name, so the
        /// constructor's instance stays hidden while its Name is empty.
        /// </summary>
        public bool ShouldSerializeProductRange()
        {
            return (ProductRange != null &&
                    !string.IsNullOrEmpty(ProductRange.Name));
        }
    }
}
