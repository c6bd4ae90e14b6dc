/*
 * Task settings shared by Sage 50 COM imports: one input file with the records to import, and one
 * file each for the records that succeed and the records that fail. The constructor sets all three
 * to file-type values so they exist before the user configures them.
 */
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseComImport : BaseTask
    {
        [Category ("File Settings")]
        [DisplayName ("Input File")]
        [Description ("The file containing the records to import into Sage.")]
        public QuaberiaObject InputFile { get; set; }

        [Category ("File Settings")]
        [DisplayName ("Success File")]
        [Description ("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category ("File Settings")]
        [DisplayName ("Fail File")]
        [Description ("The file to save records which failed to import into Sage.")]
        public QuaberiaObject FailFile { get; set; }

        public BaseComImport ()
        {
            InputFile = new QuaberiaObject (QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject (QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject (QuaberiaObjectType.FileValue);
        }
    }
}
