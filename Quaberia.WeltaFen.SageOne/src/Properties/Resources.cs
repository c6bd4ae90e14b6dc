namespace WeltaFen.SageOne.Properties
{
    using System.Drawing;

    /// <summary>
    /// The resources of the connector: the logo of the connection editor, drawn in code.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap SageOneAccountsLogo
        {
            get
            {
                var logo = new Bitmap(160, 48);
                using (var graphics = Graphics.FromImage(logo))
                using (var font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold))
                {
                    graphics.Clear(Color.White);
                    graphics.FillEllipse(Brushes.ForestGreen, 4, 8, 32, 32);
                    graphics.DrawString("Accounting", font, Brushes.ForestGreen, 42, 14);
                }
                return logo;
            }
        }
    }
}
