/*
 * Holds a product record in the library's own object model and converts it to and from the
 * generated service type objProduct through two implicit operators, so either type can be passed
 * where the other is expected. Each conversion builds a new object and copies the scalar fields by
 * name. The template mode is mapped member by member. The barcode, location and dimension
 * properties are assigned across directly, so they rely on whatever conversion their types
 * provide. Neither direction checks or transforms a value: prices stay strings and sizes keep the
 * numbers they were given.
 */
using System.Xml.Serialization;
using CloudCommerceProApiProductService = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// XmlSerializer uses objProduct as this class's XML type name instead of Product, which
    /// matches the name of the service type.
    /// </summary>
    [XmlType("objProduct")]
    public class Product
    {
        /// <summary>
        /// Creates the three reference-typed members as empty objects, so code that builds a
        /// Product directly can add barcodes, locations or dimensions without creating the
        /// containers first. The conversion from the service type replaces all three with its own
        /// values.
        /// </summary>
        public Product()
        {
            AdditionalBarcodes = new BarcodeList();
            Locations = new BayList();
            Dimensions = new ProductDimension();
        }

        /// <summary>
        /// No property carries an XmlElement attribute, so XmlSerializer writes each one under its
        /// own name, lower-case spellings included. Renaming a property therefore changes the XML
        /// and also breaks the name-for-name copies in both operators.
        /// </summary>
        public bool isChecked { get; set; }
        public bool isListed { get; set; }
        public string SupplierSKU { get; set; }
                   
        public int ID { get; set; }
        public int UniqueID { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Options { get; set; }
        public string Description { get; set; }
        public string ManufacturerSKU { get; set; }
        /// <summary>
        /// Prices are strings copied exactly as received. Nothing in this class parses, rounds or
        /// formats them.
        /// </summary>
        public string BasePrice { get; set; }
        public int VatRateID { get; set; }
        public string VatRate { get; set; }
        public string Barcode { get; set; }
        public int RangeID { get; set; }
        public string RangeName { get; set; }
        public int PreOrder { get; set; }
        public int EndOfLine { get; set; }
        public int StockLevel { get; set; }
        public int PseudoStockType { get; set; }
        public int PseudoStockLevel { get; set; }
        public int StatusID { get; set; }
        public int SChanLinkID { get; set; }
        public string SChanPrice { get; set; }
        public string SChanGrossPrice { get; set; }
        public int SChanVatRateID { get; set; }
        public int ProductType { get; set; }
        public string SupplierPrice { get; set; }
        /// <summary>
        /// These flat size and weight fields are separate from Dimensions. The conversions copy
        /// both sets without reconciling them, so the two can hold different values.
        /// </summary>
        public int LengthMM { get; set; }
        public int WidthMM { get; set; }
        public int HeightMM { get; set; }
        public int WeightGM { get; set; }
        public int LargeLetterCompatible { get; set; }
        public string ExternalProductId { get; set; }
        public int AdditionalShippingLabel { get; set; }
        public string defaultImageUrl { get; set; }
        public int DeliveryLeadTimeDays { get; set; }
        public int ProductTemplateId { get; set; }
        /// <summary>
        /// Uses the library's own enum rather than the service one. The operators below map between
        /// the two enums by member name.
        /// </summary>
        public TemplateMode ProductTemplateMode { get; set; }
        public BarcodeList AdditionalBarcodes { get; set; }
        public BayList Locations { get; set; }
        public ProductDimension Dimensions { get; set; }
        public bool saveWeightChecked { get; set; }
        public bool saveDimsChecked { get; set; }
        public bool UseDispatchIdentifiers { get; set; }
        public string DispatchIdentifierOption { get; set; }
        public int DispatchIdentifierOptionID { get; set; }

        /// <summary>
        /// Builds a new Product from a service object one field at a time. The operator still runs
        /// for a null reference, so a null argument throws NullReferenceException at the first
        /// field read. The barcode, location and dimension objects made by the constructor are
        /// discarded when those properties are reassigned further down.
        /// </summary>
        public static implicit operator Product(CloudCommerceProApiProductService.objProduct apiProduct)
        {
            Product product = new Product();
            product.isChecked = apiProduct.isChecked;
            product.isListed = apiProduct.isListed;
            product.SupplierSKU = apiProduct.SupplierSKU;
            product.ID = apiProduct.ID;
            product.UniqueID = apiProduct.UniqueID;
            product.Name = apiProduct.Name;
            product.FullName = apiProduct.FullName;
            product.Options = apiProduct.Options;
            product.Description = apiProduct.Description;
            product.ManufacturerSKU = apiProduct.ManufacturerSKU;
            product.BasePrice = apiProduct.BasePrice;
            product.VatRateID = apiProduct.VatRateID;
            product.VatRate = apiProduct.VatRate;
            product.Barcode = apiProduct.Barcode;
            product.RangeID = apiProduct.RangeID;
            product.RangeName = apiProduct.RangeName;
            product.PreOrder = apiProduct.PreOrder;
            product.EndOfLine = apiProduct.EndOfLine;
            product.StockLevel = apiProduct.StockLevel;
            product.PseudoStockType = apiProduct.PseudoStockType;
            product.PseudoStockLevel = apiProduct.PseudoStockLevel;
            product.StatusID = apiProduct.StatusID;
            product.SChanLinkID = apiProduct.SChanLinkID;
            product.SChanPrice = apiProduct.SChanPrice;
            product.SChanGrossPrice = apiProduct.SChanGrossPrice;
            product.SChanVatRateID = apiProduct.SChanVatRateID;
            product.ProductType = apiProduct.ProductType;
            product.SupplierPrice = apiProduct.SupplierPrice;
            product.LengthMM = apiProduct.LengthMM;
            product.WidthMM = apiProduct.WidthMM;
            product.HeightMM = apiProduct.HeightMM;
            product.WeightGM = apiProduct.WeightGM;
            product.LargeLetterCompatible = apiProduct.LargeLetterCompatible;
            product.ExternalProductId = apiProduct.ExternalProductId;
            product.AdditionalShippingLabel = apiProduct.AdditionalShippingLabel;
            product.defaultImageUrl = apiProduct.defaultImageUrl;
            product.DeliveryLeadTimeDays = apiProduct.DeliveryLeadTimeDays;
            product.ProductTemplateId = apiProduct.ProductTemplateId;

            // Maps by member name, not by numeric value, so the two enums may number their members
            // differently. For example, the service's TemplateActive becomes
            // TemplateMode.TemplateActive. A service value outside these three cases matches
            // nothing and leaves ProductTemplateMode at the default value of TemplateMode.
            switch (apiProduct.ProductTemplateMode)
            {
                case CloudCommerceProApiProductService.ProductTemplateMode.NotTemplated:
                    product.ProductTemplateMode = Products.TemplateMode.NotTemplated;
                    break;
                case CloudCommerceProApiProductService.ProductTemplateMode.TemplateActive:
                    product.ProductTemplateMode = Products.TemplateMode.TemplateActive;
                    break;
                case CloudCommerceProApiProductService.ProductTemplateMode.TemplateDisconnected:
                    product.ProductTemplateMode = Products.TemplateMode.TemplateDisconnected;
                    break;
            }

            // These assignments put new objects in place of the constructor's empty ones; they do
            // not fill them. For Dimensions, ProductDimension defines implicit operators to and
            // from the service's ProductDimensions type.
            product.AdditionalBarcodes = apiProduct.AdditionalBarcodes;
            product.Locations = apiProduct.Locations;
            product.Dimensions = apiProduct.Dimensions;
            product.saveWeightChecked = apiProduct.saveWeightChecked;
            product.saveDimsChecked = apiProduct.saveDimsChecked;
            product.UseDispatchIdentifiers = apiProduct.UseDispatchIdentifiers;
            product.DispatchIdentifierOption = apiProduct.DispatchIdentifierOption;
            product.DispatchIdentifierOptionID = apiProduct.DispatchIdentifierOptionID;

            return product; 
        }

        /// <summary>
        /// Reverse mapping: creates a fresh service object and copies the same fields back.
        /// Converting a Product out and back in gives a separate Product whose scalar fields are
        /// equal, provided its template mode is one of the three mapped members. A null Product
        /// throws NullReferenceException at the first read.
        /// </summary>
        public static implicit operator CloudCommerceProApiProductService.objProduct(Product product)
        {
            CloudCommerceProApiProductService.objProduct apiProduct = new CloudCommerceProApiProductService.objProduct();
            apiProduct.isChecked = product.isChecked;
            apiProduct.isListed = product.isListed;
            apiProduct.SupplierSKU = product.SupplierSKU;
            apiProduct.ID = product.ID;
            apiProduct.UniqueID = product.UniqueID;
            apiProduct.Name = product.Name;
            apiProduct.FullName = product.FullName;
            apiProduct.Options = product.Options;
            apiProduct.Description = product.Description;
            apiProduct.ManufacturerSKU = product.ManufacturerSKU;
            apiProduct.BasePrice = product.BasePrice;
            apiProduct.VatRateID = product.VatRateID;
            apiProduct.VatRate = product.VatRate;
            apiProduct.Barcode = product.Barcode;
            apiProduct.RangeID = product.RangeID;
            apiProduct.RangeName = product.RangeName;
            apiProduct.PreOrder = product.PreOrder;
            apiProduct.EndOfLine = product.EndOfLine;
            apiProduct.StockLevel = product.StockLevel;
            apiProduct.PseudoStockType = product.PseudoStockType;
            apiProduct.PseudoStockLevel = product.PseudoStockLevel;
            apiProduct.StatusID = product.StatusID;
            apiProduct.SChanLinkID = product.SChanLinkID;
            apiProduct.SChanPrice = product.SChanPrice;
            apiProduct.SChanGrossPrice = product.SChanGrossPrice;
            apiProduct.SChanVatRateID = product.SChanVatRateID;
            apiProduct.ProductType = product.ProductType;
            apiProduct.SupplierPrice = product.SupplierPrice;
            apiProduct.LengthMM = product.LengthMM;
            apiProduct.WidthMM = product.WidthMM;
            apiProduct.HeightMM = product.HeightMM;
            apiProduct.WeightGM = product.WeightGM;
            apiProduct.LargeLetterCompatible = product.LargeLetterCompatible;
            apiProduct.ExternalProductId = product.ExternalProductId;
            apiProduct.AdditionalShippingLabel = product.AdditionalShippingLabel;
            apiProduct.defaultImageUrl = product.defaultImageUrl;
            apiProduct.DeliveryLeadTimeDays = product.DeliveryLeadTimeDays;
            apiProduct.ProductTemplateId = product.ProductTemplateId;

            // A TemplateMode value other than the three named members leaves the service property
            // at the value a new objProduct starts with.
            switch (product.ProductTemplateMode)
            {
                case Products.TemplateMode.NotTemplated:
                    apiProduct.ProductTemplateMode = CloudCommerceProApiProductService.ProductTemplateMode.NotTemplated;
                    break;
                case Products.TemplateMode.TemplateActive:
                    apiProduct.ProductTemplateMode = CloudCommerceProApiProductService.ProductTemplateMode.TemplateActive;
                    break;
                case Products.TemplateMode.TemplateDisconnected:
                    apiProduct.ProductTemplateMode = CloudCommerceProApiProductService.ProductTemplateMode.TemplateDisconnected;
                    break;
            }

            // If any of these properties has been set to null, the result depends on how that
            // property's conversion handles null. The constructor only guarantees non-null values
            // for a Product created directly.
            apiProduct.AdditionalBarcodes = product.AdditionalBarcodes;
            apiProduct.Locations = product.Locations;
            apiProduct.Dimensions = product.Dimensions;
            apiProduct.saveWeightChecked = product.saveWeightChecked;
            apiProduct.saveDimsChecked = product.saveDimsChecked;
            apiProduct.UseDispatchIdentifiers = product.UseDispatchIdentifiers;
            apiProduct.DispatchIdentifierOption = product.DispatchIdentifierOption;
            apiProduct.DispatchIdentifierOptionID = product.DispatchIdentifierOptionID;

            return apiProduct;
        }
    }
}
