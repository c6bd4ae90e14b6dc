/*
 * Holds a receipt from a supplier built on BaseTransaction with NominalAnalysisItem lines. It has
 * the same bank, cheque, currency, exchange-rate and settlement-discount fields as
 * PurchasePayment.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchaseReceipt : BaseTransaction<NominalAnalysisItem>
    {
        public int? supplier_id
        {
            get;
            set;
        }

        public int? bank_id
        {
            get;
            set;
        }

        /// <summary>
        /// cheque_value and supplier_cheque_value are stored alongside bank_exchange_rate and
        /// cheque_exchange_rate, and no conversion between them happens here.
        /// </summary>
        public decimal? cheque_value
        {
            get;
            set;
        }

        public int? cheque_currency_id
        {
            get;
            set;
        }

        public decimal? supplier_cheque_value
        {
            get;
            set;
        }

        public decimal? bank_exchange_rate
        {
            get;
            set;
        }

        public decimal? cheque_exchange_rate
        {
            get;
            set;
        }

        public decimal? settlement_discount_value
        {
            get;
            set;
        }

        /// <summary>
        /// Json.NET skips the nested bank, cheque_currency and supplier, leaving only their ids in
        /// JSON, while XmlSerializer still handles them.
        /// </summary>
        [JsonIgnore]
        public Bank bank
        {
            get;
            set;
        }

        [JsonIgnore]
        public Currency cheque_currency
        {
            get;
            set;
        }

        [JsonIgnore]
        public Supplier supplier
        {
            get;
            set;
        }        
    }
}
