/*
 * Mirrors PrimarySalesRepMember; the two are not interchangeable without copying.
 */
namespace DorteRen
{
    public class SecondarySalesRepMember
    {
        public string MemberIdentifier { get; set; }

        public int SplitPercentage { get; set; }

        public bool ReferralFlag { get; set; }
    }
}
