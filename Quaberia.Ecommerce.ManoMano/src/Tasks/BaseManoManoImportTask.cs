using RestSharp;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using System.Xml;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.Interfaces;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    /// <summary>
    /// This task base handles the generic logic involved in importing data to Mano Mano and is supposed to be
    /// derived from for each model type exposed by the API.
    /// </summary>
    /// <typeparam name="TManoManoModel">The model type that should represent the data, i.e. Order, AuditTrail etc.</typeparam>
    public abstract class BaseManoManoImportTask<TManoManoModel> : BaseManoManoTask<TManoManoModel> where TManoManoModel : BaseManoManoModel, IImportObject, new()
    {
        #region Protected Fields

        /// <summary>
        /// State of the record being imported, shared with the overridable hooks so GetIdentifier,
        /// GenerateRequest, IsValid and LogError need no parameters. It is set before any of them
        /// is called.
        /// </summary>
        protected TManoManoModel _currentRecord;
        protected string _currentRecordIdentifier;
        protected int _currentRecordIndex;

        #endregion

        #region Public Properties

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
        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the BaseManoManoImportTask class.
        /// </summary>
        /// <param name="filename">
        /// The file name to base the SuccessFile and FailFile on.
        /// </param>
        public BaseManoManoImportTask(string filename)
        {
            // Names follow the derived task's filename, e.g. "product_updates" gives
            // manomano_import_product_updates.xml, plus the _success and _fail variants.
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "manomano_import_" + filename + "_fail.xml");
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "manomano_import_" + filename + ".xml");
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "manomano_import_" + filename + "_success.xml");
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// This function will retrieve the unique ID of the record being imported and will use this throughout the import
        /// the aid logging etc.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetIdentifier()
        {
            // Never returns null. An empty string makes LogError fall back to the record index.
            if (!string.IsNullOrEmpty(this._currentRecord.ExternalID))
                return this._currentRecord.ExternalID;

            return "";
        }

        /// <summary>
        /// This function will return the HTTP Method verb that will be used when calling out to Mano Mano.
        ///
        ///  ie. GET, PUT, POST, DELETE, HEAD, OPTIONS, PATCH, MERGE.
        /// </summary>
        /// <returns>Method</returns>
        protected virtual Method GetMethod()
        {
            // POST unless a derived task overrides it.
            return Method.Post;
        }

        /// <summary>
        /// This function generates a ManoManoRestRequest object ready to send to Mano Mano.
        /// </summary>
        /// <returns></returns>
        protected virtual ManoManoRestRequest GenerateRequest()
        {
            // Create a new request from the appropriate resource.
            ManoManoRestRequest request = new ManoManoRestRequest(this.GetResource(), this.GetMethod());

            // Add the JSON body to the request.
            request.AddJsonBody(this._currentRecord);

            return request;
        }

        /// <summary>
        /// This function will handle the import of the record.
        /// </summary>
        /// <param name="request">The request to send to Mano Mano.</param>
        /// <returns>bool</returns>
        protected virtual bool ImportRecord(ManoManoRestRequest request)
        {
            // Execute the request.
            var response = this.Client.Execute(request);

            // Check the status code for a success (OK or Multi-Status).
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == (HttpStatusCode)207)
                return true;

            // Only 200 and 207 count as success. Any other status, including other 2xx codes,
            // sends the record to the fail file.
            return false;
        }

        /// <summary>
        /// This function provides you with chance to validate an object before sending it to be imported.
        ///
        /// It returns a simple boolean; True - Import, False - Error.
        /// </summary>
        /// <returns>bool</returns>
        protected virtual bool IsValid()
        {
            // Never rejects a record; it only fills a missing SellerContractID from the
            // connection. Overrides run their own checks first and then call this.
            if (!this._currentRecord.SellerContractID.HasValue)
                this._currentRecord.SellerContractID = this.Connection.SellerContractID;

            return true;
        }

        /// <summary>
        /// This function adds an error to the current record being processed and logs it.
        /// </summary>
        /// <param name="message">
        /// The message to add.
        /// </param>
        protected void LogError(string message)
        {
            // Add error to data being returned to Mano Mano.
            this._currentRecord.Errors.Add(new Error() { Message = message });

            // The message goes into the record's Errors, which must already exist. It is logged
            // against the identifier when there is one, otherwise against the zero-based index.
            if (!string.IsNullOrEmpty(this._currentRecordIdentifier))
            {
                this.Parent.Log.Error($"The record with identifier '{this._currentRecordIdentifier}' failed to " + "import: " + message);
            }
            else
            {
                this.Parent.Log.Error($"There record at index '{this._currentRecordIndex}' failed to import: {message}");
            }
        }

        /// <summary>
        /// Reads the whole input file and sends each record on its own. Each record is then written
        /// to exactly one of the success or fail files.
        /// </summary>
        protected override QuaberiaObject RunManoManoInternal()
        {
            this.Parent.Progress.Update(0);

            // Open export streams.
            using (Stream failStream = this.FailFile.OpenWrite((string)this.FailFile))
            using (XmlWriter failXmlWriter = XmlWriter.Create(failStream, this.XmlWriterSettings))
            using (Stream sourceStream = this.InputFile.OpenRead((string)this.InputFile))
            using (Stream successStream = this.SuccessFile.OpenWrite((string)this.SuccessFile))
            using (XmlWriter successXmlWriter = XmlWriter.Create(successStream, this.XmlWriterSettings))
            {
                // Write the start of the XML document.
                this.WriteStartList(failXmlWriter);
                // Both output files get their root element before the input is read, so they are
                // written even when the input is empty.
                this.WriteStartList(successXmlWriter);

                // Deserialize the data.
                var deserializedResources = sourceStream.Deserialize<System.Collections.Generic.List<TManoManoModel>>(this.GetRootElementName());

                // We know how many records are being imported.
                this.InCount = deserializedResources.Count;

                // Loop through the records and send each one to Mano Mano.
                for (int i = 0; i < deserializedResources.Count; i++)
                {
                    // Checked before each record; records after the cancel point appear in neither
                    // output file.
                    if (this.Parent.Progress.Cancelled)
                    {
                        break;
                    }

                    // Update global properties to reflect the current record.
                    this._currentRecord = deserializedResources[i];
                    // GetIdentifier runs before IsValid and LogError, so their messages can name
                    // the record.
                    this._currentRecordIdentifier = this.GetIdentifier();
                    // Progress uses this index over InCount: with 4 records the updates are 0, 25,
                    // 50 and 75. InCount is at least 1 inside the loop.
                    this._currentRecordIndex = i;

                    // Generate a request for the record we're about to process.
                    ManoManoRestRequest manoManoRestRequest = this.GenerateRequest();

                    // Invalid records are written to the fail file and no request is sent. IsValid
                    // is expected to log its own reason.
                    if (this.IsValid())
                    {
                        try
                        {
                            // Process the record.
                            bool result = this.ImportRecord(manoManoRestRequest);

                            if (result == true)
                            {
                                // Write the success to the XML output file.
                                XmlSerializer.Serialize(successXmlWriter, this._currentRecord);
                                this.OutCount++;

                                // Insert the concordance for future references.
                                Quaberia.Core.RunTime.Truth.InsertRecord(this._currentRecord, this._currentRecord.GetInternalID(), this._currentRecord.ExternalID, this.Parent.Id);
                            }
                            else
                            {
                                // Write the error to the XML fail file.
                                XmlSerializer.Serialize(failXmlWriter, this._currentRecord);
                                this.ErrorCount++;
                            }
                        }
                        // If we hit an error increment the error count.
                        catch (Exception ex)
                        {
                            // The exception text is added to the record's Errors before it is
                            // written, so the fail file carries the reason.
                            this.LogError(ex.Message);
                            XmlSerializer.Serialize(failXmlWriter, this._currentRecord);
                            this.ErrorCount++;
                        }
                    }
                    else
                    {
                        XmlSerializer.Serialize(failXmlWriter, this._currentRecord);
                        this.ErrorCount++;
                    }

                    // Update the progress indicator.
                    this.Parent.Progress.Update((int)(((float)this._currentRecordIndex / this.InCount) * 100));
                }

                // Close off the XML files.
                failXmlWriter.WriteEndElement();
                // Both roots are closed here. Disposing the writers then closes their streams,
                // because CloseOutput is set.
                successXmlWriter.WriteEndElement();
            }

            // Set the task result.
            this.LastResult = this.Parent.Progress.Cancelled ? ResultCode.Cancelled :
                this.OutCount > 0 ? ResultCode.Success :
                    // There were no records imported.
                    ResultCode.NoRecordsProcessed;

            // Return a the file to be processed further in the workflow.
            return this.SuccessFile.ToTaskReturnFile();
        }
        #endregion
    }
}
