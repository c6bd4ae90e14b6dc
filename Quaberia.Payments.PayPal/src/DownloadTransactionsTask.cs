/*
 * Exports PayPal transactions, found by date range or by a single transaction ID, by serializing
 * them into an output file as a workflow task. RunInternal resolves a PayPal connection and builds
 * an SDK caller with Helper.GetCaller. It then gets the search result from GetTransactions, which
 * searches again with a narrowed end date whenever MoreResults matches the first error code, and
 * joins the transaction arrays. Depending on OutputDetails it writes either the search response
 * itself or one detail response per transaction. Upgrade moves credentials that older serialized
 * tasks kept on the task into a saved PayPalConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.paypal.sdk.services;
using com.paypal.soap.api;
using Quaberia.Common;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using System.ComponentModel;
using Quaberia.Core.Helpers;
using Quaberia.Core.Connections;
using Quaberia.Payments.PayPal.Objects;

namespace Quaberia.Payments.PayPal
{
    /// <summary>
    /// Export Transactions
    /// </summary>
#pragma warning disable 612, 618
    [Serializable]
    [SystemAttribute("Ecommerce", "PayPal")]
    [TaskAttribute("Export Transactions", "Workflow")]
    [HelpLink("paypal/export-transactions.html")]
    public class DownloadTransactionsTask : Quaberia.Core.Task, Quaberia.Core.Interfaces.ILicense
    {
        #region Properties

        /// <summary>
        /// When non-empty, Helper.GetTransactionList sends only this ID and ignores StartDate and
        /// EndDate.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Transaction ID")]
        [Description("The ID of a specific transaction you wish to return.")]
        public string TransactionID { get; set; }

        /// <summary>
        /// Converted to UTC before the search, so a value of unspecified kind is treated as local
        /// time. RunInternal overwrites it whenever a connection is found.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Start Date")]
        [Description("The start date for transaction search.")]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Sent to PayPal only when it is later than StartDate; otherwise the search has no end
        /// date.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("End Date")]
        [Description("The end date for transaction search.")]
        public DateTime EndDate { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("File to save transactions to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// When true, each search result costs one extra GetTransactionDetails call, and the file
        /// holds the list of detail responses instead of the search response.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Output Details")]
        [Description("Output full transactions details or not.")]
        public bool OutputDetails { get; set; }

        #region PayPal Settings

        /// <summary>
        /// Resolved at run time through the parent's connection service, and filled in by Upgrade
        /// for tasks saved with inline credentials.
        /// </summary>
        [Category("PayPal Settings")]
        [DisplayName("PayPal Connection")]
        [Description("The connection to PayPal")]
        [Editor(typeof(Quaberia.Core.Editors.ConnectionTypeEditor<PayPalConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<PayPalConnection> PayPalConnectionPointer { get; set; }

        /// <summary>
        /// API Username for connection to PayPal
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject APIUsername { get; set; }

        /// <summary>
        /// API Password for connection to PayPal
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject APIPassword { get; set; }

        /// <summary>
        /// API Signature for connection to PayPal
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject APISignature { get; set; }

        /// <summary>
        /// Environment on PayPal to operate against
        /// </summary>
        [Browsable(false)]
        public EnvironmentEnum APIEnvironment { get; set; }

        /// <summary>
        /// Always sent, because GetTransactionList sets TransactionClassSpecified to true.
        /// </summary>
        [Category("PayPal Settings")]
        [DisplayName("Transaction Class")]
        [Description("Specify the class of transaction to export.")]
        public PaymentTransactionClassCodeType TransactionClass { get; set; }

        /// <summary>
        /// Copied onto the caller's API profile before any call is made.
        /// </summary>
        [Browsable(false)]
        public int MaximumRetries { get; set; }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults give a live environment, the All transaction class, five retries and a relative
        /// output file name.
        /// </summary>
        public DownloadTransactionsTask()
            : base()
        {
            Name = "Export Transactions";
            MaximumRetries = 5;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"paypal_transactions_export.xml");
            TransactionClass = PaymentTransactionClassCodeType.All;
            PayPalConnectionPointer = new ConnectionPointer<PayPalConnection>();
            APIUsername = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            APIPassword = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            APISignature = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            APIEnvironment = EnvironmentEnum.live;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns a file-typed object pointing at OutputFile on the success path. If no connection
        /// is found or an exception is thrown, it returns the untyped object created at the start,
        /// and LastResult is Fail.
        /// </summary>
        protected override QuaberiaObject RunInternal(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();

            try
            {
                // The stream stays open for the whole export and is disposed when the block exits,
                // including when an exception is caught below.
                using (var outFile = OutputFile.OpenWrite("Output File"))
                {
                    PayPalConnection connection = PayPalConnectionPointer.GetConnection(Parent.ConnectionService);
                    if (connection != null)
                    {
                        // These locals take the credentials from the connection and hide the
                        // task's own hidden API properties of the same names.
                        string APIUsername = connection.ApiUsername;
                        string APIPassword = connection.ApiPassword;
                        string APISignature = connection.ApiSignature;

                        var caller = Helper.GetCaller(APIUsername, APIPassword, APISignature, connection.ApiEnvironment.ToString());
                        caller.APIProfile.MaximumRetries = MaximumRetries;

                        // Both bounds are converted to UTC here, so the recursion in
                        // GetTransactions works entirely in UTC.
                        var results = GetTransactions(caller, TimeZoneInfo.ConvertTimeToUtc(StartDate), TimeZoneInfo.ConvertTimeToUtc(EndDate), TransactionID);

                        // Errors mark the run as failed but do not stop it: any transactions
                        // returned are still written, and the result can turn back to Success
                        // below.
                        if (results.Errors != null && results.Errors.Length > 0)
                        {
                            LastResult = ResultCode.Fail;
                            ErrorCount = results.Errors.Length;

                            log.Warning("PayPal Transport Errors: ");
                            foreach (ErrorType error in results.Errors)
                            {
                                log.Warning(error.LongMessage + Environment.NewLine);
                            }
                        }

                        // Held as a float so that i / count below is floating-point division. With
                        // 4 transactions the progress steps are 0, 25, 50 and 75, and
                        // progress.Complete then finishes the bar.
                        float count = (results.PaymentTransactions != null ? results.PaymentTransactions.Length : 0);
                        // Logs the StartDate that was searched, before it is reset below.
                        log.Info(string.Format("Exporting {0} order(s) from {1}", count, StartDate.ToShortDateString()));

                        if (OutputDetails)
                        {
                            int i = 0;
                            List<GetTransactionDetailsResponseType> details = new List<GetTransactionDetailsResponseType>();
                            if (count > 0)
                            {
                                foreach (PaymentTransactionSearchResultType transaction in results.PaymentTransactions)
                                {
                                    details.Add(Helper.GetTransactionDetails(caller, transaction));
                                    progress.Update(Convert.ToInt32((i++ / count) * 100));
                                }
                            }
                            // An empty list is still serialized when the search returns nothing,
                            // so the output file is always written.
                            outFile.Serialize<List<GetTransactionDetailsResponseType>>(details);
                            OutCount = details.Count;
                        }
                        else
                        {
                            outFile.Serialize<TransactionSearchResponseType>(results);
                            OutCount = (results.PaymentTransactions != null ? results.PaymentTransactions.Length : 0);
                            progress.Update(100);
                        }
                        // The search window is moved forward to one day starting now, so a later
                        // run of this same instance picks up from here unless the dates are set
                        // again.
                        StartDate = DateTime.Now;
                        EndDate = StartDate.AddDays(1);

                        output.Type = QuaberiaObjectType.FileValue;
                        output.Value = OutputFile;

                        // InCount counts every result, written or failed. For example, 10 written
                        // and 1 error gives 11.
                        InCount = OutCount + ErrorCount;
                        // A refused search stays failed; the truncation warning of a search read
                        // in pages is no error.
                        if (ErrorCount == 0 || MoreResults(results)) LastResult = ResultCode.Success;
                    }
                    else
                    {
                        log.Error("No connection to PayPal.");
                        LastResult = ResultCode.Fail;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failure to open the output file, is logged and ends the
                // run with LastResult set to Fail instead of propagating.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return output;
        }

        /// <summary>
        /// Looks only at the first error of the response and compares its code with the string
        /// "11002". GetTransactions treats true as the cue to search again.
        /// </summary>
        private bool MoreResults(TransactionSearchResponseType response)
        {
            bool isMore = false;
            if (response.Errors != null && response.Errors.Length > 0)
            {
                if (response.Errors[0].ErrorCode == "11002")
                {
                    isMore = true;
                }
            }
            return isMore;
        }

        /// <summary>
        /// Returns the earliest timestamp in the array, despite the method's name, because the
        /// comparison keeps the smaller value. For an empty array it falls back to the task's
        /// StartDate, not the UTC start passed to GetTransactions.
        /// </summary>
        private DateTime GetLastDate(PaymentTransactionSearchResultType[] results)
        {
            DateTime lastDate = (results.Length > 0 ? results[0].Timestamp : StartDate);
            foreach (PaymentTransactionSearchResultType result in results)
            {
                if (result.Timestamp < lastDate)
                {
                    lastDate = result.Timestamp;
                }
            }
            return lastDate;
        }

        /// <summary>
        /// Recurses until a response no longer matches MoreResults. Each level keeps the same start
        /// and ends the window at the earliest timestamp it has already received. Only the
        /// outermost response is returned, so its Errors are the ones RunInternal sees, while later
        /// pages contribute only their transactions.
        /// </summary>
        private TransactionSearchResponseType GetTransactions(CallerServices caller, DateTime start, DateTime end, string transactionId)
        {
            TransactionSearchResponseType firstResponse = Helper.GetTransactionList(caller, start, end, transactionId, TransactionClass);

            if (MoreResults(firstResponse))
            {
                // Narrowing the end bound to the oldest returned timestamp makes the next search
                // cover the part of the range the first page did not reach. That transaction's own
                // timestamp is inside both windows.
                end = GetLastDate(firstResponse.PaymentTransactions);
                TransactionSearchResponseType secondResponse = GetTransactions(caller, start, end, transactionId);

                // The result array is sized to hold both pages: earlier-window results go after
                // the first page. For example, 100 and 40 give an array of 140 with the second
                // page starting at index 100.
                PaymentTransactionSearchResultType[] firstResults = new PaymentTransactionSearchResultType[firstResponse.PaymentTransactions.Length + secondResponse.PaymentTransactions.Length];
                firstResponse.PaymentTransactions.CopyTo(firstResults, 0);
                secondResponse.PaymentTransactions.CopyTo(firstResults, firstResponse.PaymentTransactions.Length);
                firstResponse.PaymentTransactions = firstResults;
            }

            return firstResponse;
        }
        #endregion

        /// <summary>
        /// Runs only for tasks serialized before version 2.0.0. It reads the old hidden credential
        /// properties as plain values and saves them as a connection.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            //Upgrade from version 1.x to 2.0
            Version quaberia2 = new Version("2.0.0");
            if (this.ShouldUpgrade(serializedVersion, quaberia2))
            {
                string APIUsername = QuaberiaObjectHelper.GetObjectValue(this.APIUsername, true, true, false);
                string APIPassword = QuaberiaObjectHelper.GetObjectValue(this.APIPassword, true, true, false);
                string APISignature = QuaberiaObjectHelper.GetObjectValue(this.APISignature, true, true, false);

                PayPalConnection connection = new PayPalConnection()
                {
                    Title = string.Format("PayPal connection for {0}", APIUsername),
                    ApiUsername = APIUsername,
                    ApiPassword = APIPassword,
                    ApiSignature = APISignature,
                    ApiEnvironment = this.APIEnvironment,
                };

                try
                {
                    using (ConnectionService service = new ConnectionService())
                    {
                        // SaveConnectionAvoidingDuplicates may return an existing connection
                        // instead of the new one, so the pointer is built from its result.
                        PayPalConnection finalConnection = (PayPalConnection)service.SaveConnectionAvoidingDuplicates(connection);
                        this.PayPalConnectionPointer = new ConnectionPointer<PayPalConnection>(finalConnection);
                    }
                    serializedVersion = quaberia2;
                }
                catch (Exception ex)
                {
                    // On failure the pointer keeps its previous value, and the error is logged
                    // only when the runtime reports that logging is available.
                    if (Quaberia.Core.RunTime.CanLog)
                        Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the PayPal connection being converted to a newer format", ex));
                }
            }
        }

    }

    /// <summary>
    /// Static wrappers around the PayPal SDK calls used by DownloadTransactionsTask. It holds no
    /// state of its own.
    /// </summary>
    class Helper
    {
        /// <summary>
        /// Builds a signature-based API profile. The environment arrives as the enum's name, so
        /// "live" or "sandbox".
        /// </summary>
        public static CallerServices GetCaller(string APIUsername, string APIPassword, string APISignature, string APIEnvironment)
        {
            CallerServices caller = new CallerServices();
            com.paypal.sdk.profiles.IAPIProfile profile = com.paypal.sdk.profiles.ProfileFactory.createSignatureAPIProfile();

            profile.APIUsername = APIUsername;
            profile.APIPassword = APIPassword;
            profile.APISignature = APISignature;
            profile.Environment = APIEnvironment;

            caller.APIProfile = profile;
            return caller;
        }

        /// <summary>
        /// Retrieves transaction details for a specified transaction
        /// </summary>
        public static GetTransactionDetailsResponseType GetTransactionDetails(CallerServices caller, PaymentTransactionSearchResultType transaction)
        {
            GetTransactionDetailsRequestType request = new GetTransactionDetailsRequestType();
            request.Version = "63.0";
            request.TransactionID = transaction.TransactionID;
            request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.All, DetailLevelCodeType.ReturnAll, DetailLevelCodeType.Unknown };
            GetTransactionDetailsResponseType response = new GetTransactionDetailsResponseType();
            // The empty response built on the line above is replaced by the cast result of the
            // call.
            response = (GetTransactionDetailsResponseType)caller.Call("GetTransactionDetails", request);

            //The fee amount isn't always attached to the transaction details, so take it from the search result.
            if (response.PaymentTransactionDetails.PaymentInfo.FeeAmount == null && transaction.FeeAmount != null)
            {
                response.PaymentTransactionDetails.PaymentInfo.FeeAmount = transaction.FeeAmount;
            }

            return response;
        }


        /// <summary>
        /// Sends either the transaction ID or the date window, never both. For example, StartDate 1
        /// March with EndDate 1 March sends only the start date, because the end is not later than
        /// the start.
        /// </summary>
        public static TransactionSearchResponseType GetTransactionList(CallerServices caller, DateTime StartDate, DateTime EndDate, string TransactionID, PaymentTransactionClassCodeType transactionClass)
        {
            TransactionSearchRequestType request = new TransactionSearchRequestType();
            request.Version = "63.0";

            request.DetailLevel = new DetailLevelCodeType[] {
                DetailLevelCodeType.Unknown,
                DetailLevelCodeType.All,
                DetailLevelCodeType.ReturnAll };

            request.TransactionClassSpecified = true;
            request.TransactionClass = transactionClass;

            //Either transaction ID or dates
            if (!string.IsNullOrEmpty(TransactionID))
            {
                request.TransactionID = TransactionID;
            }
            else
            {
                request.StartDate = StartDate;
                if (EndDate > StartDate)
                {
                    request.EndDateSpecified = true;
                    request.EndDate = EndDate;
                }
            }

            TransactionSearchResponseType response = new TransactionSearchResponseType();

            // The call's result is cast directly to the search response type and returned with any
            // errors attached, and callers inspect those errors themselves.
            response = (TransactionSearchResponseType)caller.Call("TransactionSearch", request);

            return response;
        }
    }
}
