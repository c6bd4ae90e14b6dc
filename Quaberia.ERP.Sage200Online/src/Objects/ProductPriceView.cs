/*
 * Holds one flat row pairing a product with one price band and currency, with columns named by
 * source table and field. The row carries the product's id, code, name and stock unit, the band's
 * id and name, the price with its use-standard flag, and the currency's id, name and symbol.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class ProductPriceView : BaseSage200Object
    {
        public int? product_price_id
        {
            get;
            set;
        }

        public int? product_id
        {
            get;
            set;
        }

        public string product_code
        {
            get;
            set;
        }

        public string product_name
        {
            get;
            set;
        }

        public string product_stock_unit_name
        {
            get;
            set;
        }

        public int? price_band_id
        {
            get;
            set;
        }

        public string price_band_name
        {
            get;
            set;
        }

        /// <summary>
        /// The use-standard flag and product_price_price are stored side by side. This class does
        /// not choose between them, so callers decide which price applies.
        /// </summary>
        public bool? product_price_use_standard
        {
            get;
            set;
        }

        public decimal? product_price_price
        {
            get;
            set;
        }

        public int? currency_id
        {
            get;
            set;
        }

        public string currency_name
        {
            get;
            set;
        }

        public string currency_symbol
        {
            get;
            set;
        }
    }
}
