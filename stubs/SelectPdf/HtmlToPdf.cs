// Stand-in for SelectPdf's HtmlToPdf converter, which no registry serves. It lays out the text of
// the HTML (headings, paragraphs, list items, table rows, line breaks) on pages of the chosen size
// and orientation with PDFsharp, wrapping lines and adding pages as the text needs.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace SelectPdf
{
    public enum PdfPageSize { A3, A4, A5, Letter, Legal }

    public enum PdfPageOrientation { Portrait, Landscape }

    public enum HtmlToPdfPageFitMode { NoAdjustment, ShrinkOnly, AutoFit }

    public class HtmlToPdfOptions
    {
        public PdfPageSize PdfPageSize { get; set; } = PdfPageSize.A4;
        public PdfPageOrientation PdfPageOrientation { get; set; } = PdfPageOrientation.Portrait;
        public bool ScaleImages { get; set; } = true;
        public HtmlToPdfPageFitMode AutoFitWidth { get; set; } = HtmlToPdfPageFitMode.ShrinkOnly;
        public HtmlToPdfPageFitMode AutoFitHeight { get; set; } = HtmlToPdfPageFitMode.NoAdjustment;
    }

    public class HtmlToPdf
    {
        private const double Margin = 36;
        private static readonly HashSet<string> Blocks = new HashSet<string> { "p", "div", "li", "tr", "br", "h1", "h2", "h3", "h4", "h5", "h6", "table", "ul", "ol", "pre", "title", "body" };

        public HtmlToPdfOptions Options { get; } = new HtmlToPdfOptions();

        /// <summary>Converts the HTML text into a PDF document with one paragraph per block of text.</summary>
        public PdfDocument ConvertHtmlString(string htmlString)
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new FileFontResolver();
            }
            var html = new HtmlDocument();
            html.LoadHtml(htmlString);
            var paragraphs = new List<KeyValuePair<int, string>>();
            var text = new System.Text.StringBuilder();
            Collect(html.DocumentNode, 0, paragraphs, text);
            Flush(0, paragraphs, text);

            var document = new PdfSharp.Pdf.PdfDocument();
            XGraphics gfx = null;
            double y = 0, bottom = 0, width = 0;
            // An HTML without text still gives one blank page.
            if (paragraphs.Count == 0)
            {
                paragraphs.Add(new KeyValuePair<int, string>(0, ""));
            }
            foreach (var paragraph in paragraphs)
            {
                var font = paragraph.Key == 0 ? new XFont("Arial", 11) : new XFont("Arial", 22 - 2 * paragraph.Key, XFontStyleEx.Bold);
                foreach (var line in Wrap(paragraph.Value, font, gfx, ref width))
                {
                    if (gfx == null || y + font.Height > bottom)
                    {
                        var page = document.AddPage();
                        page.Size = (PageSize)System.Enum.Parse(typeof(PageSize), Options.PdfPageSize.ToString());
                        page.Orientation = Options.PdfPageOrientation == PdfPageOrientation.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
                        gfx?.Dispose();
                        gfx = XGraphics.FromPdfPage(page);
                        width = page.Width.Point - 2 * Margin;
                        bottom = page.Height.Point - Margin;
                        y = Margin;
                    }
                    gfx.DrawString(line, font, XBrushes.Black, new XPoint(Margin, y + font.Height * 0.8));
                    y += font.Height * 1.2;
                }
            }
            gfx?.Dispose();
            return new PdfDocument(document);
        }

        /// <summary>Gathers the text of the node into paragraphs, starting a new one at each block element; the level is the heading level, 0 for body text.</summary>
        private static void Collect(HtmlNode node, int level, List<KeyValuePair<int, string>> paragraphs, System.Text.StringBuilder text)
        {
            foreach (var child in node.ChildNodes)
            {
                if (child.NodeType == HtmlNodeType.Text)
                {
                    text.Append(HtmlEntity.DeEntitize(child.InnerText));
                }
                else if (child.NodeType == HtmlNodeType.Element && child.Name != "script" && child.Name != "style" && child.Name != "head")
                {
                    bool block = Blocks.Contains(child.Name);
                    int childLevel = Regex.IsMatch(child.Name, "^h[1-6]$") ? child.Name[1] - '0' : level;
                    if (block)
                    {
                        Flush(level, paragraphs, text);
                    }
                    Collect(child, childLevel, paragraphs, text);
                    if (block)
                    {
                        Flush(childLevel, paragraphs, text);
                    }
                    else if (child.Name == "td" || child.Name == "th")
                    {
                        text.Append("  ");
                    }
                }
            }
        }

        private static void Flush(int level, List<KeyValuePair<int, string>> paragraphs, System.Text.StringBuilder text)
        {
            var value = Regex.Replace(text.ToString(), @"\s+", " ").Trim();
            if (value.Length > 0)
            {
                paragraphs.Add(new KeyValuePair<int, string>(level, value));
            }
            text.Clear();
        }

        /// <summary>Splits the text into lines that fit the page width, measured with the font.</summary>
        private static IEnumerable<string> Wrap(string text, XFont font, XGraphics gfx, ref double width)
        {
            var measure = gfx ?? XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
            var lines = new List<string>();
            var line = "";
            double max = width > 0 ? width : 523;
            foreach (var word in text.Split(' '))
            {
                var candidate = line.Length == 0 ? word : line + " " + word;
                if (line.Length > 0 && measure.MeasureString(candidate, font).Width > max)
                {
                    lines.Add(line);
                    candidate = word;
                }
                line = candidate;
            }
            lines.Add(line);
            return lines;
        }
    }

    /// <summary>A converted document.</summary>
    public class PdfDocument
    {
        private readonly PdfSharp.Pdf.PdfDocument _document;

        internal PdfDocument(PdfSharp.Pdf.PdfDocument document)
        {
            _document = document;
        }

        public void Save(string fileName)
        {
            _document.Save(fileName);
        }
    }
}
