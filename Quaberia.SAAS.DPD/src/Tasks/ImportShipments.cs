/*
 * Reads a list of shipments from an XML input file, sends each one to DPD and sorts it into a
 * success XML file or a fail XML file. Each record is first posted with test=true, and only a
 * clean answer is followed by the real post. The ID and consignment data DPD returns are copied
 * onto the record, which is then stored in RunTime.Truth under the task's parent so that Prevent
 * Reprocessing can skip it on later runs. A failing record has its errors attached before it is
 * serialized into the fail file, so that file shows why each record failed. The run returns the
 * success file.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DPD.APIClient.Objects;
using Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects;
using Quaberia.SAAS.DPD.Objects;
using Quaberia.SAAS.DPD.OptionProviders;

namespace Quaberia.SAAS.DPD.Tasks
{
    [TaskAttribute("Import Shipments", "Workflow")]
    public class ImportShipments : BaseDPDTask
    {
        [Category("DPD Settings")]
        [DisplayName("Country")]
        [Description("Optionally select a specific delivery country. Please note, if a country is provided in your data then this setting will be ignored.")]
        [Editor(typeof(DynamicOptionTypeEditor<CountryOptionProvider, DPDConnection>), typeof(UITypeEditor))]
        public QuaberiaObject Country { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// When on, a record whose ExternalID is already stored for this task's parent goes to the
        /// fail file without any call to DPD.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public ImportShipments()
            : base()
        {
            Country = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "dpd_import_shipments_fail.xml");
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "dpd_import_shipments.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "dpd_import_shipments_success.xml");
            PreventReprocessing = true;
            Name = "Import Shipments";
        }

        protected override QuaberiaObject RunDPDInternal()
        {

            Progress.Update(0);

            // CloseOutput makes each XmlWriter close the file stream under it when disposed. With
            // CheckCharacters off, values containing characters that are invalid in XML are
            // written without the writer throwing.
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false,
            };

            using (var inputStream = InputFile.OpenRead("Input File"))
            {
                using (var failOutputStream = FailFile.OpenWrite("Fail File", false, null, true))
                {
                    using (var failOutput = XmlWriter.Create(failOutputStream, settings))
                    {
                        using (var successOutputStream = SuccessFile.OpenWrite("Success File", false, null, true))
                        {
                            using (var successOutput = XmlWriter.Create(successOutputStream, settings))
                            {
                                // Both lists are opened before the loop and closed after it, so
                                // each record is serialized as one child element of its file's
                                // root.
                                WriteStartList<QuaberiaShipment>(failOutput);
                                WriteStartList<QuaberiaShipment>(successOutput);

                                // The reader expects the same pluralized root name that the two
                                // writers use.
                                var quaberiaShipments = SerializeStreamHelper.Deserialize<List<QuaberiaShipment>>(inputStream, RootElement<QuaberiaShipment>());

                                // InCount is the number of records read, before any are skipped or
                                // fail.
                                InCount = quaberiaShipments.Count;

                                // One serializer is made for the whole run and reused for every
                                // record in both files.
                                XmlSerializer serializer = new XmlSerializer(typeof(QuaberiaShipment));

                                for (int shipmentIndex = 0; shipmentIndex < quaberiaShipments.Count; shipmentIndex++)
                                {
                                    // Checked before each record; once cancelled, the remaining
                                    // records go to neither file.
                                    if (Progress.Cancelled)
                                    {
                                        break;
                                    }

                                    var quaberiaShipment = quaberiaShipments[shipmentIndex];

                                    try
                                    {
                                        // The existence check only runs when ExternalID has a
                                        // value, so records without one are always sent to DPD.
                                        if (PreventReprocessing && string.IsNullOrEmpty(quaberiaShipment.ExternalID) == false && RunTime.Truth.RecordExistsWithExternalId(quaberiaShipment, quaberiaShipment.ExternalID, this.Parent.Id))
                                        {
                                            Log.Error($"There was an error importing the shipment {FriendlyIdentifier(quaberiaShipment, shipmentIndex)} into DPD: The shipment has already been processed and prevent reprocessing is enabled at the task level.");
                                            quaberiaShipment.Errors.Add(new Error() { Message = "The shipment has already been processed and prevent reprocessing is enabled at the task level." });
                                            ErrorCount++;
                                            serializer.Serialize(failOutput, quaberiaShipment);
                                            continue;
                                        }

                                        // The same body is first posted with test=true; the real
                                        // post below is sent only when this answer has no errors
                                        // and an OK status.
                                        var validateRequest = new DPDRestRequest();
                                        validateRequest.Method = Method.Post;
                                        validateRequest.Resource = $"shipping/shipment?test=true";
                                        validateRequest.AddJsonBody(quaberiaShipment);

                                        var validateResponse = Client.Execute<DPDResponse<DPDShipment>>(validateRequest);

                                        // DPD's own error list is checked before the status, so a
                                        // non-OK reply that carries errors is reported with those
                                        // errors rather than with the raw body.
                                        if (validateResponse.Data != null && validateResponse.Data.Errors != null && validateResponse.Data.Errors.Count > 0)
                                        {
                                            Log.Error($"There was an error validating the shipment {FriendlyIdentifier(quaberiaShipment, shipmentIndex)}. The response from DPD was:\n\n{string.Join("\n", validateResponse.Data.Errors.Select(e => e.Message))}.");
                                            quaberiaShipment.Errors.AddRange(validateResponse.Data.Errors);
                                            ErrorCount++;
                                            serializer.Serialize(failOutput, quaberiaShipment);
                                            continue;
                                        }

                                        // Reached when the body has no error list. The numeric
                                        // status and the raw body are kept as the record's error,
                                        // for example code '400' with the body text.
                                        if (validateResponse.StatusCode != HttpStatusCode.OK)
                                        {
                                            Log.Error($"There was an error validating the shipment {FriendlyIdentifier(quaberiaShipment, shipmentIndex)}. The resposne could not be parsed: {Convert.ToInt32(validateResponse.StatusCode)} - {validateResponse.Content}");
                                            quaberiaShipment.Errors.Add(new Error() { Code = Convert.ToInt32(validateResponse.StatusCode).ToString(), Message = $"There was an error from DPD and the response could not be parsed: {validateResponse.Content}" });
                                            ErrorCount++;
                                            serializer.Serialize(failOutput, quaberiaShipment);
                                            continue;
                                        }

                                        var importRequest = new DPDRestRequest();
                                        importRequest.Method = Method.Post;
                                        importRequest.Resource = $"shipping/shipment";
                                        importRequest.AddJsonBody(quaberiaShipment);

                                        var importResponse = Client.Execute<DPDResponse<DPDShipment>>(importRequest);

                                        // Same two-step check as for validation: parsed errors
                                        // first, then the bare status.
                                        if (importResponse.Data != null && importResponse.Data.Errors != null && importResponse.Data.Errors.Count > 0)
                                        {
                                            Log.Error($"There was an error importing the shipment {FriendlyIdentifier(quaberiaShipment, shipmentIndex)} into DPD:\n\n{string.Join("\n", importResponse.Data.Errors.Select(e => e.Message))}.");
                                            quaberiaShipment.Errors.AddRange(importResponse.Data.Errors);
                                            ErrorCount++;
                                            serializer.Serialize(failOutput, quaberiaShipment);
                                            continue;
                                        }

                                        if (importResponse.StatusCode != HttpStatusCode.OK)
                                        {
                                            Log.Error($"There was an error importing the shipment {FriendlyIdentifier(quaberiaShipment, shipmentIndex)} into DPD and the resposne could not be parsed: {Convert.ToInt32(importResponse.StatusCode)} - {importResponse.Content}");
                                            quaberiaShipment.Errors.Add(new Error() { Code = Convert.ToInt32(importResponse.StatusCode).ToString(), Message = $"There was an error from DPD and the response could not be parsed: {importResponse.Content}" });
                                            ErrorCount++;
                                            serializer.Serialize(failOutput, quaberiaShipment);
                                            continue;
                                        }

                                        // Copied from DPD's reply so that the success file carries
                                        // the assigned ID and consignment data.
                                        quaberiaShipment.ID = importResponse.Data.Result.ID;
                                        quaberiaShipment.ConsignmentDetail = importResponse.Data.Result.ConsignmentDetail;
                                        quaberiaShipment.Consolidated = importResponse.Data.Result.Consolidated;

                                        // Storing the record with DPD's ID and the ExternalID
                                        // under the parent id is what the Prevent Reprocessing
                                        // check finds on later runs.
                                        RunTime.Truth.InsertRecord(quaberiaShipment, quaberiaShipment.ID.Value.ToString(), quaberiaShipment.ExternalID, this.Parent.Id);

                                        Log.Debug($"Successfully imported the shipment {FriendlyIdentifier(quaberiaShipment, shipmentIndex)} into DPD.");
                                        OutCount++;

                                        // Written to the success file only after the truth store
                                        // insert, so a failure there sends the record to the fail
                                        // file even though DPD has already accepted it.
                                        serializer.Serialize(successOutput, quaberiaShipment);
                                    }
                                    catch (Exception e)
                                    {
                                        // Any exception while handling one record, such as from a
                                        // reply with no body, stays with that record: its message
                                        // is attached and the loop goes on.
                                        Log.Error($"There was an error importing the shipment {FriendlyIdentifier(quaberiaShipment, shipmentIndex)} {e}");
                                        quaberiaShipment.Errors.Add(new Error() { Message = e.Message });
                                        ErrorCount++;
                                        serializer.Serialize(failOutput, quaberiaShipment);
                                    }
                                    finally
                                    {
                                        // Uses the zero-based index, so with 4 records the updates
                                        // are 0, 25, 50 and 75.
                                        Progress.Update((int)((float)shipmentIndex / (float)InCount * 100));
                                    }
                                }

                                // A cancelled run reports Cancelled even if some records were
                                // imported.
                                if (Progress.Cancelled)
                                {
                                    LastResult = ResultCode.Cancelled;
                                }
                                else
                                {
                                    // A run where every record failed reports SuccessNoData, not
                                    // an import failure.
                                    LastResult = OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
                                }

                                // The end elements close each file's root list on every run that
                                // reaches this point, including one that left the loop early
                                // through cancellation.
                                failOutput.WriteEndElement();
                                successOutput.WriteEndElement();
                            }
                        }
                    }
                }
            };

            // The success file is returned whatever LastResult is.
            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Names a record in log messages by its quoted ExternalID, or by its zero-based position
        /// when it has none, for example 'at index 3'.
        /// </summary>
        private string FriendlyIdentifier(QuaberiaShipment quaberiaShipment, int index)
        {
            if (!string.IsNullOrEmpty(quaberiaShipment.ExternalID))
            {
                return $"'{quaberiaShipment.ExternalID}'";
            }
            return $"at index {index}";
        }
    }
}
