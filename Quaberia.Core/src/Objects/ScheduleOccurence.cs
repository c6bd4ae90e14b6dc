namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Represents the ways a job can occur
    /// </summary>
    public enum ScheduleOccurence
    {
        /// <summary>
        /// The job will never be carried out
        /// </summary>
        Never = 0,

        /// <summary>
        /// The job will be carried out once.
        /// </summary>
        Once,

        /// <summary>
        /// The job will reoccur
        /// </summary>
        Recurring,
    }
}
