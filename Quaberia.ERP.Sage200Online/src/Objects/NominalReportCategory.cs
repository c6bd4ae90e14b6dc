/*
 * Holds one category record with its id, creation and update timestamps, code, description and two
 * type strings, filled from the service's data.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    /// <summary>
    /// Report or SOFA category used to group nominal accounts; NominalCode refers to it for both.
    /// </summary>
    public class NominalReportCategory : IHasId, IHasDateTimeUpdated
    {
        /// <summary>
        /// Nullable int, while NominalCode keeps its link as a long report_category_id or
        /// sofa_category_id, so matching the two needs a conversion.
        /// </summary>
        public int? id
        {
            get;
            set;
        }

        public DateTime? date_time_created
        {
            get;
            set;
        }

        public DateTime? date_time_updated
        {
            get;
            set;
        }

        /// <summary>
        /// Both type fields are plain strings, so any value the service sends is kept unchanged.
        /// </summary>
        public string account_report_type
        {
            get;
            set;
        }

        public string code
        {
            get;
            set;
        }

        public string description
        {
            get;
            set;
        }

        public string account_report_category_type
        {
            get;
            set;
        }
    }
}
