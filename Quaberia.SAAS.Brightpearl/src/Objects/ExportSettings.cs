/*
 * Holds which records to export and the cut-off dates for that choice, and describes the choice as
 * text. Both dates start at the current local time and the mode starts at Modified, so a fresh
 * instance exports records modified since it was created.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.Brightpearl.Objects;

[Serializable]
public class ExportSettings
{
    [Category("Export Settings")]
    [DisplayName("Date Modified")]
    [Description("Used when exporting modified records.")]
    public DateTime DateTimeModified { get; set; }

    [Category("Export Settings")]
    [DisplayName("Date Created")]
    [Description("Used when exporting new records.")]
    public DateTime DateTimeCreated { get; set; }

    [Category("Export Settings")]
    [DisplayName("Export Modified, New or All Records")]
    [Description("If modified, new or all records should be exported.")]
    public ExportTypeEnum ExportType { get; set; }

    public ExportSettings()
    {
        DateTimeModified = DateTime.Now;
        DateTimeCreated = DateTime.Now;
        ExportType = ExportTypeEnum.Modified;
    }

    /// <summary>
    /// Only the date matching the mode is shown. For example, Modified gives "Exporting modified
    /// records since " followed by DateTimeModified in the current culture's format. A mode outside
    /// the three cases returns an empty string.
    /// </summary>
    public override string ToString()
    {
        string status = string.Empty;

        switch (ExportType)
        {
            case ExportTypeEnum.All:
                status = "Exporting all records";
                break;
            case ExportTypeEnum.Modified:
                status = String.Format("Exporting modified records since {0}", DateTimeModified);
                break;
            case ExportTypeEnum.New:
                status = String.Format("Exporting new records since {0}", DateTimeCreated);
                break;
        }

        return status;
    }
}
