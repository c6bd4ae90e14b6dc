/*
 * Provides the shared base for the Amazon Vendor Central EDI tasks. It holds SFTP settings and
 * checks, before every run, that the EdiFabric assemblies are installed. Only once that check
 * passes does it hand control to the subclass through RunAmazonVendorCentralInternal. It also
 * offers a helper that deletes local files and ignores any failure while doing so.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
using EdiFabric.Framework.InterchangeEnvelopes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Progress;
using Quaberia.Ecommerce.AmazonVendorCentral.Objects;
using Quaberia.Internet.Sftp;
using Quaberia.Tasks;
using Quaberia.Tasks.Objects;
using Quaberia.Tasks.UI;

namespace Quaberia.Ecommerce.AmazonVendorCentral
{
    [Serializable]
    [SystemAttribute("Ecommerce", "Amazon Vendor Central (EDI)")]
    public abstract class AmazonVendorCentralBase : Core.Task, Core.Interfaces.ILicense
    {
        #region Property

        [Browsable(false)]
        public SftpSettings Sftp { get; set; }

        #endregion

        #region Constructors

        public AmazonVendorCentralBase()
        {
            // Creating Sftp here keeps it non-null after construction, so ExportBase.Upgrade can
            // read its fields when converting older settings.
            Sftp = new SftpSettings();
        }

        #endregion

        #region Methods

        internal void DeleteAllFiles(string file)
        {
            DeleteAllFiles(new List<string> { file });
        }

        /// <summary>
        /// Null or empty paths are skipped and any delete exception is swallowed, so one locked or
        /// missing file does not stop the rest of the list from being deleted.
        /// </summary>
        internal void DeleteAllFiles(List<string> files)
        {
            foreach (var f in files)
            {
                try
                {
                    if (!string.IsNullOrEmpty(f))
                    {
                        File.Delete(f);
                    }
                }
                catch
                {

                }
            }
        }

        #endregion

        #region Overridden Methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // If any of the three EdiFabric DLLs is missing, the run logs an error, marks Fail,
            // increments ErrorCount and returns an empty QuaberiaObject without ever calling the
            // subclass.
            if (!Core.Helpers.ConnectorHelper.IsConnectorInstalled(new[] { "EdiFabric.Definitions.dll", "EdiFabric.Framework.dll", "EdiFabric.Validators.dll" }))
            {
                log.Error(string.Format("The connector, '{0}', needs to be installed separately. Please navigate to Manage -> Connectors to review the options for installing this connector.", "Amazon Vendor Central (EDI)"));
                LastResult = ResultCode.Fail;
                ErrorCount++;
                return new QuaberiaObject();
            }

            return RunAmazonVendorCentralInternal(progress, log, input);
        }

        /// <summary>
        /// Subclasses put their actual work here; it is reached only after the connector check in
        /// RunInternal has passed.
        /// </summary>
        protected abstract QuaberiaObject RunAmazonVendorCentralInternal(IProgress progress, ILog log, QuaberiaObject input);

        #endregion
    }
}
