/*
 * Converts an object between a set of generated service-client types and their counterparts in
 * parallel sandbox namespaces by building an AutoMapper configuration on every call. The single
 * method first registers the source-to-destination pair the caller asked for. It then registers a
 * fixed catalog of type pairs grouped by service area: customers, orders, product ranges,
 * products, returns and transactions. AutoMapper matches members by name and uses the catalog to
 * convert nested objects and collections whose types differ between the two namespaces. Queries
 * and requests go from the standard namespace to the sandbox one and results come back the other
 * way, while product range, product and transaction types are registered in both directions.
 */
using AutoMapper;

namespace Quaberia.Ecommerce.CloudCommercePro.Helpers
{
    /// <summary>
    /// Holds no fields, so no mapper or configuration is kept between calls, and callers need no
    /// setup before using Map.
    /// </summary>
    public static class SandboxHelper
    {
        /// <summary>
        /// Returns a new Y filled from the members of input. AutoMapper must be able to match X's
        /// and Y's members by name. Any member whose type differs between the two sides needs its
        /// own pair in the catalog below, otherwise AutoMapper throws when it reaches that member
        /// during mapping. For example, Map&lt;CloudCommerceProApiOrderService.ApiOrderQuery,
        /// CloudCommerceProApiOrderServiceSandbox.ApiOrderQuery&gt;(query) yields a query object of
        /// the sandbox type.
        /// </summary>
        public static Y Map<X,Y>(X input)
        {
            // A fresh MapperConfiguration is built on each call, so every conversion repeats the
            // setup work for the whole catalog below. Because nothing is cached, a change to the
            // catalog applies to the very next call.
            var config = new MapperConfiguration(cfg =>
            {
                // Registering the requested pair first gives the top-level conversion a map even
                // when X and Y are not listed in the catalog, such as two types from unrelated
                // namespaces with matching property names. Nested members of those types still
                // depend on the catalog.
                cfg.CreateMap<X, Y>();

                //Customer Service Maps
                cfg.CreateMap<CloudCommerceProApiCustomerService.SetSageAccountIDRequest, CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest>();
                // In the customer area, only the request above goes standard-to-sandbox. The
                // customer, its type, its payment terms and the fault types come back
                // sandbox-to-standard, so members of these types inside a sandbox customer are
                // converted too.
                cfg.CreateMap<CloudCommerceProApiCustomerServiceSandbox.APICustomer, CloudCommerceProApiCustomerService.APICustomer>();
                cfg.CreateMap<CloudCommerceProApiCustomerServiceSandbox.APICustomerType, CloudCommerceProApiCustomerService.APICustomerType>();
                cfg.CreateMap<CloudCommerceProApiCustomerServiceSandbox.APICustomerPaymentTerms, CloudCommerceProApiCustomerService.APICustomerPaymentTerms>();
                cfg.CreateMap<CloudCommerceProApiCustomerServiceSandbox.ApiFault, CloudCommerceProApiCustomerService.ApiFault>();
                cfg.CreateMap<CloudCommerceProApiCustomerServiceSandbox.ErrorCodeType, CloudCommerceProApiCustomerService.ErrorCodeType>();
                // Each service namespace defines its own ApiFault, error code and fault type
                // classes, so the fault pairs are repeated per service area. A pair between one
                // namespace's types does not cover another namespace's types.
                cfg.CreateMap<CloudCommerceProApiCustomerServiceSandbox.CCPApiFaultType, CloudCommerceProApiCustomerService.CCPApiFaultType>();

                //CloudCommerceProApiOrderService Maps
                cfg.CreateMap<CloudCommerceProApiOrderService.ApiOrderQuery, CloudCommerceProApiOrderServiceSandbox.ApiOrderQuery>();
                // In the order area, only the query goes standard-to-sandbox. The response and all
                // the remaining order types are mapped sandbox-to-standard, so converting a
                // sandbox order query response descends through these pairs as far as its members
                // reach.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ApiOrderQueryResponse, CloudCommerceProApiOrderService.ApiOrderQueryResponse>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ResponseObjectOfOrderDetail, CloudCommerceProApiOrderService.ResponseObjectOfOrderDetail>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.APIOrder, CloudCommerceProApiOrderService.APIOrder>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.APIOrderItem, CloudCommerceProApiOrderService.APIOrderItem>();
                // Sales channel, channel link and channel type pairs let any member of these types
                // inside an order or order detail convert along with it.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.APISalesChannel, CloudCommerceProApiOrderService.APISalesChannel>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.OrderPickStatus, CloudCommerceProApiOrderService.OrderPickStatus>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.DropShipSupplier, CloudCommerceProApiOrderService.DropShipSupplier>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.OrderDetail, CloudCommerceProApiOrderService.OrderDetail>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.SalesChannel, CloudCommerceProApiOrderService.SalesChannel>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.WarehouseSalesChannelLink, CloudCommerceProApiOrderService.WarehouseSalesChannelLink>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.DispatchType, CloudCommerceProApiOrderService.DispatchType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CustomerType, CloudCommerceProApiOrderService.CustomerType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.SalesChannelType, CloudCommerceProApiOrderService.SalesChannelType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.Address, CloudCommerceProApiOrderService.Address>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.IStatusID, CloudCommerceProApiOrderService.IStatusID>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.APIOrderShippingAddress, CloudCommerceProApiOrderService.APIOrderShippingAddress>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.APIOrderBillingAddress, CloudCommerceProApiOrderService.APIOrderBillingAddress>();
                // Order items and their metadata. AutoMapper maps arrays and lists of a type
                // automatically once the pair for the element type is registered, so no separate
                // collection maps are needed.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ccpCustomerOrderItem, CloudCommerceProApiOrderService.ccpCustomerOrderItem>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CCPSaleItemMeta, CloudCommerceProApiOrderService.CCPSaleItemMeta>();
                // These product, barcode, factory, option, range, type, stock type and dispatch
                // option classes belong to the order service namespace. They are separate from the
                // product range and product service classes of the same names registered further
                // down.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.Product, CloudCommerceProApiOrderService.Product>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductBarcode, CloudCommerceProApiOrderService.ProductBarcode>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductBarcode, CloudCommerceProApiOrderService.ProductBarcodeType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.Factory, CloudCommerceProApiOrderService.Factory>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductFactoryLink, CloudCommerceProApiOrderService.ProductFactoryLink>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductOptionValue, CloudCommerceProApiOrderService.ProductOptionValue>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductRange, CloudCommerceProApiOrderService.ProductRange>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductType, CloudCommerceProApiOrderService.ProductType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductStockType, CloudCommerceProApiOrderService.ProductStockType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ProductDispatchIdentifierOption, CloudCommerceProApiOrderService.ProductDispatchIdentifierOption>();
                // Customer and CustomerOrder here are the order service's own classes, distinct
                // from the customer service's APICustomer above, so they need pairs within the
                // order namespace.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.Customer, CloudCommerceProApiOrderService.Customer>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CustomerOrder, CloudCommerceProApiOrderService.CustomerOrder>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.APIOrderShippingAddress, CloudCommerceProApiOrderService.APIOrderShippingAddress>();
                // Courier selection, label, CSV and VAT evaluation types are listed so that any
                // member of these types inside a converted order has a map. A missing pair
                // surfaces only when Map reaches such a member, as an AutoMapper exception.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.BrandCourierSelection, CloudCommerceProApiOrderService.BrandCourierSelection>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.BrandCourierSelectionProduct, CloudCommerceProApiOrderService.BrandCourierSelectionProduct>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.BrandCourierSelectionRules, CloudCommerceProApiOrderService.BrandCourierSelectionRules>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.BrandCourierSelectionType, CloudCommerceProApiOrderService.BrandCourierSelectionType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.LabelType, CloudCommerceProApiOrderService.LabelType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.SendCSV, CloudCommerceProApiOrderService.SendCSV>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.VATEvaluationType, CloudCommerceProApiOrderService.VATEvaluationType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CourierServicesRules, CloudCommerceProApiOrderService.CourierServicesRules>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.APICommunicationMode, CloudCommerceProApiOrderService.APICommunicationMode>();
                // Dispatch and shipment records with their courier type, converted whenever an
                // order value carries them.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CustomerOrderDispatch, CloudCommerceProApiOrderService.CustomerOrderDispatch>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CustomerOrderShipment, CloudCommerceProApiOrderService.CustomerOrderShipment>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ShippingCourierType, CloudCommerceProApiOrderService.ShippingCourierType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CustomerOrderDispatch, CloudCommerceProApiOrderService.CustomerOrderDispatch>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CustomerOrder, CloudCommerceProApiOrderService.CustomerOrder>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.Customer, CloudCommerceProApiOrderService.Customer>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.Country, CloudCommerceProApiOrderService.Country>();
                // Order service fault types are mapped only sandbox-to-standard, like the rest of
                // the order results.
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ApiFault, CloudCommerceProApiOrderService.ApiFault>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ErrorCodeType, CloudCommerceProApiOrderService.ErrorCodeType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CCPApiFaultType, CloudCommerceProApiOrderService.CCPApiFaultType>();

                //CloudCommerceProApiProductRangeService Maps
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIProductRange, CloudCommerceProApiProductRangeServiceSandbox.APIProductRange>();
                // This is the standard-to-sandbox half of the product range area. It lets a whole
                // range tree convert into sandbox types, including its options, option values,
                // products, images, variations, packages, barcodes, warehouse bays, dimensions,
                // sales channel links, stock levels and supplier links.
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIProductRange, CloudCommerceProApiProductRangeServiceSandbox.APIProductRange>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.StatusID, CloudCommerceProApiProductRangeServiceSandbox.StatusID>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIProductRangeOption, CloudCommerceProApiProductRangeServiceSandbox.APIProductRangeOption>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIProductRangeOptionValue, CloudCommerceProApiProductRangeServiceSandbox.APIProductRangeOptionValue>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIProduct, CloudCommerceProApiProductRangeServiceSandbox.APIProduct>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIProductImage, CloudCommerceProApiProductRangeServiceSandbox.APIProductImage>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIAmazonVariation, CloudCommerceProApiProductRangeServiceSandbox.APIAmazonVariation>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIEbayVariation, CloudCommerceProApiProductRangeServiceSandbox.APIEbayVariation>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.PackageProductWithQuantity, CloudCommerceProApiProductRangeServiceSandbox.PackageProductWithQuantity>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.objProduct, CloudCommerceProApiProductRangeServiceSandbox.objProduct>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductTemplateMode, CloudCommerceProApiProductRangeServiceSandbox.ProductTemplateMode>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductBarcode, CloudCommerceProApiProductRangeServiceSandbox.ProductBarcode>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductBarcodeType, CloudCommerceProApiProductRangeServiceSandbox.ProductBarcodeType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.WarehouseBay, CloudCommerceProApiProductRangeServiceSandbox.WarehouseBay>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.WarehouseBayType, CloudCommerceProApiProductRangeServiceSandbox.WarehouseBayType>();
                // Product, Factory and the related types here belong to the product range
                // namespace. Each service's copies of these classes are distinct types, so each
                // needs its own pairs.
                cfg.CreateMap<CloudCommerceProApiProductRangeService.Product, CloudCommerceProApiProductRangeServiceSandbox.Product>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.Factory, CloudCommerceProApiProductRangeServiceSandbox.Factory>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductType, CloudCommerceProApiProductRangeServiceSandbox.ProductType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductStockType, CloudCommerceProApiProductRangeServiceSandbox.ProductStockType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductDispatchIdentifierOption, CloudCommerceProApiProductRangeServiceSandbox.ProductDispatchIdentifierOption>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductOptionValue, CloudCommerceProApiProductRangeServiceSandbox.ProductOptionValue>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductRange, CloudCommerceProApiProductRangeServiceSandbox.ProductRange>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ProductDimensions, CloudCommerceProApiProductRangeServiceSandbox.ProductDimensions>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APISalesChannelLink, CloudCommerceProApiProductRangeServiceSandbox.APISalesChannelLink>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.ItemBayStockLevel, CloudCommerceProApiProductRangeServiceSandbox.ItemBayStockLevel>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.SupplierOrderItem, CloudCommerceProApiProductRangeServiceSandbox.SupplierOrderItem>();
                cfg.CreateMap<CloudCommerceProApiProductRangeService.APIProductSupplierLink, CloudCommerceProApiProductRangeServiceSandbox.APIProductSupplierLink>();
                // This is the sandbox-to-standard half of the product range area and mirrors the
                // pairs above in reverse, so a range read back from the sandbox converts to
                // standard types. A member type added to one half needs a matching pair in the
                // other half for round trips to work.
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIProductRange, CloudCommerceProApiProductRangeService.APIProductRange>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.StatusID, CloudCommerceProApiProductRangeService.StatusID>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIProductRangeOption, CloudCommerceProApiProductRangeService.APIProductRangeOption>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIProductRangeOptionValue, CloudCommerceProApiProductRangeService.APIProductRangeOptionValue>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIProduct, CloudCommerceProApiProductRangeService.APIProduct>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIProductImage, CloudCommerceProApiProductRangeService.APIProductImage>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIAmazonVariation, CloudCommerceProApiProductRangeService.APIAmazonVariation>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIEbayVariation, CloudCommerceProApiProductRangeService.APIEbayVariation>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.PackageProductWithQuantity, CloudCommerceProApiProductRangeService.PackageProductWithQuantity>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.objProduct, CloudCommerceProApiProductRangeService.objProduct>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductTemplateMode, CloudCommerceProApiProductRangeService.ProductTemplateMode>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductBarcode, CloudCommerceProApiProductRangeService.ProductBarcode>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductBarcodeType, CloudCommerceProApiProductRangeService.ProductBarcodeType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.WarehouseBay, CloudCommerceProApiProductRangeService.WarehouseBay>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.WarehouseBayType, CloudCommerceProApiProductRangeService.WarehouseBayType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.Product, CloudCommerceProApiProductRangeService.Product>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.Factory, CloudCommerceProApiProductRangeService.Factory>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductType, CloudCommerceProApiProductRangeService.ProductType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductStockType, CloudCommerceProApiProductRangeService.ProductStockType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductDispatchIdentifierOption, CloudCommerceProApiProductRangeService.ProductDispatchIdentifierOption>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductOptionValue, CloudCommerceProApiProductRangeService.ProductOptionValue>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductRange, CloudCommerceProApiProductRangeService.ProductRange>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ProductDimensions, CloudCommerceProApiProductRangeService.ProductDimensions>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APISalesChannelLink, CloudCommerceProApiProductRangeService.APISalesChannelLink>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ItemBayStockLevel, CloudCommerceProApiProductRangeService.ItemBayStockLevel>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.SupplierOrderItem, CloudCommerceProApiProductRangeService.SupplierOrderItem>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.APIProductSupplierLink, CloudCommerceProApiProductRangeService.APIProductSupplierLink>();
                // Range fault types are registered only sandbox-to-standard, matching the results
                // that come back from the sandbox.
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ApiFault, CloudCommerceProApiProductRangeService.ApiFault>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.ErrorCodeType, CloudCommerceProApiProductRangeService.ErrorCodeType>();
                cfg.CreateMap<CloudCommerceProApiProductRangeServiceSandbox.CCPApiFaultType, CloudCommerceProApiProductRangeService.CCPApiFaultType>();


                //CloudCommerceProApiProductService Maps
                cfg.CreateMap<CloudCommerceProApiProductService.APIProductGetProductListRequest, CloudCommerceProApiProductServiceSandbox.APIProductGetProductListRequest>();
                // In the product area, the list request, the list itself and every type it can
                // nest go standard-to-sandbox, including stock level records.
                cfg.CreateMap<CloudCommerceProApiProductService.APIProductList, CloudCommerceProApiProductServiceSandbox.APIProductList>();
                cfg.CreateMap<CloudCommerceProApiProductService.APIProduct, CloudCommerceProApiProductServiceSandbox.APIProduct>();
                cfg.CreateMap<CloudCommerceProApiProductService.APIProductSupplierLink, CloudCommerceProApiProductServiceSandbox.APIProductSupplierLink>();
                cfg.CreateMap<CloudCommerceProApiProductService.StatusID, CloudCommerceProApiProductServiceSandbox.StatusID>();
                cfg.CreateMap<CloudCommerceProApiProductService.APIProductRangeOptionValue, CloudCommerceProApiProductServiceSandbox.APIProductRangeOptionValue>();
                cfg.CreateMap<CloudCommerceProApiProductService.APIProductImage, CloudCommerceProApiProductServiceSandbox.APIProductImage>();
                cfg.CreateMap<CloudCommerceProApiProductService.APIAmazonVariation, CloudCommerceProApiProductServiceSandbox.APIAmazonVariation>();
                cfg.CreateMap<CloudCommerceProApiProductService.APIEbayVariation, CloudCommerceProApiProductServiceSandbox.APIEbayVariation>();
                cfg.CreateMap<CloudCommerceProApiProductService.PackageProductWithQuantity, CloudCommerceProApiProductServiceSandbox.PackageProductWithQuantity>();
                cfg.CreateMap<CloudCommerceProApiProductService.APISalesChannelLink, CloudCommerceProApiProductServiceSandbox.APISalesChannelLink>();
                cfg.CreateMap<CloudCommerceProApiProductService.ItemBayStockLevel, CloudCommerceProApiProductServiceSandbox.ItemBayStockLevel>();
                cfg.CreateMap<CloudCommerceProApiProductService.SupplierOrderItem, CloudCommerceProApiProductServiceSandbox.SupplierOrderItem>();
                cfg.CreateMap<CloudCommerceProApiProductService.APIProductStockLevel, CloudCommerceProApiProductServiceSandbox.APIProductStockLevel>();
                // Unlike most other areas, product fault types are also mapped standard-to-sandbox
                // here, and their reverse pairs close this group.
                cfg.CreateMap<CloudCommerceProApiProductService.ApiFault, CloudCommerceProApiProductServiceSandbox.ApiFault>();
                cfg.CreateMap<CloudCommerceProApiProductService.ErrorCodeType, CloudCommerceProApiProductServiceSandbox.ErrorCodeType>();
                cfg.CreateMap<CloudCommerceProApiProductService.CCPApiFaultType, CloudCommerceProApiProductServiceSandbox.CCPApiFaultType>();
                // This is the sandbox-to-standard half of the product area. The list request has
                // no reverse pair, so only the list and its contents convert back.
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIProductList, CloudCommerceProApiProductService.APIProductList>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIProduct, CloudCommerceProApiProductService.APIProduct>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIProductSupplierLink, CloudCommerceProApiProductService.APIProductSupplierLink>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.StatusID, CloudCommerceProApiProductService.StatusID>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIProductRangeOptionValue, CloudCommerceProApiProductService.APIProductRangeOptionValue>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIProductImage, CloudCommerceProApiProductService.APIProductImage>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIAmazonVariation, CloudCommerceProApiProductService.APIAmazonVariation>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIEbayVariation, CloudCommerceProApiProductService.APIEbayVariation>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.PackageProductWithQuantity, CloudCommerceProApiProductService.PackageProductWithQuantity>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APISalesChannelLink, CloudCommerceProApiProductService.APISalesChannelLink>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.ItemBayStockLevel, CloudCommerceProApiProductService.ItemBayStockLevel>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.SupplierOrderItem, CloudCommerceProApiProductService.SupplierOrderItem>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.APIProductStockLevel, CloudCommerceProApiProductService.APIProductStockLevel>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.ApiFault, CloudCommerceProApiProductService.ApiFault>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.ErrorCodeType, CloudCommerceProApiProductService.ErrorCodeType>();
                cfg.CreateMap<CloudCommerceProApiProductServiceSandbox.CCPApiFaultType, CloudCommerceProApiProductService.CCPApiFaultType>();

                //CloudCommerceProApiReturnService Maps
                cfg.CreateMap<CloudCommerceProApiReturnService.OrderReturnsQuery, CloudCommerceProApiReturnServiceSandbox.OrderReturnsQuery>();
                // In the returns area, the returns query goes standard-to-sandbox, and returned
                // orders with their items come back sandbox-to-standard.
                cfg.CreateMap<CloudCommerceProApiReturnServiceSandbox.OrderReturn, CloudCommerceProApiReturnService.OrderReturn>();
                cfg.CreateMap<CloudCommerceProApiReturnServiceSandbox.ReturnItem, CloudCommerceProApiReturnService.ReturnItem>();
                // The return service's fault pair; members typed with this fault class convert
                // only sandbox-to-standard.
                cfg.CreateMap<CloudCommerceProApiReturnServiceSandbox.ApiFault, CloudCommerceProApiReturnService.ApiFault>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.ErrorCodeType, CloudCommerceProApiReturnService.ErrorCodeType>();
                cfg.CreateMap<CloudCommerceProApiOrderServiceSandbox.CCPApiFaultType, CloudCommerceProApiReturnService.CCPApiFaultType>();

                //CloudCommerceProApiTransactionService Maps
                cfg.CreateMap<CloudCommerceProApiTransactionService.TransactionQuery, CloudCommerceProApiTransactionServiceSandbox.TransactionQuery>();
                // This is the standard-to-sandbox half of the transaction area. It covers the
                // query and the transaction wrapper with its invoices, invoice items, credit
                // notes, payment items, receipts, payments, allocations and status types.
                cfg.CreateMap<CloudCommerceProApiTransactionService.TransactionType, CloudCommerceProApiTransactionServiceSandbox.TransactionType>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.TransactionWrapper, CloudCommerceProApiTransactionServiceSandbox.TransactionWrapper>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.TransactionType, CloudCommerceProApiTransactionServiceSandbox.TransactionType>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.SalesInvoice, CloudCommerceProApiTransactionServiceSandbox.SalesInvoice>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.SageInvoiceItem, CloudCommerceProApiTransactionServiceSandbox.SageInvoiceItem>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.StatusID, CloudCommerceProApiTransactionServiceSandbox.StatusID>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.SalesCreditNote, CloudCommerceProApiTransactionServiceSandbox.SalesCreditNote>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.PaymentItem, CloudCommerceProApiTransactionServiceSandbox.PaymentItem>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.SalesReceipt, CloudCommerceProApiTransactionServiceSandbox.SalesReceipt>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.SalesPayment, CloudCommerceProApiTransactionServiceSandbox.SalesPayment>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.SalesAllocation, CloudCommerceProApiTransactionServiceSandbox.SalesAllocation>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.SageAllocation, CloudCommerceProApiTransactionServiceSandbox.SageAllocation>();
                cfg.CreateMap<CloudCommerceProApiTransactionService.IStatusID, CloudCommerceProApiTransactionServiceSandbox.IStatusID>();
                // This is the sandbox-to-standard half, starting from the query response. A
                // transaction query result therefore converts together with its wrapped invoices,
                // credit notes, receipts, payments and allocations.
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.TransactionQueryResponse, CloudCommerceProApiTransactionService.TransactionQueryResponse>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.TransactionWrapper, CloudCommerceProApiTransactionService.TransactionWrapper>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.TransactionType, CloudCommerceProApiTransactionService.TransactionType>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.SalesInvoice, CloudCommerceProApiTransactionService.SalesInvoice>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.SageInvoiceItem, CloudCommerceProApiTransactionService.SageInvoiceItem>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.StatusID, CloudCommerceProApiTransactionService.StatusID>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.SalesCreditNote, CloudCommerceProApiTransactionService.SalesCreditNote>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.PaymentItem, CloudCommerceProApiTransactionService.PaymentItem>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.SalesReceipt, CloudCommerceProApiTransactionService.SalesReceipt>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.SalesPayment, CloudCommerceProApiTransactionService.SalesPayment>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.SalesAllocation, CloudCommerceProApiTransactionService.SalesAllocation>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.SageAllocation, CloudCommerceProApiTransactionService.SageAllocation>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.IStatusID, CloudCommerceProApiTransactionService.IStatusID>();
                // Transaction fault types are mapped sandbox-to-standard only.
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.ApiFault, CloudCommerceProApiTransactionService.ApiFault>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.ErrorCodeType, CloudCommerceProApiTransactionService.ErrorCodeType>();
                cfg.CreateMap<CloudCommerceProApiTransactionServiceSandbox.CCPApiFaultType, CloudCommerceProApiTransactionService.CCPApiFaultType>();
            });

            // Creates the mapper from the configuration built above. Both are local to this call
            // and are dropped when the method returns, so no mapper instance is shared between
            // calls.
            var mapper = config.CreateMapper();
            // Creates a new Y and copies values from input by member name, converting nested
            // values through the registered pairs. Map does not check for unmapped destination
            // members, so any member of Y with no matching source member keeps the value Y's
            // constructor gives it.
            return mapper.Map<Y>(input);
        }
    }
}
