/*
 * Declares the settings that every Sage 50 import task has: an input file to read, a success file
 * and a fail file to write. Each file starts as an empty value of the file type and is set by the
 * user in a property grid.
 */
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseImport : BaseTask
    {
        [Category("File Settings"), DisplayName("Input File"), Description("The file containing the records to import into Sage.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings"), DisplayName("Success File"), Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings"), DisplayName("Fail File"), Description("The file to save records which failed to import into Sage.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// All three properties are created at construction, so code that reads them never finds
        /// null unless a caller replaces them.
        /// </summary>
        public BaseImport()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }
    }
}
