/*
 * Registers the despatch note export as a workflow task. "goods_despatch_notes" becomes the
 * default output file sage_200_export_goods_despatch_notes.xml, and each run is delegated to a new
 * ExportGoodsDespatchedNotesV2Runtime that receives this task, the progress, the log and the
 * input.
 */
namespace WeltaFen.Sage200V10
{
    using System;
    using WeltaFen.Objects;
    using WeltaFen.Sage200V10.Helpers;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Core.TypeConverters;
    using Quaberia.Database.SqlBuilder.Objects;

    [Task("Export Despatch Notes", "Workflow"),
    HelpLink("sage-200/export-despatch-notes.html")]
    public class ExportGoodsDespatchedNotesV2 : BaseSdkExportTask
    {
        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        public ExportGoodsDespatchedNotesV2() : base("goods_despatch_notes")
        {
            this.Name = "Export Despatch Notes";
        }

        //  Main task run method
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Whatever the runtime returns becomes this task's output.
            return new ExportGoodsDespatchedNotesV2Runtime().Run(this, progress, log, input);
        }

        #endregion
    }
}
