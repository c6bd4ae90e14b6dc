/*
 * Downloads records that match a filter and writes them as one serialized list to the output file.
 * The filter combines the user's filter variables with an updated-date range from DownloadFrom to
 * now, unless DownloadAll is set. After such a run DownloadFrom is moved to the newest date_upd
 * returned, so a later run with the same settings starts from that point. Subclasses choose the
 * factory and the detailed flag and may add filter keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.Settings;
using Quaberia.Common.Serialization;

namespace Quaberia.Ecommerce.Prestashop
{
    public abstract class PrestashopBaseDownload<T> : PrestashopBase<T> where T : BaseObject, new()
    {
        [Category("Export Settings")]
        [DisplayName("Filters")]
        [Description("Settings to allow filtering of the export data.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public FilterSettings FilterSettings { get; set; }
        
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to output records to.")]
        public QuaberiaObject OutputFile { get; set; }
        
        public PrestashopBaseDownload(string file)
        {
            FilterSettings = new FilterSettings();
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"prestashop_export_{file}.xml");
        }

        protected virtual bool Detailed() => false;

        protected virtual void GenerateFilter()
        {
            PrestashopHelper.QuaberiaVariablesToPrestasharpFilter(Filter, FilterSettings.Filters);
            
            if (!FilterSettings.DownloadAll)
            {
                var dateTo = DateTime.Now;
                // Both ends use the invariant yyyy-MM-dd HH:mm:ss format, joined by a comma into
                // the from,to range given to the date_upd key.
                var dateFilter = $"{FilterSettings.DownloadFrom.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)},{dateTo.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)}";
                
                Filter.Add("date_upd", dateFilter);
            }
        }
        
        protected override void RunPrestashopInternal()
        {
            List<T> records;
            using (var outStream = OutputFile.OpenWrite("Output File"))
            {
                GenerateFilter();
                
                // The second argument is true exactly when a date range was added to the filter.
                records = RecordFactory.GetByFilter(Filter, !FilterSettings.DownloadAll, Detailed(), _progress);
                
                outStream.Serialize<List<T>>(records);
            }

            OutCount = records.Count;

            if (!FilterSettings.DownloadAll && records.Count > 0)
            {
                // Records are sorted by date_upd as strings and the last is taken; OutCount equals
                // records.Count here, so the index points at the final element. A value that fails
                // to parse resets DownloadFrom to the current time.
                var dateTime = records.OrderBy(r => r.date_upd).ToList()[OutCount - 1].date_upd;
            
                if (DateTime.TryParse(dateTime, out DateTime output))
                {
                    FilterSettings.DownloadFrom = output;
                }
                else
                {
                    FilterSettings.DownloadFrom = DateTime.Now;
                }
            }
        }
    }
}
