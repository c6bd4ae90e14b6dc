/*
 * Holds one member row from a search; LastUpdated and CalendarId are nullable, so a row can report
 * them as absent rather than as zero.
 */
namespace DorteRen
{
    public class MemberFindResult
    {
        public int Id { get; set; }

        public string MemberIdentifier { get; set; }

        public string EmailAddress { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string UpdatedBy { get; set; }

        public System.Nullable<System.DateTime> LastUpdated { get; set; }

        public System.Nullable<int> CalendarId { get; set; }
    }
}
