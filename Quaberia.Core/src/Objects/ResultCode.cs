namespace Quaberia.Core.Objects
{
    using System.ComponentModel;

    /// <summary>
    /// Provides enumerated return values
    /// </summary>
    public enum ResultCode
    {
        /// <summary>
        /// Default value before a result is known.
        /// </summary>
        Unknown,
        /// <summary>
        /// Successful execution.
        /// </summary>
        Success,

        /// <summary>
        /// Successful execution and the output can be used by the next task.
        /// </summary>
        SuccessData,

        /// <summary>
        /// Successful execution and the output cannot be used by the next task.
        /// </summary>
        SuccessNoData,

        /// <summary>
        /// Execution of the task failed.
        /// </summary>
        Fail,

        /// <summary>
        /// The execution failed because the resource required by the task was not found.
        /// </summary>
        NotFound,

        /// <summary>
        /// The execution failed because the use was not authorised to access the required resource.
        /// </summary>
        NotAuthorised,

        /// <summary>
        /// The execution failed because the the user cancelled the job.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The execution failed because of unhandled exception.
        /// </summary>
        Break,

        /// <summary>
        /// Hidden from the property grid, so it cannot be selected as a result in the UI.
        /// </summary>
        [Browsable(false)]
        Resume,

        /// <summary>
        /// The execution failed because a component has not yet been installed. 
        /// </summary>
        NotInstalled,

        /// <summary>
        /// The execution failed because the connection to the outside system was refused.
        /// </summary>
        ConnectionFailed,

        /// <summary>
        /// The execution ended without a record processed (e.g. every record of an import failed).
        /// </summary>
        NoRecordsProcessed
    }
}
