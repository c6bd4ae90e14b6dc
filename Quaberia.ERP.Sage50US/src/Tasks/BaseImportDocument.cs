using System.ComponentModel;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseImportDocument : BaseImport
    {
        /// <summary>
        /// Rejects the record if we try to process it again.
        /// </summary>
        [Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
        public bool PreventDuplicates { get; set; }

        /// <summary>
        /// Duplicate protection is on unless it is turned off explicitly.
        /// </summary>
        public BaseImportDocument()
        {
            PreventDuplicates = true;
        }
    }
}
