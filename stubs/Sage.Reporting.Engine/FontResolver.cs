// Part of the Sage.Reporting.Engine stand-in: gives PDFsharp the fonts it draws reports with, read
// from the machine's font files (DejaVu Sans on Linux, Arial on Windows), whatever family is asked for.
using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace Sage.Reporting.Engine.Integration
{
    internal class FontResolver : IFontResolver
    {
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(isBold ? "Bold" : "Regular");
        }

        public byte[] GetFont(string faceName)
        {
            var names = faceName == "Bold" ? new[] { "DejaVuSans-Bold.ttf", "arialbd.ttf" } : new[] { "DejaVuSans.ttf", "arial.ttf" };
            var folders = new[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts" }.Where(Directory.Exists);
            var file = folders.SelectMany(f => names.SelectMany(n => Directory.GetFiles(f, n, SearchOption.AllDirectories))).First();
            return File.ReadAllBytes(file);
        }
    }
}
