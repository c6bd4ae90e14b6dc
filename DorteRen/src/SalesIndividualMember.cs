/*
 * Same shape as the primary and secondary rep types, but a distinct type.
 */
namespace DorteRen
{
    public class SalesIndividualMember
    {
        public string MemberIdentifier { get; set; }

        public int SplitPercentage { get; set; }

        public bool ReferralFlag { get; set; }
    }
}
