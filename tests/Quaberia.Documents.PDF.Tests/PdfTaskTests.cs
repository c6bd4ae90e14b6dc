using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using UglyToad.PdfPig;
using Xunit;

namespace Quaberia.Documents.PDF.Tests
{
    public class PdfTaskTests
    {
        /// <summary>A list of files, as the designer makes it.</summary>
        private static QuaberiaObject List(params string[] files) => new QuaberiaObject(QuaberiaObjectType.ListValue, files.Select(FileValue).ToList());

        /// <summary>The words of each page, or with letters true, its letters in the order they are drawn.</summary>
        private static string[] PageTexts(string pdf, bool letters = false)
        {
            using (var document = PdfDocument.Open(pdf))
            {
                return document.GetPages().Select(p => letters ? string.Concat(p.Letters.Select(l => l.Value)) : string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
            }
        }

        private static string Orders(string customer, int rows) =>
            $"<html><head><style>p {{ color: red }}</style></head><body><h1>Orders for {customer}</h1><table>" +
            string.Concat(Enumerable.Range(1, rows).Select(i => $"<tr><td>Order {i}</td><td>{i * 10}.00</td></tr>")) + "</table></body></html>";

        [Fact]
        public void EachHtmlFileOfAListBecomesAPdfAndIsOverlaidOnATemplate()
        {
            var folder = WorkflowHost.NewFolder("pdf");
            File.WriteAllText(Path.Combine(folder, "ann.html"), Orders("Ann", 2));
            File.WriteAllText(Path.Combine(folder, "bob.html"), Orders("Bob", 90));
            File.WriteAllText(Path.Combine(folder, "letterhead.html"), "<p>Quaberia Letterhead</p>");
            var files = List(Path.Combine(folder, "ann.html"), Path.Combine(folder, "bob.html"));

            var run = WorkflowHost.SaveAndRun("html-to-pdf", null,
                new HtmlToPdf { InputFile = files },
                new HtmlToPdf { InputFile = FileValue(Path.Combine(folder, "letterhead.html")), PDFOrientation = SelectPdf.PdfPageOrientation.Landscape },
                new MergePdfTask { InputFile = FileValue(Path.Combine(folder, "bob.pdf")), BackgroundFile = FileValue(Path.Combine(folder, "letterhead.pdf")), OutputFile = FileValue(Path.Combine(folder, "merged.pdf")) });

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "Orders for Ann Order 1 10.00 Order 2 20.00" }, PageTexts(Path.Combine(folder, "ann.pdf")));
            var bob = PageTexts(Path.Combine(folder, "bob.pdf"));
            Assert.True(bob.Length > 1);
            Assert.StartsWith("Orders for Bob Order 1 10.00", bob[0]);
            Assert.EndsWith("Order 90 900.00", bob.Last());
            using (var letterhead = PdfDocument.Open(Path.Combine(folder, "letterhead.pdf")))
            {
                Assert.True(letterhead.GetPage(1).Width > letterhead.GetPage(1).Height);
            }
            // The template is drawn first, under each page of the input.
            Assert.Equal(PageTexts(Path.Combine(folder, "bob.pdf"), true).Select(p => "Quaberia Letterhead" + p), PageTexts(Path.Combine(folder, "merged.pdf"), true));
        }

        [Fact]
        public void MissingHtmlFilesAndANonPdfInputAreCountedAndFail()
        {
            var folder = WorkflowHost.NewFolder("pdf-bad");
            File.WriteAllText(Path.Combine(folder, "ann.html"), Orders("Ann", 2));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a pdf");
            // Paths given as text, which the engine does not create as it reads them.
            var some = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<QuaberiaObject> { Path.Combine(folder, "ann.html"), Path.Combine(folder, "gone.html") });
            var none = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<QuaberiaObject> { Path.Combine(folder, "gone.html") });

            var run = WorkflowHost.SaveAndRun("html-to-pdf-bad", null,
                new HtmlToPdf { InputFile = some },
                new HtmlToPdf { InputFile = none },
                new MergePdfTask { InputFile = FileValue(Path.Combine(folder, "notes.txt")), BackgroundFile = FileValue(Path.Combine(folder, "ann.pdf")), OutputFile = FileValue(Path.Combine(folder, "merged.pdf")) });

            var tasks = run.Workflow.Tasks;
            Assert.Equal(new[] { ResultCode.Success, ResultCode.Fail, ResultCode.Fail }, tasks.Select(t => t.LastResult).ToArray());
            Assert.Equal(new[] { 2, 1, 1 }, new[] { tasks[0].OutCount + tasks[0].ErrorCount, tasks[1].ErrorCount, tasks[2].ErrorCount });
            Assert.Contains(run.Log.Errors, e => e.Contains("gone.html' does not exist"));
        }
    }
}
