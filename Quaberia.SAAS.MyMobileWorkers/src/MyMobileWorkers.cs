/*
 * Runs My Mobile Workers API tasks. Each task resolves a connection, sends one request built from
 * per-task overrides and hands the response to a subclass that writes it to files. RunInternal
 * drives the sequence and calls the hooks Resource, Method, Parameters, Input and Root while
 * building the request. The download branch casts the response to MyMobileWorkersData and
 * serializes it to one output file. The upload branch reads records from an input file, matches
 * API responses back to them and splits them into fail and success files. MyMobileWorkersData is
 * the state shared by the hooks of one run and is cleared when the run ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Enums;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;
using Quaberia.SAAS.MyMobileWorkers.Properties;

namespace Quaberia.SAAS.MyMobileWorkers
{
    [System("Other", "My Mobile Workers")]
    public abstract class MyMobileWorkersBase : Task, ILicense, IConvertableConnectionTask<MyMobileWorkersConnection>
    {
        /// <summary>
        /// Replaced at the start of every run by the connection the pointer resolves, so this
        /// initial instance is never used for a request.
        /// </summary>
        protected MyMobileWorkersConnection MyMobileWorkersConnection = new MyMobileWorkersConnection();
        /// <summary>
        /// Holds the records of the current run. Downloads assign the parsed response here and
        /// uploads assign the deserialized input file, and subclass Count and GetRecords read it.
        /// </summary>
        protected MyMobileWorkersData MyMobileWorkersData = new MyMobileWorkersData();

        #region Properties

        [Category("Connection Settings")]
        [DisplayName("My Mobile Workers Connection")]
        [Description("The connection details for My Mobile Workers.")]
        [Editor(typeof(ConnectionTypeEditor<MyMobileWorkersConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<MyMobileWorkersConnection> ConnectionPointer { get; set; }

        #endregion Properties

        public MyMobileWorkersBase()
        {
            ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>();
        }

        #region Methods

        #region Core Methods

        /// <summary>
        /// Sets LastResult to Success, ConnectionFailed or Fail and returns it as text; exceptions
        /// from any hook are logged rather than rethrown.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            try
            {
                // Must come before the hooks run, since the base Parameters reads the API key from
                // this connection and subclasses use its client.
                MyMobileWorkersConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                // TestConnection also creates the API client used below, so the Action call
                // depends on this check having succeeded.
                if (MyMobileWorkersConnection.TestConnection(out string msg))
                {
                    // The subclass resource path sits between the fixed API base and a trailing
                    // question mark, e.g. categories/all for DownloadCategories.
                    string uri = $"https://api.mymobileworkers.com:8181/api/1/{Resource()}?";
                    // Arguments evaluate left to right, so Parameters runs before Input. For
                    // uploads, Input reads the input file and fills the record list that response
                    // matching needs, so it has to run before RunMyMobileWorkersInternal.
                    object response = MyMobileWorkersConnection.MyMobileWorkersApiClient.Action(uri, Method(), log, Parameters(), Input(), Root(), false);
                    RunMyMobileWorkersInternal(log, response);

                    // Reached only after the subclass has processed the response and written its
                    // files without throwing.
                    LastResult = ResultCode.Success;
                }
                else
                {
                    LastResult = ResultCode.ConnectionFailed;
                    // msg is the message preset by TestConnection, used both for a missing key and
                    // for a failed Connect.
                    log.Error(msg);
                }
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            finally
            {
                // Runs after success and failure alike, so records from one run do not carry over
                // into the next run of the same task instance.
                MyMobileWorkersData.Clear();
            }

            return LastResult.ToString();
        }

        protected virtual object Input()
        {
            return null;
        }

        /// <summary>
        /// Upload requests get no api_key parameter, while every other method, including Update,
        /// gets it from the connection. Subclasses call this first and then add their own keys.
        /// </summary>
        protected virtual NameValueCollection Parameters()
        {
            var nameValueCollection = new NameValueCollection();
            if (Method() != MethodEnum.Upload)
                nameValueCollection.Add("api_key", MyMobileWorkersConnection.ApiKey);

            return nameValueCollection;
        }

        /// <summary>
        /// An empty root is passed when a subclass names none, as DownloadRoutes does.
        /// </summary>
        protected virtual string Root()
        {
            return string.Empty;
        }

        #endregion Core Methods

        #region Abstract Methods

        protected abstract MethodEnum Method();

        protected abstract string Resource();

        protected abstract void RunMyMobileWorkersInternal(ILog log, object response);

        #endregion Abstract Methods

        #endregion Methods
    }

    #region Connection

    /// <summary>
    /// Stores the API key and builds the client during a connection test; the client field stays
    /// null until TestConnection runs with a non-empty key.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("My Mobile Workers")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your API Key", typeof(Resources), "MyMobileWorkersLogo")]
    [HelpLink("mymobileworkers/connection.html")]
    public class MyMobileWorkersConnection : Connection
    {
        #region Properties

        [DisplayName("Api Key")]
        [Description("Your API Key. This can be generated from your My Mobile Workers admin section in Settings -> Api -> Api Activation")]
        public string ApiKey { get; set; }

        #endregion Properties

        #region Variables

        public MyMobileWorkersApiClient MyMobileWorkersApiClient;

        #endregion Variables

        #region Methods

        public override bool TestConnection(out string errorMsg)
        {
            // Set before the check, so a false result always comes with a message, whether the key
            // is missing or Connect fails.
            errorMsg = "Please make sure you have entered your Api Key";

            if (!string.IsNullOrEmpty(ApiKey))
            {
                // A new client is built on every test, so a changed key takes effect at the next
                // run.
                MyMobileWorkersApiClient = new MyMobileWorkersApiClient(ApiKey);
                return MyMobileWorkersApiClient.Connect();
            }

            return false;
        }

        #endregion Methods
    }

    #endregion Connection

    /// <summary>
    /// Download tasks cast the response to MyMobileWorkersData, have the subclass count it and
    /// write it to one XML file.
    /// </summary>
    public abstract class MyMobileWorkersDownloadBase : MyMobileWorkersBase
    {
        #region Constructors

        public MyMobileWorkersDownloadBase(string type)
        {
            // type fills the default file name, e.g. "items" gives
            // my_mobile_workers_export_items.xml.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"my_mobile_workers_export_{type}.xml");
        }

        #endregion Constructors

        #region Properties

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion Properties

        #region Methods

        protected override MethodEnum Method()
        {
            return MethodEnum.Download;
        }

        protected override void RunMyMobileWorkersInternal(ILog log, object response)
        {
            // The file is opened before the cast below. A response of another type throws
            // InvalidCastException inside RunInternal's catch, and the run is marked Fail.
            using (var output = OutputFile.OpenWrite("Output File"))
            {
                MyMobileWorkersData = (MyMobileWorkersData)response;

                // Count runs before Serialize because subclasses may change the data while
                // counting. DownloadInvoices, for example, replaces each invoice's job with full
                // details, and those changes must reach the file.
                OutCount = Count();

                output.Serialize(MyMobileWorkersData);
                log.Debug($"{OutCount} records were successfully exported from My Mobile Workers.");
            }
        }

        protected abstract int Count();

        #endregion Methods
    }

    /// <summary>
    /// X is the record type read from the input file, Y the per-record API response, and Z a
    /// response set split into Failed and Successful lists of Y.
    /// </summary>
    public abstract class MyMobileWorkersUploadBase<X, Y, Z> : MyMobileWorkersBase where X : BaseMyMobileWorkersObject, IUploadObject<Y>, new()
                                                                    where Y : BaseMyMobileWorkersResponseObject, new()
                                                                    where Z : IResponseObject<Y>
    {
        #region Constructors

        public MyMobileWorkersUploadBase(string resource)
        {
            // resource fills the default names, e.g. job_numbers gives
            // my_mobile_workers_upload_job_numbers.xml plus _fail and _success variants.
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"my_mobile_workers_{"upload"}_{resource}_fail.xml");
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"my_mobile_workers_{"upload"}_{resource}.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"my_mobile_workers_{"upload"}_{resource}_success.xml");
        }

        #endregion Constructors

        #region Properties

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file containing records that have failed to import to My Mobile Workers.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import to WooCommerce.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Response File")]
        [Description("The file containing records that have successfully imported to My Mobile Workers.")]
        public QuaberiaObject SuccessFile { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Set by Input before the request is sent and searched by GetRecord afterwards.
        /// </summary>
        private List<X> _records;
        /// <summary>
        /// Matched records for each outcome collect here; each set is serialized to its file and
        /// then cleared.
        /// </summary>
        protected MyMobileWorkersData MyMobileWorkersDataFailed = new MyMobileWorkersData();
        protected MyMobileWorkersData MyMobileWorkersDataSuccessful = new MyMobileWorkersData();
        /// <summary>
        /// Scans the records in order and returns the first one Match accepts, or null. The
        /// response is attached only when it carries errors, so a successful match leaves the
        /// record's Response as it was.
        /// </summary>
        private X GetRecord(Y response)
        {
            foreach (X record in _records)
            {
                if (Match(record, response))
                {
                    if (response != null && response.errors != null && response.errors.Count > 0) record.Response = response;
                    return record;
                }
            }

            return null;
        }

        /// <summary>
        /// Each matched response adds its record, so two responses matching the same record add it
        /// twice. fail selects the log level, and for failures the message shows the code and text
        /// of the response's first error.
        /// </summary>
        private List<X> ProcessResponses(List<Y> responses, ILog log, bool fail = false)
        {
            var list = new List<X>();

            foreach (Y response in responses)
            {
                X record = GetRecord(response);
                if (record == null)
                {
                    log.Debug("A response from the My Mobile Workers API did not match any input record.");
                    continue;
                }
                list.Add(record);

                // external_id is preferred; otherwise the subclass Reference, empty by default,
                // names the record in the log.
                string reference = !string.IsNullOrEmpty(record.external_id) ? record.external_id : Reference(record);
                if (fail)
                {
                    log.Error($"'{reference}' has failed to upload because of the following response from the My Mobile Workers API: {$"{response.errors[0].error_code} - {response.errors[0].error_message}"}");
                }
                else
                {
                    log.Debug($"'{reference}' has successfully imported to My Mobile Workers");
                }
            }

            return list;
        }

        /// <summary>
        /// Called by RunInternal while the request is built. It replaces MyMobileWorkersData with
        /// the file contents and hands the subclass record list to the API client.
        /// </summary>
        protected override object Input()
        {
            using (var input = InputFile.OpenRead("Input File"))
            {
                MyMobileWorkersData = input.Deserialize<MyMobileWorkersData>();
            }

            _records = GetRecords();
            InCount = _records.Count;
            return _records;
        }

        protected override MethodEnum Method()
        {
            return MethodEnum.Upload;
        }

        /// <summary>
        /// Both files are opened before any processing, so each is written even when its list is
        /// empty. Failed responses are handled before successful ones, and each data set is cleared
        /// right after serialization so a later run of this instance starts empty.
        /// </summary>
        protected override void RunMyMobileWorkersInternal(ILog log, object response)
        {
            using (var success = SuccessFile.OpenWrite("Response File"))
            {
                using (var fail = FailFile.OpenWrite("Fail File"))
                {
                    Z responses = GetResponses(response);

                    // ErrorCount and OutCount count matched responses, not input records. An input record
                    // with no response lands in neither file.
                    List<X> failed = ProcessResponses(responses.Failed, log, true);
                    AddFailedRecords(failed);

                    ErrorCount = failed.Count;

                    fail.Serialize(MyMobileWorkersDataFailed);
                    MyMobileWorkersDataFailed.Clear();

                    List<X> successful = ProcessResponses(responses.Successful, log);
                    AddSuccesfulRecords(successful);

                    OutCount = successful.Count;

                    success.Serialize(MyMobileWorkersDataSuccessful);
                    MyMobileWorkersDataSuccessful.Clear();
                }
            }
        }

        protected abstract void AddFailedRecords(List<X> failed);

        protected abstract void AddSuccesfulRecords(List<X> successful);

        protected abstract bool Match(X record, Y response);

        protected abstract List<X> GetRecords();

        protected abstract Z GetResponses(object responseData);

        /// <summary>
        /// Default empty reference, so a record without external_id shows as '' in the log.
        /// </summary>
        protected virtual string Reference(X record)
        {
            return string.Empty;
        }

        #endregion Methods
    }

}
