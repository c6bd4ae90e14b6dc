namespace Quaberia.Dashboards.Core.Objects {
    /// <summary>
    /// Grid layouts named r{rows}c{columns}; the Description holds the display text, e.g. r3c4 is
    /// "3x4", 12 cells.
    /// </summary>
    public enum LayoutEnum {
        /// <summary>
        /// The R2 c2
        /// </summary>
        [System.ComponentModel.Description("2x2")]
        r2c2,

        /// <summary>
        /// The R2 c3
        /// </summary>
        [System.ComponentModel.Description("2x3")]
        r2c3,

        /// <summary>
        /// The R2 c4
        /// </summary>
        [System.ComponentModel.Description("2x4")]
        r2c4,

        /// <summary>
        /// The R3 c4
        /// </summary>
        [System.ComponentModel.Description("3x4")]
        r3c4,
    }
}
