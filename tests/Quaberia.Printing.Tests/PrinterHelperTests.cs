using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using Quaberia.Tests.Shared;
using UglyToad.PdfPig;
using Xunit;

namespace Quaberia.Printing.Tests
{
    /// <summary>
    /// Runs against CUPS with the cups-pdf printer "PDF" as the default, writing to
    /// /var/spool/cups-pdf/USER (see .ci/run).
    /// </summary>
    public class PrinterHelperTests
    {
        [Fact]
        public void TheDefaultPrinterIsFoundKeptAndPrintedTo()
        {
            var log = new MemoryLog();
            string printer;
            using (var helper = new PrinterHelper(log))
            {
                Assert.True(helper.GetDefaultPrinterName(out printer));
                // Already the default: nothing to change and nothing logged; an unknown name is refused.
                Assert.False(helper.SetDefaultPrinterName(printer));
                Assert.Empty(log.Errors);
                Assert.False(helper.SetDefaultPrinterName("No Such Printer"));
                Assert.Equal(new[] { "Could not find a default printer with name 'No Such Printer'." }, log.Errors);
            }

            var folder = Path.Combine("/var/spool/cups-pdf", Environment.UserName);
            var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            var lines = new[] { "Invoice 1001 Ann 10.00", "Invoice 1002 Bob 20.00" };
            using (var document = new PrintDocument())
            {
                document.PrinterSettings.PrinterName = printer;
                document.PrintPage += (s, e) =>
                {
                    using (var font = new Font(FontFamily.GenericSansSerif, 14))
                        for (int i = 0; i < lines.Length; i++) e.Graphics.DrawString(lines[i], font, Brushes.Black, 50, 50 + 30 * i);
                };
                document.Print();
            }

            string printed = null;
            for (int i = 0; i < 60 && printed == null; i++, Thread.Sleep(500))
            {
                printed = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault() : null;
            }
            Assert.NotNull(printed);
            Thread.Sleep(500);
            using (var pdf = PdfDocument.Open(printed))
            {
                Assert.Equal(string.Join(" ", lines), string.Join(" ", pdf.GetPage(1).GetWords().Select(w => w.Text)));
            }
        }
    }
}
