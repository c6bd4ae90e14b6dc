/*
 * Holds the date thresholds and the mode that decide which records an export picks up.
 * ExportDateSettings keeps one date per region, reached by RegionEnum through GetDate and SetDate,
 * and can be copied into UTC or local time. ExportSettings pairs one such set for creation dates
 * and one for modification dates with the ExportType that chooses between them. Both ToString
 * overrides show the earliest of the three regional dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.TypeConverters;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    public class ExportDateSettings
    {
        [Category("Export Settings")]
        [DisplayName("Europe")]
        [Description("The date to use for Europe.")]
        public DateTime Europe { get; set; }

        [Category("Export Settings")]
        [DisplayName("North America")]
        [Description("The date to use for North America.")]
        public DateTime NorthAmerica { get; set; }

        [Category("Export Settings")]
        [DisplayName("Far East")]
        [Description("The date to use for the Far East.")]
        public DateTime FarEast { get; set; }

        /// <summary>
        /// All three regions start at midnight today in local time, because DateTime.Today has Kind
        /// Local.
        /// </summary>
        public ExportDateSettings()
        {
            Europe = DateTime.Today;
            NorthAmerica = DateTime.Today;
            FarEast = DateTime.Today;
        }

        public DateTime GetDate(RegionEnum region)
        {
            switch (region)
            {
                case RegionEnum.Europe:
                    return Europe;
                case RegionEnum.NorthAmerica:
                    return NorthAmerica;
                case RegionEnum.FarEast:
                    return FarEast;
                // Any region outside the three handled here throws, so adding a region to
                // RegionEnum needs a new property and a new case in both GetDate and SetDate.
                default: throw new NotImplementedException("Region not recognised");
            }
        }

        public void SetDate(RegionEnum region, DateTime date)
        {
            switch (region)
            {
                case RegionEnum.Europe:
                    Europe = date;
                    break;
                case RegionEnum.NorthAmerica:
                    NorthAmerica = date;
                    break;
                case RegionEnum.FarEast:
                    FarEast = date;
                    break;
                default: throw new NotImplementedException("Region not recognised");
            }
        }

        /// <summary>
        /// Returns a new copy and leaves this one unchanged. ConvertTimeToUtc treats Local and
        /// Unspecified values as local time and returns Utc values as they are.
        /// </summary>
        public ExportDateSettings ToUtc()
        {
            return new ExportDateSettings()
            {
                Europe = TimeZoneInfo.ConvertTimeToUtc(Europe),
                NorthAmerica = TimeZoneInfo.ConvertTimeToUtc(NorthAmerica),
                FarEast = TimeZoneInfo.ConvertTimeToUtc(FarEast)
            };
        }

        /// <summary>
        /// Also returns a copy. ToLocalTime treats Unspecified values as UTC and leaves Local
        /// values unchanged, so a round trip relies on each date keeping its Kind.
        /// </summary>
        public ExportDateSettings ToLocalTime()
        {
            return new ExportDateSettings()
            {
                Europe = Europe.ToLocalTime(),
                NorthAmerica = NorthAmerica.ToLocalTime(),
                FarEast = FarEast.ToLocalTime()
            };
        }

        /// <summary>
        /// Gives the earliest of the three regional dates. For example, if North America is earlier
        /// than the other two, its date is returned.
        /// </summary>
        public DateTime MinDate()
        {
            return new List<DateTime> { Europe, NorthAmerica, FarEast }.Min();
        }
    

        public override string ToString()
        {
            return $"From {MinDate()}";
        }
    }

    [Serializable]
    public class ExportSettings
    {
        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportDateSettings CreatedDates { get; set; }

        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportDateSettings ModifiedDates { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export New or Modified Records")]
        [Description("If new or modified records should be exported.")]
        public NewModifiedEnum ExportType { get; set; }

        /// <summary>
        /// Both date sets start at today and the mode defaults to Modified, so a fresh instance
        /// exports records changed since today.
        /// </summary>
        public ExportSettings()
        {
            CreatedDates = new ExportDateSettings();
            ModifiedDates = new ExportDateSettings();
            ExportType = NewModifiedEnum.Modified;
        }

        public override string ToString()
        {
            var s = string.Empty;

            // Only New and Modified produce text. Any other ExportType value leaves the empty
            // string.
            switch (ExportType)
            {
                case NewModifiedEnum.New:
                    s = $"New records (created since {CreatedDates.MinDate()})";
                    break;
                case NewModifiedEnum.Modified:
                    s = $"Modified records (updated since {ModifiedDates.MinDate()})";
                    break;
            }

            return s;
        }
    }
}
