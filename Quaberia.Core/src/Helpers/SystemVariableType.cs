namespace Quaberia.Core.Helpers
{
    /// <summary>
    /// Contains common types of system variables
    /// </summary>
    public enum SystemVariableType
    {
        /// <summary>
        /// New GUID
        /// </summary>
        Guid,

        /// <summary>
        /// Current date
        /// </summary>
        CurrentDate,

        /// <summary>
        /// Current date & time
        /// </summary>
        CurrentDateTime,

        /// <summary>
        /// Current day (number)
        /// </summary>
        CurrentDay,

        /// <summary>
        /// Current month (number)
        /// </summary>
        CurrentMonth,

        /// <summary>
        /// Current Year
        /// </summary>
        CurrentYear,

        /// <summary>
        /// Current day name
        /// </summary>
        CurrentDayName,
        /// <summary>
        /// Current day month year
        /// </summary>
        CurrentLongDate
    }
}
