namespace Quaberia.Dashboards.Core.Properties
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The resources of Quaberia.Dashboards.Core: the Razor template of a locally written dashboard
    /// page, and the close icons of the element editors, drawn in code.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Renders the DashboardPage that the workflow holds in its Object (Context.Object) as one
        /// HTML page; NextPage, when set, makes the page move on to the next one after a minute.
        /// </summary>
        internal static string DashboardTemplate
        {
            get
            {
                return
@"@{ dynamic page = Context.Object; bool dark = page.Style.ToString() == ""Dark""; bool grid = page.Display.ToString() == ""Grid""; }
<!DOCTYPE html>
<html>
<head>
<meta charset=""utf-8"">
<title>@page.Title</title>
@if (!string.IsNullOrEmpty(page.NextPage)) { <meta http-equiv=""refresh"" content=""60; url=@page.NextPage""> }
<style>
body { margin: 0; padding: 16px; font-family: Arial, Helvetica, sans-serif; background-color: @(dark ? ""#1E1E1E"" : ""#F2F2F2""); color: @(dark ? ""#FFFFFF"" : ""#333333""); }
.grid { display: grid; grid-template-columns: repeat(@page.Columns, 1fr); grid-template-rows: repeat(@page.Rows, 1fr); gap: @(grid ? ""0"" : ""16px""); }
.element { padding: 16px; text-align: center; background-color: @(dark ? ""#2D2D2D"" : ""#FFFFFF""); border: @(grid ? ""1px solid #999999"" : ""none""); }
.value { font-size: 48px; font-weight: bold; }
.target { font-size: 14px; }
</style>
</head>
<body>
<h1>@page.Title</h1>
<div class=""grid"">
@foreach (dynamic element in page.Elements)
{
    <div class=""element"">
        <div class=""title"">@element.Title</div>
        @if (element.Data.GetType().Name == ""NumericElementData"")
        {
            <div class=""value"">@element.Data.FormattedValue</div>
            if (element.Data.Target != null)
            {
                <div class=""target"">Target @element.Data.Target (@element.Data.TargetPercentage%)</div>
            }
        }
        else
        {
            <div class=""value"">@element.Data.Value</div>
        }
    </div>
}
</div>
</body>
</html>";
            }
        }

        internal static Bitmap close_window_2
        {
            get { return Close(Color.DimGray); }
        }

        internal static Bitmap close_window_2_highlight
        {
            get { return Close(Color.Firebrick); }
        }

        /// <summary>
        /// A cross in the middle of a 32x24 image, the size of the editors' close box.
        /// </summary>
        private static Bitmap Close(Color color)
        {
            var bitmap = new Bitmap(32, 24);
            using (var g = Graphics.FromImage(bitmap))
            using (var pen = new Pen(color, 2))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(pen, 11, 7, 21, 17);
                g.DrawLine(pen, 21, 7, 11, 17);
            }
            return bitmap;
        }
    }
}
