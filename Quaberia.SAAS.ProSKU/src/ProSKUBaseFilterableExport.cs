/*
 * Adds a start-date filter to exports: the endpoint gets a from_date query built from ExportDate.
 * After a run, ExportDate moves to the date in the last element matched by the subclass's date
 * XPath when that date is later, so the next run asks from that point on.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using static Quaberia.Core.Extensions.QuaberiaObjectExtensions;
using System.Xml.XPath;

namespace Quaberia.SAAS.ProSKU
{
    public abstract class ProSKUBaseFilterableExport : ProSKUBaseExport
    {
        [Category(Consts.Categories.ExportSettings)]
        [DisplayName(Consts.Settings.ExportDate)]
        [Description(Consts.Settings.ExportDateDescription)]
        public DateTime ExportDate { get; set; }

        public ProSKUBaseFilterableExport(string type) : base(type)
        {
            // Defaults the window to the seven days before the task object is created.
            this.ExportDate = DateTime.Now.AddDays(-7);
        }

        protected abstract string GetDateField();

        protected abstract string GetFilterableEndpoint();
        
        protected override string GetEndpoint()
        {
            // With this custom format and the invariant culture, the slashes and colons are kept
            // as written. The hours use the 24-hour clock.
            return GetFilterableEndpoint() + "?from_date=" + this.ExportDate.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        protected override QuaberiaObject RunProSKUInternal()
        {
            var returnValue = base.RunProSKUInternal();

            var dateField = GetDateField();
            
            // Only the last node matched by the date XPath is parsed. If it is later than
            // ExportDate it becomes the new start; if it is not later, or fails to parse, the
            // setting stays as it was.
            if (this.OutCount > 0 && DateTime.TryParse(xDoc.XPathSelectElements(dateField).Last().Value, out var lastExportDate))
            {
                if (lastExportDate > this.ExportDate)
                {
                    this.ExportDate = lastExportDate;
                }
            }

            return returnValue;
        }

    }
}
