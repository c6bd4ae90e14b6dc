/*
 * Groups an opportunity's sales credit: one primary and one secondary rep object plus lists of
 * individual members and teams, each null until assigned.
 */
namespace DorteRen
{
    public class OpportunityTeam
    {
        public PrimarySalesRepMember PrimarySalesRep { get; set; }

        public SecondarySalesRepMember SecondarySalesRep { get; set; }

        public System.Collections.Generic.List<SalesIndividualMember> SalesIndividualMembers { get; set; }

        public System.Collections.Generic.List<SalesTeam> SalesTeams { get; set; }
    }
}
