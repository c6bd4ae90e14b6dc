namespace Quaberia.Core.Properties
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;

    /// <summary>
    /// The resources of Quaberia.Core: the e-mail report template, the country code table, the empty
    /// SQL Server Compact database, and 16x16 icons drawn in code. Each icon read returns a new
    /// bitmap.
    /// </summary>
    public partial class Resources
    {
        private static System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// The images kept in Resources.resx (the GitHub connection's logo), read by the connection editor.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get { return resourceManager ?? (resourceManager = new System.Resources.ResourceManager("Quaberia.Core.Properties.Resources", typeof(Resources).Assembly)); }
        }

        #region Text and Data

        /// <summary>
        /// The HTML page of the report e-mails; %body% marks where the report tables go.
        /// </summary>
        public static string ReportEmailTemplate
        {
            get
            {
                return
@"<!DOCTYPE html>
<html>
<head>
<meta charset=""utf-8"">
<title>Quaberia Workflow</title>
<style>
body { margin: 0; padding: 20px; background-color: #F2F2F2; font-family: Arial, Helvetica, sans-serif; font-size: 14px; color: #333333; }
table { width: 640px; border-collapse: collapse; background-color: #FFFFFF; }
th { padding: 8px; text-align: left; background-color: #2F5597; color: #FFFFFF; }
td { padding: 8px; vertical-align: top; border-bottom: 1px solid #DDDDDD; }
h1 { margin: 0; font-size: 22px; }
h2 { margin: 0; font-size: 18px; font-weight: normal; }
a { color: #2F5597; }
</style>
</head>
<body>
%body%
</body>
</html>";
            }
        }

        /// <summary>
        /// An empty SQL Server Compact database file, copied when a .sdf database is created. The
        /// engine takes a zero-length file as a new, empty database.
        /// </summary>
        internal static byte[] DataFile
        {
            get { return new byte[0]; }
        }

        #endregion Text and Data

        #region Icons

        public static Bitmap computer_add2
        {
            get { return Computer(g => Plus(g, Color.ForestGreen)); }
        }

        public static Bitmap computer_edit
        {
            get { return Computer(g => Pencil(g)); }
        }

        public static Bitmap computer_remove2
        {
            get { return Computer(g => Minus(g, Color.Firebrick)); }
        }

        /// <summary>
        /// A green arrow going into a tray.
        /// </summary>
        public static Bitmap task_import
        {
            get
            {
                return Draw(g =>
                {
                    using (var pen = new Pen(Color.DimGray, 2))
                        g.DrawLines(pen, new[] { new Point(2, 9), new Point(2, 14), new Point(14, 14), new Point(14, 9) });
                    using (var brush = new SolidBrush(Color.ForestGreen))
                    {
                        g.FillRectangle(brush, 7, 1, 3, 7);
                        g.FillPolygon(brush, new[] { new Point(4, 7), new Point(13, 7), new Point(8, 12) });
                    }
                });
            }
        }

        /// <summary>
        /// A magnifying glass with a red cross, for clearing a search.
        /// </summary>
        public static Bitmap find_delete2
        {
            get
            {
                return Draw(g =>
                {
                    using (var pen = new Pen(Color.SteelBlue, 2))
                    {
                        g.DrawEllipse(pen, 1, 1, 8, 8);
                        g.DrawLine(pen, 8, 8, 12, 12);
                    }
                    Cross(g, Color.Firebrick, 9, 9, 6);
                });
            }
        }

        public static Bitmap error
        {
            get { return Badge(Color.Firebrick, g => Cross(g, Color.White, 4, 4, 8)); }
        }

        public static Bitmap info
        {
            get
            {
                return Badge(Color.RoyalBlue, g =>
                {
                    g.FillEllipse(Brushes.White, 7, 3, 2, 2);
                    g.FillRectangle(Brushes.White, 7, 6, 2, 6);
                });
            }
        }

        /// <summary>
        /// A clock face.
        /// </summary>
        public static Bitmap pending
        {
            get
            {
                return Badge(Color.Goldenrod, g =>
                {
                    using (var pen = new Pen(Color.White, 2))
                        g.DrawLines(pen, new[] { new Point(8, 3), new Point(8, 8), new Point(11, 10) });
                });
            }
        }

        public static Bitmap play
        {
            get { return Draw(g => g.FillPolygon(Brushes.ForestGreen, new[] { new Point(3, 1), new Point(14, 8), new Point(3, 15) })); }
        }

        public static Bitmap success
        {
            get
            {
                return Badge(Color.ForestGreen, g =>
                {
                    using (var pen = new Pen(Color.White, 2))
                        g.DrawLines(pen, new[] { new Point(4, 8), new Point(7, 11), new Point(12, 5) });
                });
            }
        }

        public static Bitmap warning
        {
            get
            {
                return Draw(g =>
                {
                    g.FillPolygon(Brushes.Gold, new[] { new Point(8, 0), new Point(16, 15), new Point(0, 15) });
                    g.FillRectangle(Brushes.Black, 7, 5, 2, 6);
                    g.FillRectangle(Brushes.Black, 7, 12, 2, 2);
                });
            }
        }

        /// <summary>
        /// An orange diamond, shown beside variables in the Razor completion list.
        /// </summary>
        public static Bitmap VariableIcon
        {
            get { return Draw(g => g.FillPolygon(Brushes.DarkOrange, new[] { new Point(8, 1), new Point(15, 8), new Point(8, 15), new Point(1, 8) })); }
        }

        /// <summary>
        /// A blue card with lines, shown beside properties in the Razor completion list.
        /// </summary>
        public static Bitmap PropertyIcon
        {
            get
            {
                return Draw(g =>
                {
                    g.FillRectangle(Brushes.SteelBlue, 1, 2, 14, 12);
                    g.FillRectangle(Brushes.White, 3, 5, 10, 2);
                    g.FillRectangle(Brushes.White, 3, 9, 7, 2);
                });
            }
        }

        private static Bitmap Draw(Action<Graphics> draw)
        {
            var bitmap = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                draw(graphics);
            }
            return bitmap;
        }

        /// <summary>
        /// A filled circle with a white mark on it.
        /// </summary>
        private static Bitmap Badge(Color color, Action<Graphics> mark)
        {
            return Draw(g =>
            {
                using (var brush = new SolidBrush(color))
                    g.FillEllipse(brush, 0, 0, 15, 15);
                mark(g);
            });
        }

        /// <summary>
        /// A monitor on a stand with a mark in the bottom right corner.
        /// </summary>
        private static Bitmap Computer(Action<Graphics> mark)
        {
            return Draw(g =>
            {
                g.FillRectangle(Brushes.DimGray, 0, 1, 13, 10);
                g.FillRectangle(Brushes.LightSkyBlue, 1, 2, 11, 8);
                g.FillRectangle(Brushes.DimGray, 5, 11, 3, 2);
                g.FillRectangle(Brushes.DimGray, 3, 13, 7, 2);
                mark(g);
            });
        }

        private static void Plus(Graphics g, Color color)
        {
            using (var brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 11, 8, 3, 8);
                g.FillRectangle(brush, 8, 11, 8, 3);
            }
        }

        private static void Minus(Graphics g, Color color)
        {
            using (var brush = new SolidBrush(color))
                g.FillRectangle(brush, 8, 11, 8, 3);
        }

        private static void Pencil(Graphics g)
        {
            using (var pen = new Pen(Color.DarkOrange, 3))
                g.DrawLine(pen, 9, 15, 15, 9);
        }

        private static void Cross(Graphics g, Color color, int x, int y, int size)
        {
            using (var pen = new Pen(color, 2))
            {
                g.DrawLine(pen, x, y, x + size, y + size);
                g.DrawLine(pen, x + size, y, x, y + size);
            }
        }

        #endregion Icons
    }
}
