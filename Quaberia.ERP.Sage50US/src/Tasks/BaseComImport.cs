/*
 * Task-settings base for COM imports, exposing three file properties that are categorised,
 * labelled and described through ComponentModel attributes: the XML input of records to import,
 * and the files that receive successfully imported and failed records. The constructor gives each
 * property a FileValue QuaberiaObject, so none of them starts null.
 */
namespace Quaberia.ERP.Sage50US.Tasks
{
    #region Refs

    using System.ComponentModel;

    using Quaberia.Core.Objects;
    using Quaberia.Core.Interfaces;

    #endregion

    public abstract class BaseComImport : BaseTask
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import into Sage.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save records which failed to import into Sage.")]
        public QuaberiaObject FailFile { get; set; }

        #endregion

        #region Constructor

        public BaseComImport()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }
        #endregion
    }
}
