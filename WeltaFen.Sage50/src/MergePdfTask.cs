/*
 * Overlays each page of an input PDF onto a template PDF and saves the merged document to
 * OutputFile. RunInternal opens all three streams at once, imports the input pages into a new
 * document and draws the template behind each page's content. The using block closes every stream,
 * whether the merge succeeds or fails. InCount and OutCount each record one file, and ErrorCount
 * records one file on failure.
 */
namespace WeltaFen.Sage50
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;

    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;

    using PdfSharp.Drawing;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.IO;

    [Serializable]
    public class MergePdfTask : Task, ILicense
    {
        #region Input Parameters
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
            : base()
        {
            Name = "Overlay PDFs";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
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
                using (Stream input1 = InputFile.OpenRead("Input File"), input2 = BackgroundFile.OpenRead("Template File"), output = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    // Import mode is needed so the pages can be added to another document with
                    // AddPage.
                    PdfDocument document1 = PdfReader.Open(input1, PdfDocumentOpenMode.Import);
                    // The same template form is drawn on every page. PdfSharp's XPdfForm draws
                    // page 1 of the template by default.
                    XPdfForm form = XPdfForm.FromStream(input2);
                    
                    PdfDocument outDoc = new PdfDocument();
                    InCount = 1;

                    foreach (PdfPage page1 in document1.Pages)
                    {
                        PdfPage page = outDoc.AddPage(page1);
                        // Prepend places the drawing before the page's existing content, so the
                        // template appears behind the input text.
                        XGraphics outCont = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Prepend);

                        XImage image = form;
                        // The template is drawn from the top-left corner at its own size, not
                        // scaled to the page.
                        outCont.DrawImage(image, new XPoint(0, 0));
                    }

                    outDoc.Save(output);
                    
                    log.Debug("The output PDF file was saved to '" + (string)OutputFile + "'", LogLevelEnum.Task);
                    OutCount = 1;
                    
                    // The result is set only after Save returns, so any failure leaves the empty
                    // file value created above.
                    result = OutputFile.ToTaskReturnFile();
                    LastResult = ResultCode.Success;
                }
            }
            catch(Exception ex)
            {
                log.Error(ex);
                ErrorCount = 1;
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return result;
        }
        #endregion
    }
}
