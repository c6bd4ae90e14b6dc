namespace DorteRen
{
    /// <summary>
    /// Summary description for ProjectContactFindResult
    /// </summary>
    public class ProjectContactFindResult
    {
        /// <summary>
        /// Id of the link row, not of the contact.
        /// </summary>
        public int Id { get; set; }
        public int ContactId { get; set; }
        public int ProjectId { get; set; }
    }
}
