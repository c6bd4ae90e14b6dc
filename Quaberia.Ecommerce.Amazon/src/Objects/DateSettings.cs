/*
 * Holds one DateTime per marketplace, keyed by ServiceUrl, so each marketplace can carry its own
 * date. GetDate and SetDate map a ServiceUrl to the matching property through a switch. ToUtc and
 * ToLocalTime return converted copies and leave the source unchanged. GetEarliestDate and
 * GetMostRecentDate reduce the fourteen dates to one. Each marketplace is written out by hand in
 * the properties, the constructor, both switches, both converters and three date lists, so adding
 * one means editing every one of those places.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.Amazon.Objects
{
    /// <summary>
    /// Serializable lets the runtime's formatters persist an instance; the fourteen auto-properties
    /// hold all of its state.
    /// </summary>
    [Serializable]
    public class DateSettings
    {
        /// <summary>
        /// The DisplayName and Description attributes on each property are System.ComponentModel
        /// metadata, so a property editor can show a country name in place of the two-letter
        /// property name.
        /// </summary>
        [System.ComponentModel.DisplayName("United Arab Emirates")]
        [System.ComponentModel.Description("The date to use for Amazon United Arab Emirates.")]
        public DateTime AE { get; set; }

        [System.ComponentModel.DisplayName("Canada")]
        [System.ComponentModel.Description("The date to use for Amazon Canada.")]
        public DateTime CA { get; set; }

        [System.ComponentModel.DisplayName("Germany")]
        [System.ComponentModel.Description("The date to use for Amazon Germany.")]
        public DateTime DE { get; set; }

        [System.ComponentModel.DisplayName("Egypt")]
        [System.ComponentModel.Description("The date to use for Amazon Egypt.")]
        public DateTime EG { get; set; }

        [System.ComponentModel.DisplayName("Spain")]
        [System.ComponentModel.Description("The date to use for Amazon Spain.")]
        public DateTime ES { get; set; }

        [System.ComponentModel.DisplayName("France")]
        [System.ComponentModel.Description("The date to use for Amazon France.")]
        public DateTime FR { get; set; }
        [System.ComponentModel.DisplayName("India")]
        [System.ComponentModel.Description("The date to use for Amazon India.")]
        public DateTime IN { get; set; }

        [System.ComponentModel.DisplayName("Italy")]
        [System.ComponentModel.Description("The date to use for Amazon Italy.")]
        public DateTime IT { get; set; }

        [System.ComponentModel.DisplayName("Netherlands")]
        [System.ComponentModel.Description("The date to use for Amazon Netherlands.")]
        public DateTime NL { get; set; }

        [System.ComponentModel.DisplayName("Saudi Arabia")]
        [System.ComponentModel.Description("The date to use for Amazon Saudi Arabia.")]
        public DateTime SA { get; set; }

        [System.ComponentModel.DisplayName("Sweden")]
        [System.ComponentModel.Description("The date to use for Amazon Sweden.")]
        public DateTime SE { get; set; }

        [System.ComponentModel.DisplayName("Turkey")]
        [System.ComponentModel.Description("The date to use for Amazon Turkey.")]
        public DateTime TR { get; set; }

        [System.ComponentModel.DisplayName("UK")]
        [System.ComponentModel.Description("The date to use for Amazon UK.")]
        public DateTime UK { get; set; }

        [System.ComponentModel.DisplayName("US")]
        [System.ComponentModel.Description("The date to use for Amazon US.")]
        public DateTime US { get; set; }

        /// <summary>
        /// Starts every marketplace at the current local time by chaining to the one-argument
        /// constructor.
        /// </summary>
        public DateSettings() : this(DateTime.Now) { }

        /// <summary>
        /// Copies one date into all fourteen properties, so a new object starts with
        /// GetEarliestDate equal to GetMostRecentDate.
        /// </summary>
        public DateSettings(DateTime date)
        {
            AE = date;
            CA = date;
            DE = date;
            EG = date;
            ES = date;
            FR = date;
            IN = date;
            IT = date;
            NL = date;
            SA = date;
            SE = date;
            TR = date;
            UK = date;
            US = date;
        }

        /// <summary>
        /// The switch names all fourteen ServiceUrl members, so the default branch is reached only
        /// by a cast outside 0 to 13, such as (ServiceUrl)14, which throws NotSupportedException.
        /// </summary>
        public DateTime GetDate(ServiceUrl channel)
        {
            switch (channel)
            {
                case ServiceUrl.AE:
                    return AE;
                case ServiceUrl.CA:
                    return CA;
                case ServiceUrl.DE:
                    return DE;
                case ServiceUrl.EG:
                    return EG;
                case ServiceUrl.ES:
                    return ES;
                case ServiceUrl.FR:
                    return FR;
                case ServiceUrl.IN:
                    return IN;
                case ServiceUrl.IT:
                    return IT;
                case ServiceUrl.NL:
                    return NL;
                case ServiceUrl.SA:
                    return SA;
                case ServiceUrl.SE:
                    return SE;
                case ServiceUrl.TR:
                    return TR;
                case ServiceUrl.UK:
                    return UK;
                case ServiceUrl.US:
                    return US;
                default:
                    throw new NotSupportedException("Unsupported ServiceUrl");
            }
        }

        /// <summary>
        /// Writes only the matching property and leaves the other thirteen untouched; an
        /// out-of-range value throws before anything is assigned.
        /// </summary>
        public void SetDate(ServiceUrl channel, DateTime date)
        {
            switch (channel)
            {
                case ServiceUrl.AE:
                    this.AE = date;
                    break;
                case ServiceUrl.CA:
                    this.CA = date;
                    break;
                case ServiceUrl.DE:
                    this.DE = date;
                    break;
                case ServiceUrl.EG:
                    this.EG = date;
                    break;
                case ServiceUrl.ES:
                    this.ES = date;
                    break;
                case ServiceUrl.FR:
                    this.FR = date;
                    break;
                case ServiceUrl.IN:
                    this.IN = date;
                    break;
                case ServiceUrl.IT:
                    this.IT = date;
                    break;
                case ServiceUrl.NL:
                    this.NL = date;
                    break;
                case ServiceUrl.SA:
                    this.SA = date;
                    break;
                case ServiceUrl.SE:
                    this.SE = date;
                    break;
                case ServiceUrl.TR:
                    this.TR = date;
                    break;
                case ServiceUrl.UK:
                    this.UK = date;
                    break;
                case ServiceUrl.US:
                    this.US = date;
                    break;
                default:
                    throw new NotSupportedException("Unsupported ServiceUrl");
            }
        }

        /// <summary>
        /// TimeZoneInfo.ConvertTimeToUtc treats Local and Unspecified dates as machine-local time
        /// and returns Utc dates as they are. A date from DateTime.Now therefore shifts by the
        /// local offset, while a date already marked Utc does not.
        /// </summary>
        public DateSettings ToUtc()
        {
            // The parameterless constructor first fills every property with DateTime.Now, but the
            // initializer overwrites all fourteen, so none of those values survive.
            return new DateSettings()
            {
                AE = TimeZoneInfo.ConvertTimeToUtc(this.AE),
                CA = TimeZoneInfo.ConvertTimeToUtc(this.CA),
                DE = TimeZoneInfo.ConvertTimeToUtc(this.DE),
                EG = TimeZoneInfo.ConvertTimeToUtc(this.EG),
                ES = TimeZoneInfo.ConvertTimeToUtc(this.ES),
                FR = TimeZoneInfo.ConvertTimeToUtc(this.FR),
                IN = TimeZoneInfo.ConvertTimeToUtc(this.IN),
                IT = TimeZoneInfo.ConvertTimeToUtc(this.IT),
                NL = TimeZoneInfo.ConvertTimeToUtc(this.NL),
                SA = TimeZoneInfo.ConvertTimeToUtc(this.SA),
                SE = TimeZoneInfo.ConvertTimeToUtc(this.SE),
                TR = TimeZoneInfo.ConvertTimeToUtc(this.TR),
                UK = TimeZoneInfo.ConvertTimeToUtc(this.UK),
                US = TimeZoneInfo.ConvertTimeToUtc(this.US)
            };
        }

        /// <summary>
        /// DateTime.ToLocalTime leaves Local dates as they are and treats Utc and Unspecified dates
        /// as UTC, so it turns the output of ToUtc back into local time.
        /// </summary>
        public DateSettings ToLocalTime()
        {
            return new DateSettings()
            {
                AE = this.AE.ToLocalTime(),
                CA = this.CA.ToLocalTime(),
                DE = this.DE.ToLocalTime(),
                EG = this.EG.ToLocalTime(),
                ES = this.ES.ToLocalTime(),
                FR = this.FR.ToLocalTime(),
                IN = this.IN.ToLocalTime(),
                IT = this.IT.ToLocalTime(),
                NL = this.NL.ToLocalTime(),
                SA = this.SA.ToLocalTime(),
                SE = this.SE.ToLocalTime(),
                TR = this.TR.ToLocalTime(),
                UK = this.UK.ToLocalTime(),
                US = this.US.ToLocalTime()
            };
        }

        /// <summary>
        /// The list always has fourteen entries, so Min cannot throw on an empty sequence. DateTime
        /// comparison uses ticks and ignores Kind, so mixed Local and Utc values compare by their
        /// raw clock readings. Example: if every date is 1 March and DE is 20 February, the result
        /// is the DE date.
        /// </summary>
        public DateTime GetEarliestDate()
        {
            List<DateTime> dates = new List<DateTime>() { this.AE, this.CA, this.DE, this.EG, this.ES, this.FR, this.IN, this.IT, this.NL, this.SA, this.SE, this.TR, this.UK, this.US };
            return dates.Min();
        }

        /// <summary>
        /// Takes the largest of the same fourteen values; in the example above that is 1 March.
        /// </summary>
        public DateTime GetMostRecentDate()
        {
            List<DateTime> dates = new List<DateTime>() { this.AE, this.CA, this.DE, this.EG, this.ES, this.FR, this.IN, this.IT, this.NL, this.SA, this.SE, this.TR, this.UK, this.US };
            return dates.Max();
        }

        /// <summary>
        /// Matches GetEarliestDate because it takes Min over the same fourteen properties, then
        /// formats that date with the current culture.
        /// </summary>
        public override string ToString()
        {
            List<DateTime> dates = new List<DateTime>() { this.AE, this.CA, this.DE, this.EG, this.ES, this.FR, this.IN, this.IT, this.NL, this.SA, this.SE, this.TR, this.UK, this.US };
            DateTime earliest = dates.Min();
            return String.Format("Downloading from {0}", earliest);
        }
    }
}
