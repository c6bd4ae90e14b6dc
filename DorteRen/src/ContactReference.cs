using System.Linq;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties used to create a contact reference.
    /// </summary>
    public class ContactReference
    {
        /// <summary>
        /// unique indentifier for the contact refernce from the database
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// First name of the contact
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// Last name of the contact
        /// </summary>
        public string LastName { get; set; }
    }
}
