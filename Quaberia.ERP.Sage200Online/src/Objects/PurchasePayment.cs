/*
 * Holds a payment to a supplier built on BaseTransaction with NominalAnalysisItem lines. It
 * records the bank, cheque value and currency, the supplier-side value, two exchange rates and a
 * settlement discount. Its properties match PurchaseReceipt's one for one.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchasePayment : BaseTransaction<NominalAnalysisItem>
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
        /// cheque_value and supplier_cheque_value are stored separately next to the two exchange
        /// rates; nothing here converts one value into the other.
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
        /// bank, cheque_currency and supplier all carry JsonIgnore, so Json.NET sends only bank_id,
        /// cheque_currency_id and supplier_id.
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
