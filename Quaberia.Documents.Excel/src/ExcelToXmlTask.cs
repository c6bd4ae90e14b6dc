using System;
using System.Data;
using System.Xml.Serialization;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Documents.Excel
{
    /// <summary>
    /// Task provides the ability to convert an Excel document .XLS or .XLSX to a XML file.
    /// </summary>
    [Serializable]
    [TaskAttribute("Excel To XML", "Workflow")]
    [HelpLinkAttribute("excel/excel-to-xml.html")]
    public class ExcelToXmlTask : BaseDataTableExcelTask
    {
        /// <summary>
        /// Output XML file from task.
        /// </summary>
        /// <value>The output file.</value>
        [DisplayName("Output File")]
        [Description("The XML file to write to.")]
        [Category("File Settings")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelToXmlTask"/> class.
        /// </summary>
        public ExcelToXmlTask()
            : base()
        {
            Name = "Excel To XML";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "excel_to_xml.xml");
        }

        /// <summary>
        /// Overrides the run method to provide the excel to XML operation.
        /// </summary>
        /// <param name="progress">The progress object which receives task progress updates.</param>
        /// <param name="log">The log object to write log information to.</param>
        /// <param name="input">A <see cref="QuaberiaObject"/> compatible object from the previous
        /// task or from a call to run given this task as its object.</param>
        /// <returns></returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject returnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                // As with CSV, the output stream is opened before reading, so a failed read can
                // leave an empty file.
                using (var stream = OutputFile.OpenWrite("Output File", false))
                {
                    base.RunInternal(progress, log, input);

                    // On success LastResult keeps the value set by the base run, SuccessWithData
                    // or NoData.
                    if (Success)
                    {
                        // WriteXml uses the DataTable name, taken from DataTableName or the
                        // worksheet name, for the row elements.
                        DataTable.WriteXml(stream);
                        log.Debug(string.Format("Written '{0}' lines to file '{1}'", DataTable.Rows.Count, OutputFile));
                        returnObject = OutputFile.ToTaskReturnFile();
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return returnObject;
        }
    }
}
