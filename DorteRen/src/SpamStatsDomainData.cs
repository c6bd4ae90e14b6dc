/*
 * Holds per-domain mail filtering counts, each as a Last30Days and YTD pair of ints. Nothing here
 * checks that a year-to-date figure is at least its 30-day figure.
 */
namespace DorteRen
{
    public class SpamStatsDomainData
    {
        public string DomainName { get; set; }

        public int SpamRemovedLast30Days { get; set; }

        public int SpamRemovedYTD { get; set; }

        public int EmailVirusesRemovedLast30Days { get; set; }

        public int EmailVirusesRemovedYTD { get; set; }

        public int AccountMessagesLast30Days { get; set; }

        public int AccountMessagesYTD { get; set; }

        public int TotalMessagesLast30Days { get; set; }

        public int TotalMessagesYTD { get; set; }
    }
}
