/*
 * Places each page of the input PDF over a template page using PdfSharp and writes the combined
 * document to the output file. RunInternal opens all three streams and imports every input page
 * into a new document. It then draws the template behind each page's existing content before
 * saving. The whole document counts as one item, so the counters are set to 1 rather than counted
 * per page. Any exception from opening, reading or saving sets Fail and leaves the returned file
 * object empty.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;

namespace Quaberia.Documents.PDF
{
    [Serializable]
    [SystemAttribute("Files", "PDF")]
    [TaskAttribute("Overlay PDFs", "Workflow")]
    [HelpLink("pdf/pdf-overlay.html")]
    public class MergePdfTask : Quaberia.Core.Task, ILicense
    {
        #region Properties

        [Category("General Settings")]
        [DisplayName("Input File")]
        [Description("The PDF file to overlay onto the template")]
        public QuaberiaObject InputFile { get; set; }

        [Category("General Settings")]
        [DisplayName("Template File")]
        [Description("The PDF file to use as the backdrop to each page in the input file")]
        public QuaberiaObject BackgroundFile { get; set; }

        [Category("General Settings")]
        [DisplayName("Output File")]
        [Description("The file to output the result to")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion

        #region Constructor

        public MergePdfTask()
        {
            Name = "Overlay PDFs";
            InputFile = new QuaberiaObject(QuaberiaObjectType.UriValue);
            // Unlike the other two files, the output has a default name.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "merged_pdf.pdf");
            BackgroundFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }


        #endregion

        #region Methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                using (var ip = this.InputFile.OpenRead("Input File"))
                using (var tp = this.BackgroundFile.OpenRead("Template File"))
                using (var w = this.OutputFile.OpenWrite("Output File"))
                {
                    // Import mode is needed because PdfSharp only lets AddPage copy pages from a
                    // document opened for import.
                    var inputDocument = PdfReader.Open(ip, PdfDocumentOpenMode.Import);
                    var backDrop = XPdfForm.FromStream(tp);

                    var newDocument = new PdfDocument();
                    this.InCount = 1;

                    // Each page is copied into newDocument. Prepend places the template drawing
                    // before the copied content, so the template shows behind it. Drawing at (0,0)
                    // aligns the template with the page origin at the template's own size.
                    foreach (PdfPage page in inputDocument.Pages)
                    {
                        var inPage = newDocument.AddPage(page);
                        var gfx = XGraphics.FromPdfPage(inPage, XGraphicsPdfPageOptions.Prepend);
                        gfx.DrawImage(backDrop, new XPoint(0, 0));
                    }

                    newDocument.Save(w);

                    // The counts and Success are set only after Save has finished without
                    // throwing.
                    log.Debug($"The output PDF file was saved to '{(string)this.OutputFile}'");
                    this.OutCount = 1;
                    result = this.OutputFile.ToTaskReturnFile();
                    this.LastResult = ResultCode.Success;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.ErrorCount = 1;
                this.LastResult = ResultCode.Fail;
            }

            // Runs on success and failure alike, since the catch above does not rethrow.
            progress.Complete();
            return result;
        }

        #endregion
    }
}
