/*
 * SplitPercentage is a whole number with no range check here.
 */
namespace DorteRen
{
    public class PrimarySalesRepMember
    {
        public string MemberIdentifier { get; set; }

        public int SplitPercentage { get; set; }

        public bool ReferralFlag { get; set; }
    }
}
