/*
 * Connection to a company file through the SimplySDK singleton. Open checks that file, user name
 * and password are filled in and that the file exists. It then opens the database and registers a
 * fresh AlertManager with the SDK, and each failure returns false with a message for the user.
 * IsOpen probes the live session by opening and closing the account ledger. Close clears
 * GeneralHelper's cached company data before closing the database.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    using System;
    using System.IO;

    using Core.Attributes;
    using Core.Connections;
    using Core.Extensions;

    using Helpers;
    using UI;

    using Simply.Domain.Support;
    using SimplySDK.Support;
    
    [Serializable]
    [ConnectionTypeName("Sage 50 CA v2024.1")]
    [ConnectionEditor(typeof(Sage50CAConnectionEditor))]
    [HelpLink("sage-50-ca/connection.html")]
    public class Sage50CAConnection : SinglePersistentConnection
    {
        private void InstantiateSageCollaboration()
        {
        }

        public string CompanyFile { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    
        /// <summary>
        /// Replaced by a new instance on each successful Open and handed to the SDK as its alert
        /// implementation; it stays null until the first successful Open.
        /// </summary>
        internal AlertManager AlertManager { get; private set; }

        /// <summary>
        /// True only if the account ledger can be opened and then reads as open, and it is closed
        /// again before returning. An exception, or a ledger that does not read as open, gives
        /// false.
        /// </summary>
        public override bool IsOpen
        {
            get
            {
                try
                {
                    var sdk = SimplySDK.SDKInstanceManager.Instance;
                    sdk.OpenAccountLedger();

                    if (sdk.IsAccountLedgerOpen())
                    {
                        sdk.CloseAccountLedger();
                        return true;
                    }
                }
                catch
                {
                    // We can suppress the exception here as any exception indicates the ledger isn't open
                }

                return false;
            }
        }

        /// <summary>
        /// The message stays empty on success. For example, a CompanyFile of 'Demo.SAI' that does
        /// not exist returns false with "The Company File you have selected, 'Demo.SAI', does not
        /// exist." without calling the SDK.
        /// </summary>
        protected override bool Open(out string message)
        {
            var opened = false;
            message = "";

            if(IsValid())
            {
                if(File.Exists(CompanyFile))
                {
                    SimplySDK.SDKInstanceManager.SDKResult result;
                    opened = SimplySDK.SDKInstanceManager.Instance.OpenDatabase(CompanyFile, Username, Password, true,
                                                                                "Quaberia Software Ltd", "QUABERIA", 1,
                                                                                out result);

                    if (opened)
                    {
                        AlertManager = new AlertManager();
                        SimplySDK.SDKInstanceManager.Instance.SetAlertImplementation(AlertManager);
                    }
                    else
                    {
                        // The result is read only when OpenDatabase reports failure, to pick the
                        // message shown to the user.
                        message = GeneralHelper.GetErrorMessageFromSDKResult(result);
                    }
                }
                else
                {
                    message = "The Company File you have selected, '" + CompanyFile + "', does not exist.";
                }
            }
            else
            {
                message = "Please make sure you have entered your Company File, Username and Password.";
            }

            return opened;
        }

        /// <summary>
        /// Checks only for null or empty, so a value made of spaces passes.
        /// </summary>
        private bool IsValid()
        {
            return !string.IsNullOrEmpty(CompanyFile) && !string.IsNullOrEmpty(Username) &&
                   !string.IsNullOrEmpty(Password);
        }

        public override void Close()
        {
            // Runs before CloseDatabase, so the cached account number length is dropped even if
            // closing fails; any exception from CloseDatabase is discarded.
            GeneralHelper.ClearCachedData();

            try
            {
                SimplySDK.SDKInstanceManager.Instance.CloseDatabase();
            }
            catch
            {
                
            }
        }
    }
}
