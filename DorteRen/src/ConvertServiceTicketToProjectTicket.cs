namespace DorteRen
{
    /// <summary>
    /// Defines external properties used to convert a service ticket to a project ticket.
    /// </summary>
    public class ConvertServiceTicketToProjectTicket 
    {
        /// <summary>
        /// The unique database identifier of the service ticket being converted to a project ticket.
        /// </summary>
        public int TicketId { get; set; }
        /// <summary>
        /// The ID of the project to which the ticket should be added.
        /// </summary>
        public int ProjectId { get; set; }
        /// <summary>
        /// The ID of the phase within the project to which the ticket should be added.
        /// </summary>
        public int PhaseId { get; set; }
        /// <summary>
        /// The WBS code of the task to which the ticket should be added.
        /// </summary>
        public string WbsCode { get; set; }

        #region Constructors

        /// <summary>
        /// Creates a new ConvertServiceTicketToProjectTicket instance.
        /// </summary>
        public ConvertServiceTicketToProjectTicket() { }

        #endregion 
    }
}
