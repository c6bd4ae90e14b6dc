/*
 * Export settings objects that a property grid can edit, turning a chosen export type and its
 * dates into the point a record export starts from. The generic base holds the type and builds a
 * summary. Each subclass maps its enum values to one of its dates through GetFromDate and exposes
 * the dates through the Get and Set methods, whose base versions return DateTime.MinValue and
 * ignore writes.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    public abstract class BaseExportSettings<T>
    {
        [Category("Export Settings")]
        [DisplayName("Export Type")]
        [Description("Choose which records should be exported.")]
        public T ExportType { get; set; }

        /// <summary>
        /// Returns the date the chosen export type starts from, or null for a type with no date;
        /// ToString leaves out the 'since' clause on null.
        /// </summary>
        public abstract DateTime? GetFromDate();
        public virtual DateTime GetModifiedDate() { return DateTime.MinValue; }
        public virtual DateTime GetCreatedDate() { return DateTime.MinValue; }
        public virtual void SetModifiedDate(DateTime date) { }
        public virtual void SetCreatedDate(DateTime date) { }

        public override string ToString()
        {
            // The enum name is lower-cased, so ModifiedAllEnum.Modified with today's date reads
            // 'Exporting modified records since ' followed by that date in the current culture's
            // format.
            string str = $"Exporting {ExportType.ToString().ToLower()} records";
            DateTime? fromDate = GetFromDate();
            if (fromDate.HasValue)
                str += string.Format(" since {0}", fromDate);
            return str;
        }
    }

    public class ModifiedAllExportSettings : BaseExportSettings<ModifiedAllEnum>
    {
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// A new instance exports records modified since midnight today, local time.
        /// </summary>
        public ModifiedAllExportSettings()
        {
            DateTimeModified = DateTime.Today;
            ExportType = ModifiedAllEnum.Modified;
        }

        public override DateTime? GetFromDate()
        {
            switch (ExportType)
            {
                case ModifiedAllEnum.Modified:
                    return DateTimeModified;
                // Any export type other than Modified has no start date.
                default:
                    return null;
            }
        }

        public override DateTime GetModifiedDate()
        {
            return DateTimeModified;
        }

        public override void SetModifiedDate(DateTime date)
        {
            DateTimeModified = date;
        }
    }

    public class NewModifiedAllExportSettings : BaseExportSettings<NewModifiedAllEnum>
    {
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }

        public NewModifiedAllExportSettings()
        {
            DateTimeModified = DateTime.Today;
            DateTimeCreated = DateTime.Today;
            ExportType = NewModifiedAllEnum.Modified;
        }

        public override DateTime? GetFromDate()
        {
            switch (ExportType)
            {
                // New filters on the created date and Modified on the modified date; the two dates
                // are kept and set separately.
                case NewModifiedAllEnum.New:
                    return DateTimeCreated;
                case NewModifiedAllEnum.Modified:
                    return DateTimeModified;
                default:
                    return null;
            }
        }

        public override DateTime GetModifiedDate()
        {
            return DateTimeModified;
        }

        public override DateTime GetCreatedDate()
        {
            return DateTimeCreated;
        }

        public override void SetModifiedDate(DateTime date)
        {
            DateTimeModified = date;
        }

        public override void SetCreatedDate(DateTime date)
        {
            DateTimeCreated = date;
        }
    }
}
