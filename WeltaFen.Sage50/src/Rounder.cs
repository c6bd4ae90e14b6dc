namespace WeltaFen.Sage50
{
    /// <summary>
    /// The ROUNDER_METHOD of a price list: round to a number of decimal places, or to a multiple.
    /// </summary>
    public enum RounderMethod : sbyte
    {
        RoundByDecimalPlaces = 0,
        RoundByMultiple = 1
    }

    /// <summary>
    /// The ROUNDER_DIRECTION of a price list.
    /// </summary>
    public enum RounderDirection : sbyte
    {
        Never = 0,
        Up = 1,
        Down = 2,
        ToNearest = 3
    }
}
