/*
 * Holds the settings that choose which Act! records an export task takes, and renders them as a
 * one-line summary. ExportSetting pairs a cutoff date with one of four export modes.
 * LinkedExportSetting adds a choice of how related records are exported and builds its summary
 * from both choices. The component-model attributes group and label the properties, and
 * ExpandableObjectConverter lets the nested object expand in a property grid.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Act.Act2009.QuaberiaApi.Settings;

[Serializable]
[Category("Task Settings")]
[DisplayName("Export Settings")]
[Description("Select which records will be exported.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ExportSetting
{
    /// <summary>
    /// Cutoff for update dates; no summary for ExportType All mentions it.
    /// </summary>
    [Category("Export Settings")]
    [DisplayName("Date Modified")]
    [Description("Used when querying ACT! for New or Modified records (e.g. only records with an update date after this date can be exported).")]
    public DateTime DateTimeModified { get; set; }

    [Category("Export Settings")]
    [DisplayName("Export Modified, New or All Records")]
    [Description("If modified, new or all records should be exported. If tracking changes based on Quaberia, hash codes are used to identify updates to the records.")]
    public ExportTypeEnum ExportType { get; set; }

	/// <summary>
	/// A new setting defaults to Modified with the cutoff at the moment of construction, so its
	/// summary reads "Exporting records updated since" that time until DateTimeModified is changed.
	/// </summary>
	public ExportSetting()
	{
        DateTimeModified = DateTime.Now;
        ExportType = ExportTypeEnum.Modified;
	}

	/// <summary>
	/// Picks the text by ExportType and formats DateTimeModified in the current culture; a value
	/// outside the four members leaves the empty string.
	/// </summary>
	public override string ToString()
	{
		var rtnStr = string.Empty;
        switch (ExportType)
		{
			case ExportTypeEnum.All:
				rtnStr = "Exporting all records";
				break;
			case ExportTypeEnum.Modified:
				rtnStr = $"Exporting records updated since {DateTimeModified}";
				break;
			case ExportTypeEnum.QuaberiaModified:
				rtnStr = $"Exporting records updated since {DateTimeModified} and whose hash code has changed";
				break;
			case ExportTypeEnum.New:
				rtnStr = $"Exporting records updated since {DateTimeModified} and that have never been exported by Quaberia";
				break;
		}
		return rtnStr;
	}
}

[Serializable]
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

	/// <summary>
	/// The base constructor runs first, so a new linked setting is None, Modified and the current
	/// time.
	/// </summary>
	public LinkedExportSetting()
	{
        LinkExportType = LinkedExportTypeEnum.None;
	}

	/// <summary>
	/// LinkExportType decides the wording first; with None the export type and date are not shown,
	/// so None with All still reads "Not exporting related records".
	/// </summary>
	public override string ToString()
	{
		var rtnStr = string.Empty;
        switch (LinkExportType)
		{
			case LinkedExportTypeEnum.None:
				rtnStr = @"Not exporting related records";
				break;
			case LinkedExportTypeEnum.LinksOnly:
				// With ids only, QuaberiaModified is described the same way as Modified and
				// mentions no hash check.
				switch (ExportType)
				{
					case ExportTypeEnum.All:
						rtnStr = @"Exporting all related id's";
						break;
					case ExportTypeEnum.Modified:
					case ExportTypeEnum.QuaberiaModified:
						rtnStr = $"Exporting related id's updated since {DateTimeModified}";
						break;
					case ExportTypeEnum.New:
						rtnStr = $"Exporting related id's updated since {DateTimeModified} and that have never been exported by Quaberia";
						break;
				}
				break;
			case LinkedExportTypeEnum.FullObject:
				switch (ExportType)
				{
					case ExportTypeEnum.All:
						rtnStr = @"Exporting all related records";
						break;
					case ExportTypeEnum.Modified:
						rtnStr = $"Exporting related records updated since {DateTimeModified}";
						break;
					case ExportTypeEnum.QuaberiaModified:
						rtnStr = $"Exporting related records updated since {DateTimeModified} and whose hash code has changed";
						break;
					case ExportTypeEnum.New:
						rtnStr = $"Exporting related records updated since {DateTimeModified} and that have never been exported by Quaberia";
						break;
				}
				break;
		}
		return rtnStr;
	}
}

/// <summary>
/// Modified is the first member and so the enum default, the same value the ExportSetting
/// constructor sets.
/// </summary>
[Serializable]
public enum ExportTypeEnum
{
	Modified,
	QuaberiaModified,
	New,
	All,
}

/// <summary>
/// None, the first member, is both the enum default and the value set by the LinkedExportSetting
/// constructor.
/// </summary>
[Serializable]
public enum LinkedExportTypeEnum
{
	None,
	LinksOnly,
	FullObject,
}
