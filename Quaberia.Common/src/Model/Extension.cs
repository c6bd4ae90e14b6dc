namespace Quaberia.Common.Model
{
    /// <summary>
    /// An add-on listed in the downloaded extensions.xml; the list is shown sorted by name.
    /// </summary>
    public class Extension
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// The page that tells more about the add-on.
        /// </summary>
        public string Url { get; set; }
    }
}
