using System;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties used to create a service ticket task.
    /// </summary>
    public class TicketTask
    {
        #region Properties

        /// <summary>
        /// The unique database identifier of the service ticket task.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The unique database identifier of the service ticket to which this 
        /// service ticket task belongs.
        /// </summary>
        public int TicketId { get; set; }

        /// <summary>
        /// This task's external description.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Indicates whether this service ticket task has been closed.
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// This service ticket task's priority.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// The start date of this service ticket task.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// This service ticket task's resolution.
        /// </summary>
        public string Resolution { get; set; }

        /// <summary>
        /// The unique database identifier of this service ticket task's child.
        /// </summary>
        public int? ChildId { get; set; }

        /// <summary>
        /// The description of this service ticket ticket task's child.
        /// </summary>
        public string ChildDesc { get; set; }

        /// <summary>
        /// Indicates whether the user has updated this service ticket task.
        /// </summary>
        public string CustUpdateFlag { get; set; }

        #endregion
    }
}
