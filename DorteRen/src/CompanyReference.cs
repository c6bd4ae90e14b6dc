namespace DorteRen
{
    /// <summary>
    /// Summary description for CompanyReference
    /// </summary>
    public class CompanyReference
    {
        /// <summary>
        /// Unique identifie of the CompanyReference gitting form the database.
        /// </summary>
        public int? Id { get; set; }
        /// <summary>
        /// The identifier of the Company.
        /// </summary>
        public string CompanyIdentifier { get; set; }
        /// <summary>
        /// the Company's name.
        /// </summary>
        public string Name { get; set; }
    }
}
