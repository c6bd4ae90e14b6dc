/*
 * Converts product stock levels between the product service's APIProductStockLevel and the local
 * Stock, and between arrays of them and StockList. The list operators rely on Stock's own implicit
 * operators: adding a service object to the list, or a Stock to a service list, invokes them. A
 * further operator projects a StockList to an array of its SKUs. Only ProductID, SKU, ProductName
 * and StockLevel cross; ExternalId and CustomFields stay local.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("APIProductStockLevels")]
    public class StockList : List<Stock>
    {
        /// <summary>
        /// A null or empty array gives an empty StockList; each element is converted by the
        /// implicit operator at 803.
        /// </summary>
        public static implicit operator StockList(APIProductStockLevel[] apiStockLevels)
        {
            var list = new StockList();

            if (apiStockLevels != null && apiStockLevels.Count() > 0)
            {
                foreach (var apiStockLevel in apiStockLevels)
                {
                    // The Add compiles because APIProductStockLevel converts implicitly to Stock,
                    // and a null element would throw inside that operator.
                    list.Add(apiStockLevel);
                }
            }

            return list;
        }

        /// <summary>
        /// A null or empty list returns an empty array, never null.
        /// </summary>
        public static implicit operator APIProductStockLevel[] (StockList stockLevels)
        {
            var list = new List<APIProductStockLevel>();

            if (stockLevels != null && stockLevels.Count > 0)
            {
                foreach (var stockLevel in stockLevels)
                {
                    list.Add(stockLevel);
                }
            }

            return list.ToArray();
        }


        /// <summary>
        /// Returns SKUs in list order, keeping duplicates and null SKUs. For example, stocks with
        /// SKUs A, B, A give ["A","B","A"].
        /// </summary>
        public static implicit operator string[] (StockList stockList)
        {
            var list = new List<string>();

            if (stockList != null && stockList.Count > 0)
            {
                foreach (var stock in stockList)
                {
                    list.Add(stock.SKU);
                }
            }

            return list.ToArray();
        }
    }

    [XmlType("APIProductStockLevel")]
    public class Stock : IHasExternalId, IHasCustomFieldCollection
    {
        public string ExternalId { get; set; }

        public int ProductID { get; set; }

        public string SKU { get; set; }

        public string ProductName { get; set; }

        public int StockLevel { get; set; }

        /// <summary>
        /// There is no constructor, so this stays null until set; ShouldSerializeCustomFields
        /// accounts for that.
        /// </summary>
        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// apiStock must not be null. ExternalId and CustomFields are left unset on the result.
        /// </summary>
        public static implicit operator Stock(APIProductStockLevel apiStock)
        {
            var stock = new Stock();

            stock.ProductID = apiStock.ProductID;
            stock.SKU = apiStock.SKU;
            stock.ProductName = apiStock.ProductName;
            stock.StockLevel = apiStock.StockLevel;

            return stock;
        }

        /// <summary>
        /// The reverse copy uses the same four fields; stock must not be null.
        /// </summary>
        public static implicit operator APIProductStockLevel(Stock stock)
        {
            var apiStock = new APIProductStockLevel();

            apiStock.ProductID = stock.ProductID;
            apiStock.SKU = stock.SKU;
            apiStock.ProductName = stock.ProductName;
            apiStock.StockLevel = stock.StockLevel;

            return apiStock;
        }

        #region ShouldSerializeMethods

        /// <summary>
        /// Omits CustomFields from XML when it is null, which is the default, or empty.
        /// </summary>
        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(ExternalId);
        }
 
        #endregion
    }
}
