/*
 * Maps each layout value to the rows and columns of its grid, and their product to the maximum
 * number of tiles.
 */
namespace Quaberia.Dashboards.Core.Objects
{
    public static class LayoutEnumExtensions
    {
        public static int GetRows(this LayoutEnum layout)
        {
            switch (layout)
            {
                case LayoutEnum.r2c2:
                case LayoutEnum.r2c3:
                case LayoutEnum.r2c4:
                    return 2;
                case LayoutEnum.r3c4:
                    return 3;
                // Any other value gives 0, so its maximum element count is also 0.
                default:
                    return 0;
            }
        }

        public static int GetColumns(this LayoutEnum layout)
        {
            switch (layout)
            {
                case LayoutEnum.r2c2:
                    return 2;
                case LayoutEnum.r2c3:
                    return 3;
                case LayoutEnum.r2c4:
                case LayoutEnum.r3c4:
                    return 4;
                default:
                    return 0;
            }
        }

        public static int GetMaxElements(this LayoutEnum layout)
        {
            // For example, r3c4 gives 3 × 4 = 12 and r2c3 gives 6.
            return layout.GetRows() * layout.GetColumns();
        }
    }
}
