/*
 * Holds the API call count for one month, optionally tied to a year, and whether a warning email
 * was sent for it; XmlType makes each entry serialize as a Month element.
 */
using System.Xml.Serialization;

namespace Quaberia.ERP.SageIntacct.Model
{
    [XmlType("Month")]
    public class MonthsApiCalls
    {
        public MonthsApiCalls()
        {
        }

        public MonthsApiCalls(string month)
        {
            Month = month;
        }

        public MonthsApiCalls(string month, string year)
        {
            Month = month;
            Year = year;
        }

        public string Month { get; set; }

        public string Year { get; set; }

        public long Count { get; set; }

        public bool WarningEmailSent { get; set; }
    }
}
