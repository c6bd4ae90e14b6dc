using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.CRM.MagneticHQ.Objects.Helpers;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// The base import task for Magnetic HQ data.
    /// </summary>
    /// <typeparam name="T"> The type of data you are importing.</typeparam>
    public abstract class MagneticHQBaseImport<T> : MagneticHQBase where T : BaseMagneticHQObject, new()
    {
        /// <summary>
        /// The input file of records to process.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// The output file of records that failed.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// The output file for records we created successfully.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Used internally to store that data of failed object creation.
        /// </summary>
        protected MagneticHQData Failed = new MagneticHQData();

        /// <summary>
        /// Used internally to store that data of sucessfully created objects.
        /// </summary>
        protected MagneticHQData Successful = new MagneticHQData();

        /// <summary>
        /// Determines the value to use when submitting updates to Magnetic HQ.
        /// </summary>
        /// <returns>The string value.</returns>
        protected virtual string UpdateMethod()
        {
            // Updates use PUT by default; a derived class can return another verb.
            return "PUT";
        }

        /// <summary>
        /// Assigns the data for submission to Magnetic HQ.
        /// </summary>
        /// <param name="records">The data to assign.</param>
        /// <param name="success">A flag passed in to determine which container to assign the records to.</param>
        protected abstract void AssignData(List<T> records, bool success);

        /// <summary>
        /// Checks if a record already exists in Magnetic HQ.
        /// </summary>
        /// <param name="record">The current record.</param>
        /// <param name="id">A nullable parameter that represents the existing record Id where possible.</param>
        /// <param name="full">The record retrieved by launchling a secondary request to Magnetic HQ.</param>
        /// <returns>True or false.</returns>
        protected virtual bool Exists(T record, long? id, out T full) 
        {
            // No result has been provided, set a default.

            full = default(T);

            // Check what we have been supplied and proceed accordingly.

            if (id.HasValue)
            {
                // We have been supplied an Id directly, so lets query Magnetic HQ.

                try
                {
                    // Single records are fetched from the plain path, even when a derived class
                    // searches through v2.
                    string url = $"https://app.magnetichq.com/Magnetic/rest/{Endpoint()}/{Resource()}?token={MagneticHQConnection.APIToken}&id={id.ToString()}";

                    string content = MagneticHQConnection.MagneticHQClient.DownloadString(url);

                    full = JsonConvert.DeserializeObject<T>(content);

                    return true;
                }
                catch (WebException wex)
                {
                    // A 500 response is read as the record not existing; any other web error is
                    // thrown on and fails only this record.
                    if (wex.Message.Contains("500"))
                    {
                        _log.Debug($"Could not find a record with the Id you have provided, creating record for: {id.ToString()}", LogLevelEnum.Task);
                        return false;
                    }
                    else
                    {
                        // Rethrowing the variable resets the stack trace to this point.
                        throw wex;
                    }
                }
            }
            else
            {
                // We have not been supplied an Id, so lets check the Truth Service.

                if (!string.IsNullOrEmpty(record.ExternalId))
                {
                    string truthId = Core.RunTime.Truth.GetInternalId(record, record.ExternalId, ActiveWorkflow.Id);

                    if (!string.IsNullOrEmpty(truthId))
                    {
                        // Throws a FormatException if the stored id is not numeric; the run loop
                        // then counts the record as failed.
                        id = long.Parse(truthId);
                        // Called again with an id, so the lookup goes to the server and a missing
                        // remote record still ends as a create.
                        return Exists(record, id, out full);
                    }
                }
            }

            // If we've reached this point we do not exist.

            return false;
        }

        /// <summary>
        /// Retrieves the record Id.
        /// </summary>
        /// <param name="record">The current object to retrieve the record Id on.</param>
        /// <returns>A nullable long value.</returns>
        protected abstract long? GetId(T record);

        /// <summary>
        /// Retrieves all records for import.
        /// </summary>
        /// <returns>A list of records.</returns>
        protected abstract List<T> GetRecords();

        /// <summary>
        /// Updates a record.
        /// </summary>
        /// <param name="current">The record being processed.</param>
        /// <param name="full">The retrieved object from Magnetic HQ containing all data.</param>
        /// <returns>An updated object.</returns>
        protected abstract T Update(T current, T full);

        /// <summary>
        /// Used to determine what record type this is during the Truth Service storage event.
        /// </summary>
        /// <returns>The string value of the record type.</returns>
        protected abstract string TruthType();

        /// <summary>
        /// Initialises a new instance of a <see cref="MagneticHQBaseImport{T}"/>.
        /// </summary>
        /// <param name="type"> The type of data being exported.</param>
        public MagneticHQBaseImport(string type)
        {
            // The default file names share the type, so two tasks of the same type write to the
            // same files unless these are changed.
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"magnetic_hq_import_{type}_fail.xml");
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"magnetic_hq_import_{type}.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"magnetic_hq_import_{type}_success.xml");
        }

        /// <summary>
        /// Used to determine if the v2 api endpoint should be used.
        /// </summary>
        /// <returns>True or false.</returns>
        protected override bool V2Url()
        {
            return false;
        }

        /// <summary>
        /// Provides the Magnetic HQ task implementation custom code to the Run method.
        /// </summary>
        /// <param name="url">The url to use when connecting to Magnetic HQ.</param>
        /// <returns>The content returned from Magnetic HQ.</returns>
        protected override QuaberiaObject RunMagneticHQInternal(string url)
        {
            using (Stream inputData = InputFile.OpenRead("Input File"))
            using (Stream successOut = SuccessFile.OpenWrite("Success File"))
            using (Stream failOut = FailFile.OpenWrite("Fail File"))
            {
                // Replaces the base container, so GetRecords has to read from the data just
                // loaded.
                MagneticHQData = SerializeStreamHelper.Deserialize<MagneticHQData>(inputData);

                List<T> failedRecords = new List<T>();
                List<T> records = GetRecords();
                List<T> createdRecords = new List<T>();

                // Total also serves as the divisor for progress, so an input with no records never
                // reaches that division.
                MagneticHQData.Total = InCount = records.Count;

                int progress = 0;

                foreach (T record in records)
                {
                    // Logged once for each record, with the token masked.
                    _log.Debug(url.Replace(MagneticHQConnection.APIToken, "********"), LogLevelEnum.Task);

                    try
                    {
                        T full = default(T);
                        long? id = GetId(record);
                        string method = "POST";

                        if (Exists(record, id, out full))
                        {
                            full = Update(record, full);
                            method = UpdateMethod();
                        }
                        else
                        {
                            // A record that does not exist is sent as it stands with POST.
                            full = record;
                        }

                        string content = MagneticHQDataHelper.SerializeXmlToCamelCaseJson(full);
                        // Headers.Add on the shared client inside a loop; it is run before each
                        // upload so the content type is set for every request.
                        MagneticHQConnection.MagneticHQClient.Headers.Add("Content-Type", "application/json");
                        string result = MagneticHQConnection.MagneticHQClient.UploadString(url, method, content);
                        var returnedObject = JsonConvert.DeserializeObject<T>(result);

                        // Lodge in the Truth Service if possible.

                        Core.RunTime.Truth.UpsertWithInternalId($"Quaberia.CRM.MagneticHQ.Objects.{TruthType()}", GetId(returnedObject).ToString(),
                            full.ExternalId, ActiveWorkflow.Id);

                        createdRecords.Add(returnedObject);
                    }
                    catch (WebException wex)
                    {
                        failedRecords.Add(record);
                        HandleWebException(wex);
                    }
                    catch (Exception ex)
                    {
                        failedRecords.Add(record);
                        _log.Error(ex.Message);
                    }
                    finally
                    {
                        // Progress counts the record before it is incremented, so with 4 records
                        // it reports 0, 25, 50 and 75 and never 100 here.
                        _progress.Update(Convert.ToInt32((progress++ * 100)) / MagneticHQData.Total);
                    }
                }

                ErrorCount = failedRecords.Count;
                OutCount = createdRecords.Count;

                AssignData(failedRecords, false);

                // The fail file is written before the success file; each gets its own container,
                // filled by AssignData.
                SerializeStreamHelper.Serialize<MagneticHQData>(failOut, Failed);

                AssignData(createdRecords, true);

                SerializeStreamHelper.Serialize<MagneticHQData>(successOut, Successful);
            }

            return SuccessFile;
        }
    }
}
