using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports goods despatch notes; the work is done by ExportGoodsDespatchedNotesV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Despatch Notes", "Workflow")]
    [HelpLink("sage-200/export-despatch-notes.html")]
    public class ExportGoodsDespatchedNotesV2 : BaseSdkExportTask
    {
        public ExportGoodsDespatchedNotesV2() : base("goods_despatch_notes")
        {
            Name = "Export Despatch Notes";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportGoodsDespatchedNotesV2Runtime().Run<ExportGoodsDespatchedNotesV2>(this, progress, log, input);
        }
    }
}
