/*
 * Settings objects that decide which records an export task picks up. The ComponentModel
 * attributes group and label their properties for a property grid, and ExpandableObjectConverter
 * shows each setting as an expandable node. ExportSetting chooses new, modified or all records
 * together with a cutoff date. LinkedExportSetting also chooses whether linked records go out in
 * full, as ids only, or not at all. Each ToString builds a one-line summary from the chosen
 * options.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Act.Act2010.QuaberiaApi.Settings
{
  [Serializable()]
  [Category("Task Settings")]
  [DisplayName("Export Settings")]
  [Description("Select which records will be exported.")]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ExportSetting
  {
    /// <summary>
    /// The cutoff appears in the summary for Modified, QuaberiaModified and New, but not for All.
    /// </summary>
    [Category("Export Settings")]
    [DisplayName("Date Modified")]
    [Description("Used when querying ACT! for New or Modified records (e.g. only records with an update date after this date can be exported).")]
    public DateTime DateTimeModified { get; set; }

    [Category("Export Settings")]
    [DisplayName("Export Modified, New or All Records")]
    [Description("If modified, new or all records should be exported. If tracking changes based on Quaberia, hash codes are used to identify updates to the records.")]
    public ExportTypeEnum ExportType { get; set; }

    public ExportSetting()
    {
      // Defaults to the local time at construction, so a fresh setting with Modified only covers
      // records changed after it was created.
      DateTimeModified = DateTime.Now;
      ExportType = ExportTypeEnum.Modified;
    }

    public override string ToString()
    {
      string retVal = String.Empty;

      // There is no default branch, so a value outside the four members gives an empty summary.
      switch (ExportType)
      {
        case ExportTypeEnum.All:
          retVal = String.Format("Exporting all records");
          break;

        case ExportTypeEnum.Modified:
          // The date is formatted with the current culture's default DateTime format.
          retVal = String.Format("Exporting records updated since {0}", this.DateTimeModified.ToString());
          break;

        case ExportTypeEnum.QuaberiaModified:
          retVal = String.Format("Exporting records updated since {0} and whose hash code has changed", this.DateTimeModified.ToString());
          break;

        case ExportTypeEnum.New:
          retVal = String.Format("Exporting records updated since {0} and that have never been exported by Quaberia", this.DateTimeModified.ToString());
          break;
      }

      return retVal;
    }
  }

  [Serializable()]
  [Category("Task Settings")]
  [DisplayName("Export Settings")]
  [Description("Select which linked records will be exported.")]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class LinkedExportSetting : ExportSetting
  {
    [Category("Export Settings")]
    [DisplayName("Export Type")]
    [Description("Whether the related records should be exported, their id's only or not at all.")]
    public LinkedExportTypeEnum LinkExportType { get; set; }

    public LinkedExportSetting()
      : base()
    {
      // None is the default, and for None the summary ignores ExportType and the date.
      LinkExportType = LinkedExportTypeEnum.None;
    }

    public override string ToString()
    {
      string retVal = String.Empty;

      // The outer switch picks the link mode and the inner switch picks the export type; with
      // LinksOnly, QuaberiaModified gives the same text as Modified, without the hash wording.
      switch (LinkExportType)
      {
        case LinkedExportTypeEnum.None:
          retVal = String.Format("Not exporting related records");
          break;

        case LinkedExportTypeEnum.LinksOnly:
          {
            switch (ExportType)
            {
              case ExportTypeEnum.All:
                retVal = String.Format("Exporting all related id's");
                break;

              case ExportTypeEnum.Modified:
              case ExportTypeEnum.QuaberiaModified:
                retVal = String.Format("Exporting related id's updated since {0}", this.DateTimeModified.ToString());
                break;

              case ExportTypeEnum.New:
                retVal = String.Format("Exporting related id's updated since {0} and that have never been exported by Quaberia", this.DateTimeModified.ToString());
                break;
            }
          }
          break;

        case LinkedExportTypeEnum.FullObject:
          {
            switch (ExportType)
            {
              case ExportTypeEnum.All:
                retVal = String.Format("Exporting all related records");
                break;

              case ExportTypeEnum.Modified:
                retVal = String.Format("Exporting related records updated since {0}", this.DateTimeModified.ToString());
                break;

              case ExportTypeEnum.QuaberiaModified:
                retVal = String.Format("Exporting related records updated since {0} and whose hash code has changed", this.DateTimeModified.ToString());
                break;

              case ExportTypeEnum.New:
                retVal = String.Format("Exporting related records updated since {0} and that have never been exported by Quaberia", this.DateTimeModified.ToString());
                break;
            }
          }
          break;
      }

      return retVal;
    }
  }

  /// <summary>
  /// Members take implicit values 0 to 3 in declaration order, so Modified is the enum's default
  /// value.
  /// </summary>
  [Serializable()]
  public enum ExportTypeEnum
  {
    Modified,
    QuaberiaModified,
    New,
    All
  }

  [Serializable()]
  public enum LinkedExportTypeEnum
  {
    /// <summary>
    /// None is value 0, the default when no link mode is set.
    /// </summary>
    None,
    LinksOnly,
    FullObject
  }
}
