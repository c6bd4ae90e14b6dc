/*
 * Lists Peoplevox sites as options, fetched through the non-report "Sites" template and shown as a
 * two-column table of reference and site name.
 */
using System.ServiceModel;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Xml.Serialization;
using System.Windows.Forms;
using FileHelpers;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Documents.Csv;
using Quaberia.Documents.XML;
using Quaberia.Filesystem;
using Quaberia.SAAS.Peoplevox.Attributes;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Properties;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.OptionProviders;


namespace Quaberia.SAAS.Peoplevox.OptionProviders
{
    public class SiteOptionProvider : BaseOptionProvider<Site, Sites>
    {
        public override bool Report { get { return false; } }
        public override string Template { get { return "Sites"; } }
        /// <summary>
        /// The columns are added by name only, so the DataTable types them as string.
        /// </summary>
        public override void AddColumnsToTable(DataTable table) { table.Columns.Add("Reference"); table.Columns.Add("Site"); }
        /// <summary>
        /// Values are added by position, so Reference then Name must stay in the same order as the
        /// columns added above.
        /// </summary>
        public override void AddRowsToTable(DataTable table, Sites records) { foreach (Site site in records) table.Rows.Add(site.Reference, site.Name); }
    }
}
