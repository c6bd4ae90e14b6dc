/*
 * Queries truth records matching the task's workflow, record type, collection and export mode, and
 * writes them as XML to the output file. The filter list is built from whichever of those values
 * are present. The runtime truth store returns the matching records, and each one is serialized
 * under a single TruthRecords root element. InCount and OutCount both end up as the number of
 * records returned.
 */
namespace Quaberia.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;
    using ZOE = Quaberia.Core.Extensions.QuaberiaObjectExtensions;

    [Serializable]
    [SystemAttribute("Other", "Quaberia")]
    [TaskAttribute("Export Truth Records", "Workflow")]
    [HelpLink("quaberia-core/export-truth-records.html")]
    public class ExportTruth : TruthBase
    {
        public ExportTruth()
        {
            base.Name = "Export Truth Records";
            OutputFile = new ZO(Core.Objects.QuaberiaObjectType.FileValue, "truth_records.xml");
        }

        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Output File")]
        [System.ComponentModel.Description("The file to save the exported records to.")]
        public ZO OutputFile { get; set; }

        /// <summary>
        /// Not set in the constructor, so a new task exports New records, the enum's zero value.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export")]
        [System.ComponentModel.Description("Export Modified, New or All Records")]
        public ExportSetting Export { get; set; }
        // Methods
        protected override ZO RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO(Core.Objects.QuaberiaObjectType.FileValue);
            string recordType = this.GetRecordType();
            string collection = (string)this.Collection;
            string workflowId = this.GetWorkflowId();
            try
            {
                using (Stream stream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    List<TruthNameValueMatch> requestFields = new List<TruthNameValueMatch>();
                    // An empty workflow id, type or collection adds no filter, so with all three
                    // empty and Export set to All, every record matches.
                    if (!string.IsNullOrEmpty(workflowId)) { requestFields.Add(new TruthNameValueMatch { Name = TruthFieldsEnum.Profile, Match = TruthValueMatchTypeEnum.Equals, Value = workflowId }); }
                    if (!string.IsNullOrEmpty(recordType)) { requestFields.Add(new TruthNameValueMatch { Name = TruthFieldsEnum.Type, Match = TruthValueMatchTypeEnum.Equals, Value = recordType }); }
                    if (!string.IsNullOrEmpty(collection)) { requestFields.Add(new TruthNameValueMatch { Name = TruthFieldsEnum.Collection, Match = TruthValueMatchTypeEnum.Equals, Value = collection }); }
                    // All has no case and adds no date filter; New and Modified keep records
                    // created or modified at or after LastRan.
                    switch (this.Export)
                    {
                        case ExportSetting.New:
                            requestFields.Add(new TruthNameValueMatch { Name = TruthFieldsEnum.Created, Match = TruthValueMatchTypeEnum.GreaterThanOrEqualTo, Value = (QuaberiaObject)LastRan.ToString("yyyy-MM-dd HH:mm:ss") });
                            break;
                        case ExportSetting.Modified:
                            requestFields.Add(new TruthNameValueMatch { Name = TruthFieldsEnum.Modified, Match = TruthValueMatchTypeEnum.GreaterThanOrEqualTo, Value = (QuaberiaObject)LastRan.ToString("yyyy-MM-dd HH:mm:ss") });
                            break;
                    }
                    List<TruthRecord> truthRecords = RunTime.Truth.GetTruthRecords(requestFields);
                    // A null result counts as zero records and still produces an empty
                    // TruthRecords element.
                    float total = this.InCount = (truthRecords == null ? 0 : truthRecords.Count);
                    int count = 0;
                    // With CloseOutput set, disposing the writer also closes the file stream; with
                    // CheckCharacters off, text containing characters invalid in XML is written
                    // without an error.
                    XmlWriterSettings xmlSettings = new XmlWriterSettings { Indent = true, Encoding = RunTime.DefaultEncoding, CloseOutput = true, CheckCharacters = false };
                    // One serializer is created for TruthRecord and reused for every record.
                    XmlSerializer serializer = new XmlSerializer(typeof(TruthRecord));
                    using (XmlWriter writer = XmlWriter.Create(stream, xmlSettings))
                    {
                        writer.WriteStartElement("TruthRecords");
                        if (truthRecords != null)
                        {
                            foreach (TruthRecord record in truthRecords)
                            {
                                serializer.Serialize(writer, record);
                                // total is a float, so the division is not truncated; the
                                // post-increment makes four records report 0, 25, 50 and 75.
                                progress.Update(Convert.ToInt32(((count++) / total) * 100));
                            }
                        }
                        writer.WriteEndElement();
                    }
                    
                    // This runs after the writer has been disposed, so the XML is complete when
                    // the file is returned.
                    output = OutputFile.ToTaskReturnFile();
                    this.OutCount = System.Convert.ToInt32(total);
                }                
                this.LastResult = Quaberia.Core.Objects.ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            return output;
        }
        // Nested Types
        public enum ExportSetting
        {
            New = 0,
            Modified = 1,
            All = 2
        }
    }
}
