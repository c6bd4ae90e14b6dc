/*
 * Abstract unposted transaction keyed by its string urn, holding typed nominal analysis items.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BaseTransaction<TNominalAnalysisItem> : BaseSage200Object
    {
        public BaseTransaction()
        {
            // Starting with an empty list lets callers add lines directly; the ShouldSerialize
            // method below still leaves the list out while it is empty.
            nominal_analysis_items = new List<TNominalAnalysisItem>();
        }

        public string urn { get; set; }
        public DateTime? transaction_date { get; set; }
        public decimal? exchange_rate { get; set; }
        public string reference { get; set; }
        public string second_reference { get; set; }
        [XmlArrayItem("nominal_analysis_item")]
        public List<TNominalAnalysisItem> nominal_analysis_items { get; set; }

        public override string GetInternalId()
        {
            return urn;
        }

        /// <summary>
        /// null?.Count &gt; 0 evaluates to false, so a null list and an empty list are both left
        /// out; a list with one item or more is written.
        /// </summary>
        public bool ShouldSerializenominal_analysis_items()
        {
            return nominal_analysis_items?.Count > 0;
        }
    }
}
