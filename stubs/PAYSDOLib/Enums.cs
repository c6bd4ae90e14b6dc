// Stands in for the enums of the Sage 50 Payroll Data Objects COM library (PAYSDOLib) that the payroll
// part uses: absence codes and half-day types, in the order of the part's embedded copy of them.
namespace PAYSDOLib
{
    public enum eAbsenceCode
    {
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

    public enum eHalfDayType
    {
        FullDay,
        Morning,
        Afternoon
    }
}
