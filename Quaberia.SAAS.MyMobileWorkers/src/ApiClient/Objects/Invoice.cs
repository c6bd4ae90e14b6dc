/*
 * Describes an invoice and its line items. JSON uses string forms for two values, and XML uses
 * typed views of the same data. The address is stored as one newline-joined string behind a list
 * of lines. The invoice date is stored as a string behind a nullable DateTime.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Invoice : BaseMyMobileWorkersObject
    {
        /// <summary>
        /// JSON reads and writes the address as one string under "address", with lines separated by
        /// "\n"; XML uses the list view below instead.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("address")]
        public string address_lines_joined { get; set; }

        /// <summary>
        /// Builds a new list from the joined string on each get, so adding to the returned list
        /// changes nothing and the whole list must be set instead. "1 High St\nTown" reads as ["1
        /// High St","Town"], and setting null or an empty list stores an empty string.
        /// </summary>
        [JsonIgnore]
        [XmlArrayItem("line")]
        public List<string> address
        {
            get
            {
                var lines = new List<string>();

                if (!string.IsNullOrEmpty(address_lines_joined))
                {
                    lines.AddRange(address_lines_joined.Split('\n'));
                }

                return lines;

            }

            set
            {
                address_lines_joined = string.Empty;

                if (value != null && value.Count > 0)
                {
                    address_lines_joined = string.Join("\n", value);
                }
            }
        }

        public string file { get; set; }

        public decimal total { get; set; }

        public string notes { get; set; }

        public Job job { get; set; }

        public DateTime created_at { get; set; }

        public DateTime updated_at { get; set; }

        public string job_status { get; set; }

        public bool valid { get; set; }

        public bool payment_received { get; set; }

        public string currency { get; set; }

        public decimal sub_total { get; set; }

        public decimal vat_total { get; set; }

        public string care_of { get; set; }

        public string invoice_number { get; set; }

        [JsonProperty("invoice_date")]
        [XmlIgnore]
        public string invoice_date_string { get; set; }

        /// <summary>
        /// Parses the string with the current culture on each get. A null or empty string gives
        /// null, and text that fails to parse gives DateTime.MinValue, which is what TryParse
        /// leaves in its out argument. Setting a value stores it in year-month-day form with no
        /// time, and setting null clears the string.
        /// </summary>
        [JsonIgnore]
        public DateTime? invoice_date
        {
            get
            {
                if (!string.IsNullOrEmpty(invoice_date_string))
                {
                    DateTime i;
                    DateTime.TryParse(invoice_date_string, out i);
                    return i;
                }

                return null;
            }
            set
            {
                if (value != null)
                {
                    invoice_date_string = value.Value.ToString("yyyy-MM-dd");
                }
                else
                {
                    invoice_date_string = null;
                }
            }
        }

        public string account_no { get; set; }

        public string po_no { get; set; }

        /// <summary>
        /// Starts as an empty list, so items can be added without a null check.
        /// </summary>
        public List<InvoiceItem> invoice_items { get; set; } = new List<InvoiceItem>();
    }

    public class InvoiceItem
    {
        public string description { get; set; }
        public decimal quantity { get; set; }
        public decimal vat_rate { get; set; }
        public decimal price { get; set; }
        public decimal unit_price { get; set; }
        public decimal vat_amount { get; set; }
        public bool discount_enabled { get; set; }
        public string discount_type { get; set; }
        public decimal discount_amount { get; set; }
    }
}
