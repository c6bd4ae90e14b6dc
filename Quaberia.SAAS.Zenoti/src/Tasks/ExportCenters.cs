/*
 * Exports the centers returned by the API to XML through the shared export flow. The output file
 * defaults to zenoti_export_centers.xml and the root element is Centers.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Zenoti.Model;

#endregion

namespace Quaberia.SAAS.Zenoti.Tasks
{
    #region Attributes

    [TaskAttribute("Export Centers", "Workflow")]
    [HelpLink("zenoti/export-centers.html")]
    #endregion
    public class ExportCenters : BaseExportTask<Center>
    {
        #region Properties

        [Category("Export Settings")]
        [DisplayName("Export Catalog Enabled Centers")]
        [Description("Set to true to only export catalog enabled centers")]
        public bool ExportCatalogEnabledCenters { get; set; }

        #endregion

        #region Constructors

        public ExportCenters() : base("centers")
        {
            this.Name = "Export Centers";

            this.ExportCatalogEnabledCenters = false;
        }
        #endregion

        #region Functions

        protected override BaseApiResponse<List<Center>> GetRecords()
        {
            // The catalog flag goes straight to the client call. Unlike the sales and stock
            // exports, no center-name filtering applies here.
            return Client.Centers.GetCenters(ExportCatalogEnabledCenters);
        }

        #endregion
    }
}
