using System;
using System.Linq;

namespace DorteRen
{
    /// <summary>
    /// A note on a service ticket. ServiceTicket keeps its detail, internal analysis and resolution
    /// notes in separate lists of this type, and the three IsPartOf flags mark which of those lists
    /// a note belongs to.
    /// </summary>
    public class TicketNote
    {
       /// <summary>
        /// The unique database identifier of the note.
        /// </summary>
        public int Id { get; set; }
        
        /// <summary>
        /// Indicates whether the customer has updated the note from the portal or not.
        /// TRUE - If the customer has updated the note.
        /// FALSE - Otherwise.
        /// </summary>
        public bool CustomerUpdatedFlag { get; set; }

        /// <summary>
        /// Contains the text of the note corresponsing to the NoteType.
        /// </summary>
        public string NoteText { get; set; }

        /// <summary>
        /// Indiactes whether the note is an internal note or not.
        /// TRUE - If the note is internal regrading the TicketNote in the UI.
        /// FALSE - Otherwise.
        /// </summary>
        public bool IsInternalNote { get; set; }

        /// <summary>
        /// Indicates whether the note is an external note.
        /// TRUE - If the note is an externalnote according to the UI.
        /// FALSE - Otherwise.
        /// </summary>
        public bool IsExternalNote { get; set; }

        /// <summary>
        /// Indicates whether the notification processing system shall process the notes or not.
        /// </summary>
        public bool ProcessNotifications { get; set; }

        /// <summary>
        /// Indicates whether the resolution of the ticket is linked to the detail note or not.
        /// </summary>
        public bool IsPartOfDetailDescription { get; set; }

        /// <summary>
        /// Indicates whether the resolution of the ticket is linked to the internal analysis note or not.
        /// </summary>
        public bool IsPartOfInternalAnalysis { get; set; }

        /// <summary>
        /// Indicates whether the resolution of the ticket is linked to the resolution  note or not.
        /// </summary>
        public bool IsPartOfResolution { get; set; }

        /// <summary>
        /// Identifier of the member who wrote the note. It is not nullable, so a note written by a
        /// contact may carry 0 here and set ContactId instead. Unlike MemberFullName, this holds an
        /// id, not a display name. DateCreated holds server local time; read DateCreatedUtc
        /// instead.
        /// </summary>
        public int MemberId { get; set; }

        /// <summary>
        /// Identifier of the contact.
        /// </summary>
        public int ContactId { get; set; }

        /// <summary>
        /// Date on which the the note was created.
        /// </summary>
        [Obsolete("Use DateCreatedUtc member going forward. Final date of this member will be 2017-12-31.", false)]
        public DateTime? DateCreated { get; set; }

        /// <summary>
        /// Name of the contact who created the note in the system..
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Display name of the contact in the UI.
        /// </summary>
        public string MemberFullName { get; set; }

        /// <summary>
        /// Date on which the note was created.
        /// All time data will be in UTC time zone.
        /// </summary>
        public DateTime? DateCreatedUtc { get; set; }
    }
}
