/*
 * Receipt record keyed by Id, holding the receipt number, payer, deposit account, cheque, address,
 * date, total, currency, the invoice lines it pays and a comment.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    public class Receipt : BaseObject
    {
        public string Id { get; set; }

        public string ReceiptNo { get; set; }

        public string JournalModuleType { get; set; }

        public string PaidBy { get; set; }

        public string DepositTo { get; set; }

        public string Cheque { get; set; }

        public string From { get; set; }

        public DocumentAddress Address { get; set; }

        /// <summary>
        /// Not nullable, unlike the document dates, so an unset Date holds DateTime.MinValue.
        /// </summary>
        public DateTime Date { get; set; }

        public double? Amount { get; set; }

        public string CurrencyCode { get; set; }

        /// <summary>
        /// Each line is written as a &lt;Line&gt; element inside the &lt;Lines&gt; wrapper.
        /// </summary>
        [XmlArrayItem("Line")]
        public List<ReceiptLine> Lines { get; set; }

        public string Comment { get; set; }

        public override string InternalId
        {
            get
            {
                return Id;
            }
            set
            {
                Id = value;
            }
        }
    }
}
