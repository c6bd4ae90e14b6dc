/*
 * Downloads EDI files from an Amazon Vendor Central SFTP folder and turns each one into XML in a
 * local output directory. ExportAndTransformFiles lists the matching remote files, then calls
 * ExportAndConvertToXml once per file. That method downloads the file into a RawEdiFiles
 * subfolder, parses it with EdiFabric into EDIFACT XML, deletes the raw file and can then run an
 * AutoMapperTask that writes the final XML. The private fields are set at the start of
 * ExportAndTransformFiles and read by ExportAndConvertToXml, so the latter depends on the former
 * having run first. Upgrade converts settings saved in the older inline Sftp form into a saved
 * connection that ConnectionPointer references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using EdiFabric.Framework.InterchangeEnvelopes;
using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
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
    public abstract class ExportBase : AmazonVendorCentralBase
    {
        #region Properties

        [Category("Export Settings")]
        [DisplayName("Connection")]
        [Description("The Amazon Vendor Central export SFTP details.")]
        [Editor(typeof(ConnectionTypeEditor<AmazonVendorCentralExportConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<AmazonVendorCentralExportConnection> ConnectionPointer
        {
            get;
            set;
        }

        [Category("Export Settings")]
        [DisplayName("Output Directory")]
        [Description("The directory to save the exported files to.")]
        public QuaberiaObject OutputDirectory
        {
            get;
            set;
        }

        [Category("Export Settings")]
        [DisplayName("XML Mapping")]
        [Description("The mapping to use when converting the Edifact D96A XML to Quaberia XML.")]
        [Editor(typeof(AutoMappingTypeEditor), typeof(UITypeEditor))]
        public AutoMapperConfig AutoMapping { get; set; }

        [Category("Export Settings")]
        [DisplayName("Use XML Mapping")]
        [Description("Set to true to enable the mapping of the Edifact D96A XML to Quaberia XML, or set to false if mapping the data yourself.")]
        public bool UseAutoMapping { get; set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Full remote paths returned by the SFTP listing; reset at the start of every run.
        /// </summary>
        private List<string> ediFiles;
        /// <summary>
        /// Local root for both the RawEdiFiles subfolder and the final XML files, taken from
        /// OutputDirectory once per run.
        /// </summary>
        private string workingLocalDirectory;
        /// <summary>
        /// Resolved once per run; its Id and Directory are passed to every SFTP sub-task created
        /// for that run.
        /// </summary>
        private AmazonVendorCentralExportConnection workingConnection;

        #endregion

        /// <summary>
        /// defaultFolderName becomes part of the default output directory, e.g. "Purchase Orders"
        /// gives "Amazon Vendor Central Downloaded Purchase Orders".
        /// </summary>
        public ExportBase(string defaultFolderName)
        {
            ConnectionPointer = new ConnectionPointer<AmazonVendorCentralExportConnection>();
            OutputDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, string.Format("Amazon Vendor Central Downloaded {0}", defaultFolderName));
        }

        #region Runtime Methods

        public void ExportAndTransformFiles(string filePattern, QuaberiaObject input)
        {
            ediFiles = new List<string>();
            var useFileList = true;
            workingConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);
            workingLocalDirectory = (string)OutputDirectory;

            // A null connection means none has been selected; that case is logged as Fail below
            // without touching SFTP.
            if (workingConnection != null)
            {
                try
                {
                    var listFilesTask = new SftpListFiles
                    {
                        ConnectionPointer = new ConnectionPointer<Internet.Sftp.Objects.SftpConnection>(workingConnection.Id),
                        Directory = workingConnection.Directory,
                        SearchPattern = filePattern,
                        OutputFile = new QuaberiaObject(),
                        Parent = Parent,
                        DebugLoggingEnabled = DebugLoggingEnabled
                    };

                    // The listing task's result is cast to a list of full remote paths, which are
                    // trimmed to bare names inside the loop.
                    ediFiles = (List<string>)listFilesTask.Run(new NullProgress(), Parent.Log);
                    // A failed listing passes its own result code through, while an empty listing
                    // gives SuccessNoData; in both cases the download loop is skipped.
                    if (!listFilesTask.Success)
                    {
                        useFileList = false;
                        LastResult = listFilesTask.LastResult;
                    }
                    else if (ediFiles.Count == 0)
                    {
                        Parent.Log.Debug("There are no files to download.");
                        useFileList = false;
                        LastResult = ResultCode.SuccessNoData;
                    }

                    if (useFileList)
                    {
                        InCount = ediFiles.Count;
                        var cnt = 0;

                        // The loop stops early when progress is cancelled, leaving any remaining
                        // remote files unprocessed.
                        while (cnt < InCount && !Parent.Progress.Cancelled)
                        {
                            // Drops the remote directory plus one separator character, e.g.
                            // directory "/orders" and path "/orders/a.850.edi" give "a.850.edi";
                            // this assumes each listed path starts with Directory followed by a
                            // separator.
                            var f = ediFiles[cnt].Substring(workingConnection.Directory.Length + 1);

                            if (ExportAndConvertToXml(f))
                            {
                                OutCount++;
                            }
                            else
                            {
                                ErrorCount++;
                            }

                            // cnt is post-incremented, so each update uses the count before the
                            // increment, e.g. four files report 0, 25, 50 and 75; Complete
                            // supplies the end.
                            Parent.Progress.Update((int)((cnt++ / (double)InCount) * 100));
                        }

                        // Success is reported even if some files failed, and those failures appear
                        // only in ErrorCount.
                        LastResult = !Parent.Progress.Cancelled ? ResultCode.Success : ResultCode.Cancelled;
                    }
                }
                catch (Exception e)
                {
                    Parent.Log.Error(e);
                    LastResult = ResultCode.Fail;
                    // The error count is set to 1, replacing any per-file count gathered before
                    // the exception.
                    ErrorCount = 1;
                }
            }
            else
            {
                Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Amazon Vendor Central (EDI)"));
                LastResult = ResultCode.Fail;
            }

            // Reached on every path, including when no connection is selected and when an
            // exception is caught.
            Parent.Progress.Complete();
        }

        private bool ExportAndConvertToXml(string file)
        {
            // Stays false when the download does not succeed, so the caller counts that file as an
            // error.
            bool processed = false;

            try
            {
                var localDownloadedEdiFile = Path.Combine(workingLocalDirectory, "RawEdiFiles", file);
                var localXmlFile = Path.Combine(workingLocalDirectory, file + ".xml");
                // With mapping, file "a.850" in directory D goes to D/RawEdiFiles/a.850, then
                // D/RawEdiFiles/a.850.xml, and the mapper writes D/a.850.xml; without mapping, the
                // EDIFACT XML is saved straight to D/a.850.xml.
                var downloadFile = UseAutoMapping ? localDownloadedEdiFile + ".xml" : localXmlFile;

                var download = new SftpDownload
                {
                    ConnectionPointer = new ConnectionPointer<Internet.Sftp.Objects.SftpConnection>(workingConnection.Id),
                    Directory = workingConnection.Directory,
                    Filename = file,
                    OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, localDownloadedEdiFile),
                    Parent = Parent,
                    DebugLoggingEnabled = DebugLoggingEnabled
                };

                download.Run(new NullProgress(), Parent.Log);

                if (download.LastResult.Success())
                {
                    try
                    {
                        Parent.Log.Debug(string.Format("Converting {0} to XML", localDownloadedEdiFile));

                        using (var stream = File.Open(localDownloadedEdiFile, FileMode.Open, FileAccess.Read))
                        {
                            // The downloaded interchange is parsed from the stream and serialized
                            // to XML, which is saved to downloadFile before the stream is closed.
                            var doc = INTERCHANGE.LoadFrom(stream);
                            var result = doc.Serialize();

                            result.Save(downloadFile);
                        }

                        // The raw EDI file is removed only after conversion succeeds; if parsing
                        // throws, it stays in RawEdiFiles and processed remains false.
                        File.Delete(localDownloadedEdiFile);

                        if (UseAutoMapping)
                        {
                            // Apply the mapping to the Edifact XML
                            var mappingTask = new AutoMapperTask
                            {
                                InputFile = downloadFile,
                                Mapping = AutoMapping,
                                OutputFile = localXmlFile,
                                Parent = Parent,
                                DebugLoggingEnabled = DebugLoggingEnabled
                            };

                            mappingTask.Run(new NullProgress(), Parent.Log);
                            // The result follows the mapping task's success, and the intermediate
                            // EDIFACT XML is left in RawEdiFiles.
                            processed = mappingTask.Success;
                        }
                        else
                        {
                            processed = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // Conversion or mapping errors are logged here, and processed keeps
                        // whatever value it had when the exception was thrown.
                        Parent.Log.Error(e);
                    }
                }
            }
            catch (Exception e)
            {
                // Catches errors raised while building paths or running the download task itself.
                Parent.Log.Error(e);
                processed = false;
            }

            return processed;
        }

        #endregion

        #region Overridden Methods

        public override void Upgrade(Version serializedVersion)
        {
            var to200 = new Version("2.0.0");

            // Runs only when ShouldUpgrade reports that the serialized version needs the 2.0.0
            // step.
            if (ShouldUpgrade(serializedVersion, to200))
            {
                // Convert from single SFTP connection in some circumstances to new style with AmazonVendorCentralExportConnection + ConnectionPointer
                var username = Sftp.Username.GetObjectValue();
                var filename = Sftp.PrivateKeyFile.GetObjectValue();
                var password = Sftp.Passphrase.GetObjectValue();
                var directory = Sftp.Directory.GetObjectValue();

                // The new connection's title is built from the username, e.g. "Amazon Vendor
                // Central Export" followed by that name.
                var d = new AmazonVendorCentralExportConnection
                {
                    Title = string.Format("Amazon Vendor Central Export {0}", username),
                    Username = username,
                    PrivateKeyFile = filename,
                    Passphrase = password,
                    Directory = directory,
                };

                AmazonVendorCentralExportConnection newConnection = null;

                try
                {
                    using (var conService = new ConnectionService())
                    {
                        // The connection returned by the service, rather than the locally built
                        // one, becomes the target of ConnectionPointer.
                        newConnection = (AmazonVendorCentralExportConnection)conService.SaveConnectionAvoidingDuplicates(d);
                        ConnectionPointer = new ConnectionPointer<AmazonVendorCentralExportConnection>(newConnection);
                    }

                    serializedVersion = to200;
                }
                catch (Exception e)
                {
                    // On failure the error goes to the active workflow log if one exists and to
                    // the console otherwise; no exception leaves Upgrade, and ConnectionPointer
                    // keeps its previous value.
                    if (Core.RunTime.CanLog)
                    {
                        Core.RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the Amazon Vendor Central connection being converted to a newer format", e));
                    }
                    else
                    {
                        Console.WriteLine("The following error occurred which prevented the Amazon Vendor Central connection being converted to a newer format");
                        Console.WriteLine(e.StackTrace);
                    }
                }
            }
        }

        #endregion
    }
}
