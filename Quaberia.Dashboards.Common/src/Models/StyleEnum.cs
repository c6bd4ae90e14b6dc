namespace Quaberia.Dashboards.Common.Models
{
    /// <summary>
    /// The colour scheme of a dashboard page.
    /// </summary>
    public enum StyleEnum
    {
        Standard,
        Dark
    }

    /// <summary>
    /// How the tiles of a page are shown.
    /// </summary>
    public enum DisplayEnum
    {
        Standard,
        Grid
    }
}
