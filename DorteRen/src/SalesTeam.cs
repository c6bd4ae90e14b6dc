/*
 * Names a team by identifier, with a referral flag and no split percentage.
 */
namespace DorteRen
{
    public class SalesTeam
    {
        public string SalesTeamIdentifier { get; set; }

        public bool ReferralFlag { get; set; }
    }
}
