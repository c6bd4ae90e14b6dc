/*
 * Holds the settings for the ODBC-based inventory export: the output file, a Date Created start,
 * and whether quantity on purchase order counts toward quantity available. Each run copies these,
 * with the export type, filters and query timeout, into a new ExportInventoryV2Runtime and returns
 * its result.
 */
using Sage.Peachtree.API.Collections.Generic;
using System;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportInventoryV2 : BaseOdbcExport
    {
        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Include POs in Qty Available")]
        [Description("Set to true to include the quantity on purchase order in the quantity available calculation. Ensure this matches the 'Include purchase orders when calculating quantity available' setting on the Maintain Inventory Item Defaults screen in Sage.")]
        public bool IncludePOsInQtyAvailable { get; set; }
        
        public ExportInventoryV2()
        {
            Name = "Export Inventory";
            OutputFile.Value = "sage_50_us_export_inventory.xml";
            // DateTime.Today has no time part, so the default start is midnight of the day the
            // task object is created.
            DateTimeCreated = DateTime.Today;
            IncludePOsInQtyAvailable = false;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // DateTimeCreated and IncludePOsInQtyAvailable are value copies taken at this call, so
            // later changes to the task do not reach a runtime already started.
            return new ExportInventoryV2Runtime { OutputFile = this.OutputFile, ExportType = this.ExportType, Filters = Filters, QueryTimeout = this.QueryTimeout, DateTimeCreated = this.DateTimeCreated, IncludePOsInQtyAvailable = this.IncludePOsInQtyAvailable }.Run(this, progress, log, input);
        }
    }
}
