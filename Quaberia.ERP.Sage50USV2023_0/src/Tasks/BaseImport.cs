/*
 * Abstract base for import task settings that holds the input, success and fail file values; the
 * ComponentModel attributes put them in the "File Settings" category of a property grid with
 * display names and descriptions.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using System.ComponentModel;
    using System.IO;

    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Objects;

    using Interop.PeachwServer;

    using Sage.Peachtree.API;
    using Sage.Peachtree.API.Collections.Generic;

    public abstract class BaseImport : BaseTask
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Input File"), Description("The file containing the records to import into Sage.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File"), Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File"), Description("The file to save records which failed to import into Sage.")]
        public QuaberiaObject FailFile { get; set; }

        #endregion

        #region Constructors

        public BaseImport()
        {
            // All three start as new FileValue objects, so none of them is null after
            // construction.
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #endregion
    }
}
