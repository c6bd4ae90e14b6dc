namespace Quaberia.Dashboards.Core.Objects {
    /// <summary>
    /// Values run from 1 to 12, matching DateTime.Month, so (MonthEnum)date.Month maps directly.
    /// Zero is not a defined member, so default(MonthEnum) does not name any month.
    /// </summary>
    public enum MonthEnum {
        /// <summary>
        /// The january
        /// </summary>
        January = 1,
        /// <summary>
        /// The february
        /// </summary>
        February = 2,
        /// <summary>
        /// The march
        /// </summary>
        March = 3,
        /// <summary>
        /// The april
        /// </summary>
        April = 4,
        /// <summary>
        /// The may
        /// </summary>
        May = 5,
        /// <summary>
        /// The june
        /// </summary>
        June = 6,
        /// <summary>
        /// The july
        /// </summary>
        July = 7,
        /// <summary>
        /// The august
        /// </summary>
        August = 8,
        /// <summary>
        /// The september
        /// </summary>
        September = 9,
        /// <summary>
        /// The october
        /// </summary>
        October = 10,
        /// <summary>
        /// The november
        /// </summary>
        November = 11,
        /// <summary>
        /// The december
        /// </summary>
        December = 12
    }

}
