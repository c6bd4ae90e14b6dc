/*
 * Converts one HTML file, or each file in a list, into a PDF with the SelectPdf converter, using
 * the configured page size and orientation. RunInternal turns InputFile into a list of paths and
 * passes each path to ConvertHTMLToPDF. It updates InCount, OutCount and ErrorCount from the
 * outcome of each call. A failed conversion comes back as false plus a message. Anything thrown
 * outside the converter's own try block reaches the catch in RunInternal, which also logs the
 * stack trace. The final counts decide LastResult, whose text is returned as the task result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using SelectPdf;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Documents.PDF
{
    [SystemAttribute("Files", "PDF")]
    [TaskAttribute("HTML to PDF", "Workflow")]
    public class HtmlToPdf : Task
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the HTML you wish to convert.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("PDF Size")]
        [Description("The page size of the output PDF file.")]
        public PdfPageSize PDFSize { get; set; }

        [Category("PDF Settings")]
        [DisplayName("PDF Orientation")]
        [Description("The orientation of the output PDF file (Portrait or Landscape.")]
        public PdfPageOrientation PDFOrientation { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the converted PDF document to. If left blank, the input file name will be used.")]
        public QuaberiaObject OutputFile { get; set; } = new QuaberiaObject(QuaberiaObjectType.FileValue);

        public HtmlToPdf()
        {
            Name = "HTML to PDF";
            // The default is a single UriValue. Only a value of type ListValue is treated as
            // several files.
            InputFile = new QuaberiaObject(QuaberiaObjectType.UriValue);
            PDFSize = PdfPageSize.A4;
            PDFOrientation = PdfPageOrientation.Portrait;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            List<string> files = new List<string>();
            // A list value is copied item by item. Any other value becomes a one-entry list, so
            // InCount is at least 1 unless the list itself is empty.
            if (InputFile.HasValue && InputFile.Type == QuaberiaObjectType.ListValue)
            {
                foreach (string file in (List<string>)InputFile)
                {
                    files.Add(file);
                }
            }
            else
            {
                files = new List<string>() { InputFile };
            }
            this.InCount = files.Count;

            foreach (string file in files)
            {
                string errorMsg;
                try
                {

                    // A false return means a handled failure with errorMsg set. An exception, such
                    // as one raised while building the default output path, is caught below
                    // instead.
                    if (ConvertHTMLToPDF(file, out errorMsg))
                    {
                        this.OutCount++;
                    }
                    else
                    {
                        log.Error(errorMsg);
                        this.ErrorCount++;
                    }
                }
                catch (Exception ex)
                {
                    log.Error($@"There was an error converting the HTML document: {ex.Message}");
                    log.Error(ex.StackTrace);
                    this.ErrorCount++;
                }

            }

            // Any run with at least one success ends as Success; only a run where
            // every file failed ends as Fail.
            if (this.InCount == 0 && this.OutCount == 0)
            {
                this.LastResult = ResultCode.SuccessNoData;
            }
            else if (this.InCount > 0 && this.OutCount > 0)
            {
                this.LastResult = ResultCode.Success;
            }
            else if (this.InCount > 0 && this.OutCount == 0)
            {
                this.LastResult = ResultCode.Fail;
            }
            return this.LastResult.ToString();
        }

        private bool ConvertHTMLToPDF(string htmlDocument, out string errorMsg)
        {
            errorMsg = "";

            // A missing file is reported through errorMsg rather than by throwing, so the caller
            // counts it as an error and moves on to the next file.
            if (File.Exists(htmlDocument))
            {
                // When OutputFile is set, every input in a list is saved to that same path.
                string outputFile = OutputFile;
                if (!OutputFile.HasValue)
                {
                    // With no output set, the PDF goes next to the source with its extension
                    // changed, e.g. C:\web\report.html becomes C:\web\report.pdf. This line sits
                    // outside the try below, so an exception here goes up to RunInternal.
                    outputFile = Path.Combine(Path.GetDirectoryName(htmlDocument), Path.GetFileNameWithoutExtension(htmlDocument) + ".pdf");
                }
                try
                {
                    SelectPdf.HtmlToPdf converter = new SelectPdf.HtmlToPdf();

                    // set converter options
                    converter.Options.PdfPageSize = PDFSize;
                    converter.Options.PdfPageOrientation = PDFOrientation;
                    // Images keep their size. The ShrinkOnly fit modes let content larger than the
                    // page shrink to fit in each direction, without enlarging smaller content.
                    converter.Options.ScaleImages = false;
                    converter.Options.AutoFitHeight = HtmlToPdfPageFitMode.ShrinkOnly;
                    converter.Options.AutoFitWidth = HtmlToPdfPageFitMode.ShrinkOnly;

                    // create a new pdf document converting an entire html string
                    var doc = converter.ConvertHtmlString(File.ReadAllText(htmlDocument));

                    // save pdf document
                    doc.Save(outputFile);

                    return true;
                }
                catch (Exception ex)
                {
                    // The message names the input path, so the log shows which file in a list
                    // failed.
                    errorMsg = $@"Unable to convert the HTML document, '{htmlDocument}': { ex.Message}";
                    return false;
                }
            }
            else
            {
                errorMsg = "The html document '" + htmlDocument + "' does not exist.";
                return false;
            }
        }
    }
}
