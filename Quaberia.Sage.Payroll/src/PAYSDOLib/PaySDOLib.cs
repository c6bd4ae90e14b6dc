/*
 * Enums shared with the payroll COM type library, marked with TypeIdentifier so the runtime treats
 * them as equivalent to the library's own types.
 */
using System.Runtime.InteropServices;

namespace PAYSDOLib
{
	[TypeIdentifier("0316d219-babb-4a8b-9094-f553b8597095", "PAYSDOLib.eAbsenceCode")]
    public enum eAbsenceCode
    {
        /// <summary>
        /// Values are implicit and positional, from SspWaitingDay at 0 to Custom9 at 25, so
        /// reordering or inserting members would change the numbers passed to the library.
        /// </summary>
        SspWaitingDay,
        SspQualifyingDay,
        SspNonQualifyingDay,
        SspGeneral,
        SspWithheld,
        HolidayTaken,
        HolidayBooked,
        Authorised,
        Unauthorised,
        Medical,
        Educational,
        Compassionate,
        Maternity,
        Paternity,
        JuryService,
        Suspension,
        Punctuality,
        Custom1,
        Custom2,
        Custom3,
        Custom4,
        Custom5,
        Custom6,
        Custom7,
        Custom8,
        Custom9
    }

    [TypeIdentifier("0316d219-babb-4a8b-9094-f553b8597095", "PAYSDOLib.eHalfDayType")]
    public enum eHalfDayType
    {
        FullDay,
        Morning,
        Afternoon
    }
}
