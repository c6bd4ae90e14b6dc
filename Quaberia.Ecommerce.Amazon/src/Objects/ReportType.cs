namespace Quaberia.Ecommerce.Amazon.Objects
{
    /// <summary>
    /// Use GetReportList to retrieve the list of report requests that you have submitted.These reports are only available for 90 days
    /// </summary>
    public enum ReportType
    {
        #region Listings
        /// <summary>
        /// [GET_FLAT_FILE_OPEN_LISTINGS_DATA_] a tab-delimited flat file report which returns active and inactive listings, listings incomplete information from seller, inactive listings incomplete information from seller, pending messages from Amazon. Include up to 10K SKUs.
        /// </summary>
        _GET_FLAT_FILE_OPEN_LISTINGS_DATA_ = 0,

        /// <summary>
        /// [GET_MERCHANT_LISTINGS_ALL_DATA_] flat-file, tab-delimited report of listings that have been submitted by the merchant and are available through Amazon. This report includes all products, regardless of status, including products marked as incomplete by Amazon. For each listing (SKU), the report contains details such as the condition of the product, SKU quantity, and the Amazon Selling Price. If you are creating inventory and pricing reports for display on your website, Amazon recommends that you use this report.
        /// </summary>
        _GET_MERCHANT_LISTINGS_ALL_DATA_ = 1,

        /// <summary>
        /// [GET_MERCHANT_LISTINGS_DATA_] returns a flat-file, tab-delimited report of your active listings.
        /// </summary>
        _GET_MERCHANT_LISTINGS_DATA_ = 2,

        /// <summary>
        /// [GET_MERCHANT_LISTINGS_INACTIVE_DATA_] these are listings that are incomplete for several reasons: listings with quantities, invalid listings that have no product matches, listings with cancelled expiration dates, and listings with cancelled SKUs.
        /// </summary>
        _GET_MERCHANT_LISTINGS_INACTIVE_DATA_ = 3,

        /// <summary>
        /// [GET_MERCHANT_LISTINGS_DATA_BACK_COMPAT_] returns the same report as GET_MERCHANT_LISTINGS_DATA, but in a format that is compatible with legacy applications written for the Amazon Seller Exchange API.
        /// </summary>
        _GET_MERCHANT_LISTINGS_DATA_BACK_COMPAT_ = 4,

        /// <summary>
        /// [GET_MERCHANT_LISTINGS_DATA_LITE_] returns a flat-file, tab-delimited report of your active listings but with lesser data than the GET_MERCHANT_LISTINGS_DATA report.
        /// </summary>
        _GET_MERCHANT_LISTINGS_DATA_LITE_ = 5,

        /// <summary>
        /// [GET_MERCHANT_LISTINGS_DATA_LITER_] returns a flat-file, tab-delimited report of your active listings based on quantities.
        /// </summary>
        _GET_MERCHANT_LISTINGS_DATA_LITER_ = 6,

        /// <summary>
        /// [GET_MERCHANT_CANCELLED_LISTINGS_DATA_] these are listings that were cancelled and removed from the website.
        /// </summary>
        _GET_MERCHANT_CANCELLED_LISTINGS_DATA_ = 7,
        #endregion

        #region Orders
        /// <summary>
        /// [GET_CONVERGED_FLAT_FILE_SOLD_LISTINGS_DATA_] returns a flat-file, tab-delimited report of all sales made to Amazon. This report can include all orders,
        /// pending, shipped, unshipped, and cancelled. Typically, returns data from the previous day.
        /// </summary>
        _GET_CONVERGED_FLAT_FILE_SOLD_LISTINGS_DATA_ = 8,

        /// <summary>
        /// [GET_FLAT_FILE_ACTIONABLE_ORDER_DATA_] returns a flat-file, tab-delimited report of orders three days or less pending fulfillment. You can use this report to retrieve orders that you sold because they were in Amazon's buy box but may not fulfill. You can request this report a maximum of 48 times per day.
        /// </summary>
        _GET_FLAT_FILE_ACTIONABLE_ORDER_DATA_ = 9,

        /// <summary>
        /// [GET_FLAT_FILE_ORDERS_DATA_] returns a flat-file, tab-delimited report of orders fulfilled by the seller over the last four months. You can request this report a maximum of 48 times per day.
        /// </summary>
        _GET_FLAT_FILE_ORDERS_DATA_ = 10,

        /// <summary>
        /// [GET_CONVERGED_FLAT_FILE_ORDER_REPORT_DATA_] returns a report that is used to acknowledge and ship orders that do not use a third-party order management or tracking system to manage the shipment of merchant-fulfilled orders. This report tab-delimited.
        /// </summary>
        _GET_CONVERGED_FLAT_FILE_ORDER_REPORT_DATA_ = 11,

        /// <summary>
        /// [GET_FLAT_FILE_ALL_ORDERS_DATA_BY_LAST_UPDATE_] returns a flat-file, tab-delimited report of all active and archived orders sorted by the time of their last update.
        /// </summary>
        _GET_FLAT_FILE_ALL_ORDERS_DATA_BY_LAST_UPDATE_ = 12,

        /// <summary>
        /// [GET_FLAT_FILE_ALL_ORDERS_DATA_BY_ORDER_DATE_] returns a flat-file, tab-delimited report of all active and archived orders sorted by order creation time. You can request this report a maximum of 48 times per day.
        /// </summary>
        _GET_FLAT_FILE_ALL_ORDERS_DATA_BY_ORDER_DATE_ = 13,

        /// <summary>
        /// [GET_FLAT_FILE_ARCHIVED_ORDERS_DATA_BY_ORDER_DATE_] returns a report of archived orders sorted by order creation time. Archived orders are orders that are more than 90 days old or were cancelled.
        /// </summary>
        _GET_FLAT_FILE_ARCHIVED_ORDERS_DATA_BY_ORDER_DATE_ = 14,

        /// <summary>
        /// [GET_XML_ALL_ORDERS_DATA_BY_LAST_UPDATE_] returns an XML report of all active and archived orders sorted by the time of their last update.
        /// </summary>
        _GET_XML_ALL_ORDERS_DATA_BY_LAST_UPDATE_ = 15,

        /// <summary>
        /// [GET_XML_ALL_ORDERS_DATA_BY_ORDER_DATE_] returns an XML report of all active and archived orders sorted by order creation time. You can request this report a maximum of 48 times per day.
        /// </summary>
        _GET_XML_ALL_ORDERS_DATA_BY_ORDER_DATE_ = 16,

        /// <summary>
        /// [GET_FLAT_FILE_PENDING_ORDERS_DATA_] returns a flat-file, tab-delimited report of orders sorted by date of last update. This report does not include orders that have already shipped.
        /// </summary>
        _GET_FLAT_FILE_PENDING_ORDERS_DATA_ = 17,

        /// <summary>
        /// [GET_PENDING_ORDERS_DATA_] returns a report of orders sorted by date of last update. This report does not include orders that have already shipped. You can request this report a maximum of 48 times per day
        /// </summary>
        _GET_PENDING_ORDERS_DATA_ = 18,

        /// <summary>
        /// [GET_CONVERGED_FLAT_FILE_PENDING_ORDERS_DATA_] returns a report of all orders that do not yet have a shipment confirmation. Typically, returns data for all pending orders.
        /// </summary>
        _GET_CONVERGED_FLAT_FILE_PENDING_ORDERS_DATA_ = 19,
        #endregion

        #region Returns
        /// <summary>
        /// [GET_XML_RETURNS_DATA_BY_RETURN_DATE_] returns an XML report containing order information for all orders that are currently in a returned state.
        /// </summary>
        _GET_XML_RETURNS_DATA_BY_RETURN_DATE_ = 20,

        /// <summary>
        /// [GET_FLAT_FILE_RETURNS_DATA_BY_RETURN_DATE_] returns a flat-file, tab-delimited report containing order information for all orders that are currently in a returned state.
        /// </summary>
        _GET_FLAT_FILE_RETURNS_DATA_BY_RETURN_DATE_ = 21,

        /// <summary>
        /// [GET_XML_MFN_PRIME_RETURNS_REPORT_] returns an XML file to provide merchant-fulfilled shipments in seller fulfilled prime selections and the reimbursement status for each of these shipments.
        /// </summary>
        _GET_XML_MFN_PRIME_RETURNS_REPORT_ = 22,

        /// <summary>
        /// [GET_CSV_MFN_PRIME_RETURNS_REPORT_] returns a comma-delimited file to provide merchant-fulfilled shipments in seller fulfilled prime selections and the reimbursement status for each of these shipments.
        /// </summary>
        _GET_CSV_MFN_PRIME_RETURNS_REPORT_ = 23,

        /// <summary>
        /// [GET_XML_MFN_SKU_RETURN_ATTRIBUTES_REPORT_] returns an XML file that provides items sold with packaging types defined for each FC that it ships from as well as whether the item is sortable or non-sortable for each of those FCs. It also provides the shipping fees that are required for shipping items between two FCs.
        /// </summary>
        _GET_XML_MFN_SKU_RETURN_ATTRIBUTES_REPORT_ = 24,

        /// <summary>
        /// [GET_FLAT_FILE_MFN_SKU_RETURN_ATTRIBUTES_REPORT_] returns a comma-delimited file that provides items sold with packaging types defined for each FC that it ships from as well as whether the item is sortable or non-sortable for each of those FCs. It also provides the shipping fees that are required for shipping items between two FCs.
        /// </summary>
        _GET_FLAT_FILE_MFN_SKU_RETURN_ATTRIBUTES_REPORT_ = 25,
        #endregion

        #region Performance
        /// <summary>
        /// [GET_SELLER_FEEDBACK_DATA_] returns a tab-separated, flat-file report prepared for each marketplace. This report provides the top 10 ASINs with the Seller Feedback count for a given date range.
        /// </summary>
        _GET_SELLER_FEEDBACK_DATA_ = 26,

        /// <summary>
        /// [GET_V1_SELLER_PERFORMANCE_REPORT_] returns a tab-delimited, flat-file report that includes all cases created during the preceding 24 months by buyers requesting refunds or replacements.
        /// </summary>
        _GET_V1_SELLER_PERFORMANCE_REPORT_ = 27,
        #endregion

        #region Fulfillment
        /// <summary>
        /// [GET_AMAZON_FULFILLED_SHIPMENTS_DATA_] returns a flat-file, comma-separated report of shipment activity for Amazon Fulfillment Network (AFN) sales through the Fiscal year.
        /// </summary>
        _GET_AMAZON_FULFILLED_SHIPMENTS_DATA_ = 28,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_CUSTOMER_SHIPMENT_SALES_DATA_] returns a flat-file, comma-separated report of shipment information for an order.
        /// </summary>
        _GET_FBA_FULFILLMENT_CUSTOMER_SHIPMENT_SALES_DATA_ = 29,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_CUSTOMER_SHIPMENT_PROMOTION_DATA_] returns a flat-file, comma-separated report of promotion information for an order.
        /// </summary>
        _GET_FBA_FULFILLMENT_CUSTOMER_SHIPMENT_PROMOTION_DATA_ = 30,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_CUSTOMER_TAXES_DATA_] returns a flat-file, comma-separated monthly report of tax information for all transactions.
        /// </summary>
        _GET_FBA_FULFILLMENT_CUSTOMER_TAXES_DATA_ = 31,
        #endregion

        #region FBAInventory        
        /// <summary>
        /// [GET_AFN_INVENTORY_DATA_] returns a tab-delimited flat-file report of the current quantity of each item to available for sale on Amazon.
        /// </summary>
        _GET_AFN_INVENTORY_DATA_ = 32,

        /// <summary>
        /// [GET_AFN_INVENTORY_DATA_BY_COUNTRY_] returns a tab-delimited, flat-file report of current quantity of each item to available for sale on Amazon by Country
        /// </summary>
        _GET_AFN_INVENTORY_DATA_BY_COUNTRY_ = 33,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_CURRENT_INVENTORY_DATA_] returns a flat-file, tab-delimited report containing current inventory information for each marketplace.
        /// </summary>
        _GET_FBA_FULFILLMENT_CURRENT_INVENTORY_DATA_ = 34,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_MONTHLY_INVENTORY_DATA_] returns a flat-file, tab-delimited monthly snapshot of the current inventory.
        /// </summary>
        _GET_FBA_FULFILLMENT_MONTHLY_INVENTORY_DATA_ = 35,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_INVENTORY_RECEIPTS_DATA_] returns a flat-file, tab-delimited report containing inventory receipts by date.
        /// </summary>
        _GET_FBA_FULFILLMENT_INVENTORY_RECEIPTS_DATA_ = 36,

        /// <summary>
        /// [GET_RESERVED_INVENTORY_DATA_] returns a flat-file, tab-delimited list of reserved inventory for the marketplace that you select.The list includes information about items where part or all of your quantity available in the fulfillment centers is temporarily reserved.
        /// </summary>
        _GET_RESERVED_INVENTORY_DATA_ = 37,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_INVENTORY_SUMMARY_DATA_] returns a tab-delimited flat-file report containing a summary list of inventory by SKU for Amazon Fulfillment Network (AFN) products.
        /// </summary>
        _GET_FBA_FULFILLMENT_INVENTORY_SUMMARY_DATA_ = 38,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_INVENTORY_ADJUSTMENTS_DATA_] returns a flat-file, tab-delimited report containing inventory adjustment information by SKU.
        /// </summary>
        _GET_FBA_FULFILLMENT_INVENTORY_ADJUSTMENTS_DATA_ = 39,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_INVENTORY_HEALTH_DATA_] returns a report that gives you your current inventory information, including items that are out of stock, items that you no longer sell, and items that do not sell well.
        /// </summary>
        _GET_FBA_FULFILLMENT_INVENTORY_HEALTH_DATA_ = 40,

        /// <summary>
        /// [GET_FBA_MYI_UNSUPPRESSED_INVENTORY_DATA_] returns a flat-file, tab-delimited report containing a list of all your inventory that is eligible for sale.
        /// </summary>
        _GET_FBA_MYI_UNSUPPRESSED_INVENTORY_DATA_ = 41,

        /// <summary>
        /// [GET_FBA_MYI_ALL_INVENTORY_DATA_] returns a flat-file, tab-delimited inventory report showing all FBA inventory, both sellable and unsellable, in all FBA fulfillment centers, along with the associated inventory attributes like SKU, FNSKU, and ASIN.
        /// </summary>
        _GET_FBA_MYI_ALL_INVENTORY_DATA_ = 42,

        /// <summary>
        /// [GET_RESTOCK_INVENTORY_RECOMMENDATIONS_REPORT_] returns a flat-file, tab-delimited report of all items with a supply of less than 30 days, recommending restock quantities and including items that may not need restocking.
        /// </summary>
        _GET_RESTOCK_INVENTORY_RECOMMENDATIONS_REPORT_ = 43,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_INBOUND_NONCOMPLIANCE_DATA_] returns a flat-file, tab-delimited report with detailed fees for FBA Inbound Fee Program.
        /// </summary>
        _GET_FBA_FULFILLMENT_INBOUND_NONCOMPLIANCE_DATA_ = 44,

        /// <summary>
        /// [GET_STRANDED_INVENTORY_UI_DATA_] the user interface for this report enables you to filter inventory you may want to target for review through more than 50 selectable columns. For more information, see the Seller Central Help.
        /// </summary>
        _GET_STRANDED_INVENTORY_UI_DATA_ = 45,

        /// <summary>
        /// [GET_STRANDED_INVENTORY_LOADER_DATA_] this report is not filterable.
        /// </summary>
        _GET_STRANDED_INVENTORY_LOADER_DATA_ = 46,

        /// <summary>
        /// [GET_FBA_INVENTORY_AGED_DATA_] returns a flat-file, tab-delimited report with details about aged inventory detail and any estimated storage fees for aged inventory.
        /// </summary>
        _GET_FBA_INVENTORY_AGED_DATA_ = 47,

        /// <summary>
        /// [GET_EXCESS_INVENTORY_DATA_] returns a flat-file, tab-delimited report with information about all types of excess inventory.
        /// </summary>
        _GET_EXCESS_INVENTORY_DATA_ = 48,        
        #endregion

        #region FBAFees
        /// <summary>
        /// [GET_FBA_ESTIMATED_FBA_FEES_TXT_DATA_] returns a tab-delimited flat-file report with estimated FBA fees for your catalog.
        /// </summary>
        _GET_FBA_ESTIMATED_FBA_FEES_TXT_DATA_ = 49,

        /// <summary>
        /// [GET_FBA_REIMBURSEMENTS_DATA_] returns a tab-delimited flat-file report with FBA reimbursements your seller account received over a period of time.
        /// </summary>
        _GET_FBA_REIMBURSEMENTS_DATA_ = 50,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_CUSTOMER_RETURNS_DATA_] returns a tab-delimited flat-file report with information about customer returns that arrived in the Amazon fulfillment centers.
        /// </summary>
        _GET_FBA_FULFILLMENT_CUSTOMER_RETURNS_DATA_ = 51,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_CUSTOMER_SHIPMENT_REPLACEMENT_DATA_] returns a tab-delimited flat-file report with information about replacements that are associated with lost or damaged items.
        /// </summary>
        _GET_FBA_FULFILLMENT_CUSTOMER_SHIPMENT_REPLACEMENT_DATA_ = 52,
        #endregion

        #region Removals
        /// <summary>
        /// [GET_FBA_RECOMMENDED_REMOVAL_DATA_] returns a flat-file, tab-delimited report that lists removal requests that are recommended for a seller.
        /// </summary>
        _GET_FBA_RECOMMENDED_REMOVAL_DATA_ = 53,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_REMOVAL_ORDER_DETAIL_DATA_] returns a tab-delimited flat-file report with details for a removal order.
        /// </summary>
        _GET_FBA_FULFILLMENT_REMOVAL_ORDER_DETAIL_DATA_ = 54,

        /// <summary>
        /// [GET_FBA_FULFILLMENT_REMOVAL_SHIPMENT_DETAIL_DATA_] returns a flat-file, tab-delimited report containing details for a removal shipment.
        /// </summary>
        _GET_FBA_FULFILLMENT_REMOVAL_SHIPMENT_DETAIL_DATA_ = 55,
        #endregion

        #region VAT
        /// <summary>
        /// [_SC_VAT_TAX_REPORT_] returns a flat-file, tab-delimited, comma-separated values (CSV) report of VAT calculations on each of a seller's tax invoices.
        /// </summary>
        _SC_VAT_TAX_REPORT_ = 56,

        /// <summary>
        /// [GET_VAT_TRANSACTION_DATA_] returns one XML document for each European  Community (EC) tax jurisdiction that corresponds to a marketplace for which you are registered as an Amazon VAT Calculation Service Seller.
        /// </summary>
        _GET_VAT_TRANSACTION_DATA_ = 57,
        #endregion

        #region Browsenodes
        /// <summary>
        /// [_GET_XML_BROWSE_TREE_DATA_] the Amazon.com Browse Tree Guide helps Amazon.com sellers find the most appropriate and specific browse nodes for their products on Amazon.com.
        /// </summary>
        _GET_XML_BROWSE_TREE_DATA_ = 58
        #endregion
    }
}
