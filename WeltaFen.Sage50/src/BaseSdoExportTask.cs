/*
 * Exports records one at a time from a Sage 50 source into an XML file under a Company root
 * element, and keeps a high-water mark of modification times. For each record, the subclass reads
 * it, reports its unique id and modified time, and builds a T object. ShouldExport and the
 * RunTime.Truth store decide whether that object is written. In the All and New modes, exported
 * records are also inserted into the Truth store so that later New runs skip them. After a run
 * that was not cancelled, the latest exported modified time is saved back into ExportSettings for
 * the next Modified run.
 */
using WeltaFen.Objects;
using WeltaFen.Sage50.Objects;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.Sage50;
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace WeltaFen.Sage50
{
  /// <summary>
  /// Represents an export of any data from Sage using the SDO object
  /// </summary>
  public abstract class BaseSdoExportTask<T> : Sage50Base where T : BaseObject, new()
  {
    [Category("File Settings")]
    [DisplayName("Output File")]
    [Description("The file the exported data will be written to.")]
    public QuaberiaObject OutputFile { get; set; }

    [Category("Export Settings")]
    [DisplayName("Records to Export")]
    [Description("Used to determine whether new, modified or all records will be exported")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ExportSettings ExportSettings { get; set; }

    private XmlSerializer _xmlSerializer;
    /// <summary>
    /// Starts each run at the saved DateTimeModified and only moves forward. It is copied back into
    /// ExportSettings only when the run ends without cancellation.
    /// </summary>
    private DateTime _workingModifiedDate;
    private string _elementName;

    /// <summary>
    /// RunInternal calls Open once, then Count. For each record number it calls Read(i) before
    /// GetModifiedDate, GetUniqueId and ProcessRecord, so these may rely on the current record.
    /// Close is called at the end of every run.
    /// </summary>
    protected abstract void Open();
    protected abstract void Close();
    protected abstract int Count();
    protected abstract void Read(int recordNo);
    protected abstract string GetUniqueId(int recordNo);
    protected abstract DateTime GetModifiedDate();
    protected abstract T ProcessRecord(int recordNo);

    public BaseSdoExportTask(string elementName, string dataType)
    {
      // For example, the data type "customers" gives the default file name
      // sage_50_export_customers.xml.
      OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_50_export_{0}.xml", dataType));
      ExportSettings = new ExportSettings();

      _elementName = elementName;
    }

    protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
    {
      QuaberiaObject ret = new QuaberiaObject(QuaberiaObjectType.FileValue);

      progress.Update(0);

      _workingModifiedDate = ExportSettings.DateTimeModified;

      try
      {
        // CloseOutput makes disposing the writer also close the file stream. CheckCharacters=false
        // stops the writer from rejecting characters that are invalid in XML.
        XmlWriterSettings settings = new XmlWriterSettings()
        {
          Indent = true,
          Encoding = RunTime.DefaultEncoding,
          CloseOutput = true,
          CheckCharacters = false
        };

        using (System.IO.Stream stream = OutputFile.OpenWrite("Output File", false, null, true))
        {
          using (XmlWriter writer = XmlWriter.Create(stream, settings))
          {
            writer.WriteStartElement("Company");

            writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");

            writer.WriteStartElement(_elementName);

            _xmlSerializer = new XmlSerializer(typeof(T));

            if (Connect())
            {
              Open();

              InCount = Count();
              float iInCount = InCount;
              bool cancelled = false;

              // Record numbers are 1-based up to Count inclusive. If Count is zero the loop never
              // runs and the run still ends as Success.
              for (int i = 1; i <= InCount; i++)
              {
                if (progress.Cancelled)
                {
                  LastResult = ResultCode.Cancelled;
                  cancelled = true;
                  break;
                }

                try
                {
                  Read(i);
                  DateTime recordModified = GetModifiedDate();
                  string uniqueId = GetUniqueId(i);

                  if (ShouldExport(uniqueId, recordModified))
                  {
                    T record = ProcessRecord(i);
                    if (record != null)
                    {
                      record.UniqueId = uniqueId;

                      // In Modified mode, a record must also pass RunTime.Truth.HasChanged before
                      // it is written. In the other modes, every record that passed ShouldExport
                      // is written.
                      if (ExportSettings.ExportType != ExportTypeEnum.Modified || RunTime.Truth.HasChanged(record, record.UniqueId, Parent.Id))
                      {
                        _xmlSerializer.Serialize(writer, record);

                        // Only the All and New modes record exports in the Truth store. Modified
                        // mode relies on the timestamp watermark instead.
                        if (ExportSettings.ExportType != ExportTypeEnum.Modified)
                        {
                          MarkRecordAsExported(record);
                        }

                        OutCount++;
                        UpdateWorkingModifiedDate(recordModified);
                      }
                    }
                  }
                }
                catch (Exception e)
                {
                  // A failing record is logged and counted, and the loop moves on to the next
                  // record. The run can still finish as Success.
                  log.Error(string.Format("Error exporting record: {0}", e.Message));
                  ErrorCount++;
                }

                // iInCount is a float, so the division does not truncate. For example, i=3 of 4
                // gives 0.75, which is reported as 75.
                progress.Update(Convert.ToInt32((i / iInCount) * 100));
              }

              if (!cancelled)
              {
                LastResult = ResultCode.Success;

                // The watermark is saved only when the run completes. After a cancellation the
                // stored time stays the same, so the next Modified run looks at the same records
                // again.
                ExportSettings.DateTimeModified = _workingModifiedDate;
              }
            }
            else
            {
              LastResult = ResultCode.Fail;
            }
            
            // Both elements are closed in every branch, including cancellation and a failed
            // Connect, so the file ends as well-formed XML.
            writer.WriteEndElement();
            writer.WriteEndElement();
          }
        }

        ret = OutputFile.ToTaskReturnFile();
      }
      catch (Exception e)
      {
        LastResult = ResultCode.Fail;
        log.Error(e); 
      }
      finally
      {
        // Close also runs when Connect failed or Open threw, so subclasses must allow Close on a
        // source that was never opened.
        Close();

        if (_xmlSerializer != null)
        {
          _xmlSerializer = null;
        }
      }

      progress.Complete();

      return ret;
    }

    private bool ShouldExport(string uniqueId, DateTime recordModified)
    {
      switch (ExportSettings.ExportType)
      {
        case ExportTypeEnum.Modified:
          // The comparison is strict and uses the saved time, not the working one. A record
          // modified exactly at the saved time is not exported again.
          return recordModified > ExportSettings.DateTimeModified;
        case ExportTypeEnum.New:
          //Unique Id based lookup on supplied type
          return !Quaberia.Core.RunTime.Truth.RecordExistsWithInternalId(new T(), uniqueId, Parent.Id);
        default:
          return true;  //All
      }
    }

    private void MarkRecordAsExported(T record)
    {
      // The record is inserted only if it has a non-empty id and is not already stored under this
      // parent. A repeated All export therefore adds no duplicates.
      if (record != null
        && !string.IsNullOrEmpty(record.UniqueId)
        && !Quaberia.Core.RunTime.Truth.RecordExistsWithInternalId(record, record.UniqueId, Parent.Id))
      {
        Quaberia.Core.RunTime.Truth.InsertRecord(record, record.UniqueId, string.Empty, string.Empty, Parent.Id, true);
      }
    }

    private void UpdateWorkingModifiedDate(DateTime recordModifiedDate)
    {
      if (recordModifiedDate > _workingModifiedDate)
      {
        _workingModifiedDate = recordModifiedDate;
      }
    }
  }
}
