namespace DorteRen
{
    /// <summary>
    /// Result row of a project note search. Unlike ProjectNote, the link, type and flag are
    /// nullable, so a null means the service left the value unset.
    /// </summary>
    public class ProjectNoteFindResult
    {
        /// <summary>
        /// The ProjectNoteID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// The Project that this project note is linked to.
        /// </summary>
        public int? ProjectId { get; set; }
        /// <summary>
        /// The user created text of the note.
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// The unique database identifier of the note's NoteType.
        /// </summary>
        public int? NoteTypeId { get; set; }
        /// <summary>
        /// Indicates if the note is flagged.
        /// </summary>
        public bool? Flag { get; set; }

        /// <summary>
        /// Parameterless constructor kept for serializers that build the object before filling its
        /// properties.
        /// </summary>
        public ProjectNoteFindResult()
        { }
    }
}
