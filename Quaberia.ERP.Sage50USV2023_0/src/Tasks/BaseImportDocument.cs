/*
 * Holds the one setting shared by every document import task, shown in the property grid as
 * Prevent Reprocessing under Import Settings.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using System.ComponentModel;

    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Objects;

    using Interop.PeachwServer;

    using Sage.Peachtree.API;
    using Sage.Peachtree.API.Collections.Generic;

    /// <summary>
    /// Base for document imports; duplicate prevention is on by default.
    /// </summary>
    public abstract class BaseImportDocument : BaseImport
    {
        #region Properties

        /// <summary>
        /// Code refers to this as PreventDuplicates, while users see it as Prevent Reprocessing.
        /// </summary>
        [Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
        public bool PreventDuplicates { get; set; }

        #endregion

        #region Constructors

        public BaseImportDocument()
        {
            // Derived constructors run after this one, so a subclass can still turn it off.
            PreventDuplicates = true;
        }

        #endregion
    }
}
