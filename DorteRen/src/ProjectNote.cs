namespace DorteRen
{
    /// <summary>
    /// Defines external properties belonging to a project note.
    /// </summary>
    public class ProjectNote 
    {
        /// <summary>
        /// The unique database identifier for the note.
        /// </summary>
        public int Id { get; set; } 
        /// <summary>
        /// The unique database identifier of the project to which the note belongs.
        /// </summary>
        public int ProjectId { get; set; } 
        /// <summary>
        /// The user created text of the note.
        /// </summary>
        public string Notes { get; set; } 
        /// <summary>
        /// The unique database identifier of the note's NoteType.
        /// </summary>
        public int NoteTypeId { get; set; } 
        /// <summary>
        /// Indicates if the note is flagged.
        /// </summary>
        public bool Flag { get; set; } 

        #region Constructors

        /// <summary>
        /// Creates a new ProjectNote instance.
        /// </summary>
        public ProjectNote() { }

        #endregion 
    }
}
