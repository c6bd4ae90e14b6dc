/*
 * Base for export tasks that share an export mode, a filter list typed by the enum F, and an
 * output file; the constructor sets defaults of new records only, an empty filter list and a
 * file-valued output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;
using ComObjects = Quaberia.ERP.Sage50USV2023_0.Objects.COM;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseComExport<F> : BaseTask where F : Enum
    {
        [Category("Export Settings")]
        [DisplayName("Export New, Modified or All Records")]
        [Description("Determines whether only new, modified or all records will be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        [Category("Export Settings")]
        [DisplayName("Filters")]
        [Description("The criteria to use to filter the exported records.")]
        public abstract List<ComObjects.ComExportFilter<F>> Filters { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        public BaseComExport()
        {
            this.ExportType = ExportTypeEnum.New;
            this.Filters = new List<ComObjects.ComExportFilter<F>>();
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }
    }
}
