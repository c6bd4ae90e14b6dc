using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.RoyalMail.Model;

namespace Quaberia.SAAS.RoyalMail.Tasks
{
    [Serializable]
    [Task("Export Tracking Summaries", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/royal-mail/export-tracking-summaries.html")]
    public class ExportTrackingSummaries : BaseRoyalMailTask
    {

        [Category("Export Settings")]
        [DisplayName("Tracking Numbers")]
        [Description("The comma separated list of tracking numbers to fetch summaries of from Royal Mail.")]
        public QuaberiaObject TrackingNumbers { get; set; }
        
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }
        
        public ExportTrackingSummaries()
        {
            Name = "Export Tracking Summaries";
            TrackingNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"royal_mail_export_{"tracking_summaries"}.xml");
        }


        protected override QuaberiaObject RunRoyalMailInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var trackingNumbers = GetTrackingNumbers();
            InCount = trackingNumbers.Count;

            var serialiser = new XmlSerializer(typeof(MailPiece));
            var xmlSettings = new XmlWriterSettings() { Indent = true, Encoding = RunTime.DefaultEncoding, CloseOutput = true, CheckCharacters = false };
            using (var stream = OutputFile.OpenWrite("Output File"))
            using (var xmlWriter = XmlWriter.Create(stream, xmlSettings))
            {
                WriteStartList(xmlWriter, typeof(MailPiece));

                var offset = 0;
                while (!progress.Cancelled && offset < trackingNumbers.Count)
                {
                    var batch = trackingNumbers.Skip(offset).Take(30);
                    log.Debug($"Exporting tracking summaries for the tracking numbers at positions {offset + 1} to {offset + batch.Count()}");

                    SummaryResponse response = null;
                    try
                    {
                        response = Client.TrackingV2.GetSummary(batch);
                        OutCount += response?.MailPieces?.Count() ?? 0;
                    }
                    catch (ConnectionException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        log.Error($"Unable to exporting tracking summaries for the tracking numbers at positions {offset + 1} to {offset + batch.Count()}", ex);

                        response = new SummaryResponse
                        {
                            MailPieces = new List<MailPiece>()
                        };
                        foreach (var tn in batch)
                        {
                            response.MailPieces.Add(new MailPiece
                            {
                                MailPieceId = tn,
                                Error = new Error
                                {
                                    ErrorCode = ex.GetType().Name,
                                    ErrorDescription = ex.Message
                                }
                            });
                            ErrorCount++;
                        }
                    }

                    // Work out if any of the tracking numbers are missing and add them to the response.
                    foreach (var missingTn in batch.Where(p => !response.MailPieces.Any(mp => mp.MailPieceId == p)))
                    {
                        var errorMsg = $"The tracking number {missingTn} was not found";
                        log.Error(errorMsg);

                        response.MailPieces.Add(new MailPiece
                        {
                            MailPieceId = missingTn,
                            Error = new Error
                            {
                                ErrorCode = "NotFound",
                                ErrorDescription = errorMsg
                            }
                        });
                        ErrorCount++;
                    }

                    foreach (var mailPiece in response.MailPieces)
                    {
                        serialiser.Serialize(xmlWriter, mailPiece);
                    }

                    offset += batch.Count();
                    progress.Update((int)(((double)offset / InCount) * 100.0));
                }

                xmlWriter.WriteEndElement();
            }

            if (!progress.Cancelled)
            {
                LastResult = ResultCode.Success;
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }
            return OutputFile.ToTaskReturnFile();
        }

        private List<string> GetTrackingNumbers()
        {
            List<string> trackingNumbers;

            if (TrackingNumbers.Type == QuaberiaObjectType.ListValue)
            {
                trackingNumbers = (List<string>)TrackingNumbers;
            }
            else
            {
                // Comma Separated String
                trackingNumbers = ((string)TrackingNumbers).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }

            return trackingNumbers;
        }
    }
}
