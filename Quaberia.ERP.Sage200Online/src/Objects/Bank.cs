/*
 * Bank account record keyed by id with an update timestamp. It implements IHasId and
 * IHasDateTimeUpdated directly instead of deriving from BaseSage200Object, so it has no
 * external_id, errors list or GetInternalId.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Bank : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string code { get; set; }
        /// <summary>
        /// Nullable link to a supplier record by its id.
        /// </summary>
        public int? supplier_id { get; set; }
        public string sort_code { get; set; }
        public string account_number { get; set; }
        public string account_name { get; set; }
        public string bank_payment_reference { get; set; }
        public string iban_number { get; set; }
        public string bic_number { get; set; }
        public string roll_number { get; set; }
        public string bacs_reference { get; set; }
        public string additional_reference { get; set; }
        public string non_uk_sort_code { get; set; }
    }
}
