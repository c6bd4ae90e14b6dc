/*
 * Imports EDIFACT interchanges held as XML into Amazon Vendor Central, one interchange at a time,
 * for the message type the subclass picks through T. RunAmazonVendorCentralInternal loads the
 * input XML and resolves the SFTP connection into a field. It then hands each INTERCHANGE element
 * to ProcessRecord, which checks the structure and message type, runs the EDI validation, writes
 * the whole interchange as an EDI file named from GetIdentifier, and uploads it unless TestMode is
 * on. Each record is then copied into the success or fail XML, with failing ones carrying the
 * Error elements added along the way. Upgrade separately turns older Sftp settings into a saved
 * upload connection.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentral
{
    using EdiFabric.Framework.Entities;
    using EdiFabric.Framework.InterchangeEnvelopes;
    using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Connections;
    using Quaberia.Core.Editors;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Helpers;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Ecommerce.AmazonVendorCentral.Objects;
    using Quaberia.Internet.Sftp;
    using Quaberia.Internet.Sftp.Objects;

    public abstract class ImportBase<T> : AmazonVendorCentralBase
    {
        /// <summary>
        /// Format used by LogError, where {0} is the 1-based interchange position and {1} is the
        /// error text.
        /// </summary>
        private const string MessageValidationError = "The interchange at position {0} failed validation: {1}";

        /// <summary>
        /// Built once per run in RunAmazonVendorCentralInternal and reused for every record
        /// ProcessRecord deserializes, so ProcessRecord depends on a run having set it first.
        /// </summary>
        private XmlSerializer serializer;

        /// <summary>
        /// Holds the simple name of T, for example M_INVOIC for ImportInvoices, and is compared
        /// with each message item's element local name; it is set at the start of each run.
        /// </summary>
        private string expectedType;

        /// <summary>
        /// Holds the connection resolved at the start of each run; ProcessRecord reads its Id and
        /// Directory to build each SFTP upload.
        /// </summary>
        private AmazonVendorCentralUploadConnection workingConnection;

        /// <summary>Upgrade settings.</summary>
        /// <param name="serializedVersion">The serialized config version.</param>
        public override void Upgrade(Version serializedVersion)
        {
            // Handle upgrading to the new connection objects
            var upgradedVersion = new Version("2.0.0");
            // For configs that ShouldUpgrade flags against 2.0.0, the four values of the old Sftp
            // settings are copied into a new upload connection, which is saved and then targeted
            // by ConnectionPointer.
            if (this.ShouldUpgrade(serializedVersion, upgradedVersion))
            {
                var username = QuaberiaObjectHelper.GetObjectValue(Sftp.Username);
                var privateKey = QuaberiaObjectHelper.GetObjectValue(Sftp.PrivateKeyFile);
                var passphrase = QuaberiaObjectHelper.GetObjectValue(Sftp.Passphrase);
                var directory = QuaberiaObjectHelper.GetObjectValue(Sftp.Directory);

                var importConnection = new AmazonVendorCentralUploadConnection
                {
                    Title = $"Amazon Vendor Central Import {username}",
                    Username = username,
                    PrivateKeyFile = privateKey,
                    Passphrase = passphrase,
                    Directory = directory
                };

                AmazonVendorCentralUploadConnection savedConnection = null;
                try
                {
                    using (var connectionService = new ConnectionService())
                    {
                        // Pass to avoid duplicates
                        savedConnection = (AmazonVendorCentralUploadConnection)connectionService.SaveConnectionAvoidingDuplicates(importConnection);
                        // ConnectionPointer is replaced only after the save returns, so on any
                        // exception it keeps the value it already had.
                        this.ConnectionPointer = new ConnectionPointer<AmazonVendorCentralUploadConnection>(savedConnection);
                    }

                    serializedVersion = upgradedVersion;
                }
                catch (Exception ex)
                {
                    // The failure is not rethrown, so loading carries on; the error goes to the
                    // workflow log when one can be written and to the console otherwise.
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the Amazon Vendor Central connection being converted to a newer format", ex));
                    }
                    else
                    {
                        Console.WriteLine("The following error occurred which prevented the Amazon Vendor Central connection being converted to a newer format");
                        Console.WriteLine(ex.StackTrace);
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the SFTP account information.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Connection")]
        [Description("The Amazon Vendor Central import SFTP details.")]
        [Editor(typeof(ConnectionTypeEditor<AmazonVendorCentralUploadConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<AmazonVendorCentralUploadConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Gets or sets the input file path.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the data to import to Amazon Vendor Central.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Gets or sets the output file path.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Success File")]
        [Description("The file to output successfully imported data to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Gets or sets the output file path.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Fail File")]
        [Description("The file to output data which failed to import.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the EDI files are kept locally instead of being uploaded.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Test Mode")]
        [Description("Set to true to save the EDI files to the workflow's data directory rather than uploading to the SFTP server.")]
        public bool TestMode { get; set; }

        /// <summary>
        /// defaultFileName sets the default output names, so "invoices" gives
        /// amazon_vendor_central_import_invoices_success.xml and
        /// amazon_vendor_central_import_invoices_fail.xml; InputFile gets no default.
        /// </summary>
        public ImportBase(string defaultFileName)
        {
            ConnectionPointer = new ConnectionPointer<AmazonVendorCentralUploadConnection>();

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"amazon_vendor_central_import_{defaultFileName}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"amazon_vendor_central_import_{defaultFileName}_fail.xml");
            TestMode = false;
        }

        /// <summary>
        /// Returns the input file as the task's return file on success, and an empty file value
        /// when no connection is selected or anything throws.
        /// </summary>
        protected override QuaberiaObject RunAmazonVendorCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                // All three files are opened before the connection is checked, so the success and
                // fail files are opened for writing even on a run that then finds no connection.
                using (Stream inputFile = InputFile.OpenRead("Input File"))
                using (Stream successFile = this.SuccessFile.OpenWrite("Success File", true))
                using (Stream failFile = this.FailFile.OpenWrite("Fail File", true))
                {
                    var inputFilename = Path.GetFileNameWithoutExtension((string)InputFile);

                    this.workingConnection = this.ConnectionPointer.GetConnection(Parent.ConnectionService);

                    if (this.workingConnection != null)
                    {

                        XNamespace ns = "www.edifabric.com/edifact";

                        XDocument input_xml = XDocument.Load(inputFile);
                        XDocument success_xml = new XDocument(new XElement("ArrayOfInterchange"));
                        XDocument fail_xml = new XDocument(new XElement("ArrayOfInterchange"));

                        // Only direct INTERCHANGE children in the edifabric EDIFACT namespace
                        // count as records; anything else under the root is ignored and reaches
                        // neither output.
                        var records = input_xml.Root.Elements(ns + "INTERCHANGE");
                        this.InCount = records.Count();
                        // OutCount and ErrorCount are reset so that their sum counts the records
                        // handled so far.
                        this.ErrorCount = this.OutCount = 0;

                        serializer = new XmlSerializer(typeof(INTERCHANGE));
                        expectedType = typeof(T).Name;

                        // Loop through XML records and process
                        foreach (var record in records)
                        {
                            // The position is the 1-based index of the current record: after 2
                            // successes and 1 failure it is 4.
                            if (ProcessRecord(record, this.OutCount + this.ErrorCount + 1, inputFilename))
                            {
                                // LINQ to XML copies an element that already has a parent when it
                                // is added elsewhere, so the input document keeps its records and
                                // the lazy records sequence is not disturbed.
                                success_xml.Root.Add(record);
                                this.OutCount++;
                            }
                            else
                            {
                                // The copy includes any Error elements ProcessRecord added to the
                                // node, so the fail file carries the reasons.
                                fail_xml.Root.Add(record);
                                ErrorCount++;
                            }

                            // This uses Parent.Progress, not the progress argument. With 3 of 8
                            // records handled it gives (int)37.5 = 37, and with no records the
                            // loop never runs, so InCount is never divided by as zero.
                            Parent.Progress.Update((int)((double)(this.OutCount + this.ErrorCount) / (double)this.InCount * 100.0));
                        }

                        // Both outputs are saved only after every record is processed, so an
                        // exception part way through leaves neither saved here.
                        success_xml.Save(successFile);
                        fail_xml.Save(failFile);

                        LastResult = ResultCode.Success;
                        returnFile = InputFile.ToTaskReturnFile();
                    }
                    else
                    {
                        Parent.Log.Error($"No connection to {"Amazon Vendor Central (EDI)"} has been selected in the task settings.");
                        LastResult = ResultCode.Fail;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from opening, loading or saving fails the whole run and sets
                // ErrorCount to 1, whatever counts had been reached.
                Parent.Log.Error(ex);
                LastResult = ResultCode.Fail;
                this.ErrorCount = 1;
            }

            progress.Complete();

            return returnFile;
        }

        /// <summary>
        /// Returns true only when the interchange passes every check and either the upload reports
        /// success or TestMode is on; every failure is logged, and all of them except the exception
        /// path also add an Error child to node.
        /// </summary>
        private bool ProcessRecord(XElement node, int position, string inputFilename)
        {
            var success = false;
            INTERCHANGE record;
            try
            {
                using (var reader = node.CreateReader())
                {
                    // The shared serializer turns the element into the EdiFabric INTERCHANGE
                    // envelope.
                    record = (INTERCHANGE)serializer.Deserialize(reader);
                }

                // Check we have only a single group
                if (record.GROUPS.Count == 1)
                {
                    // Make sure there's at least one message
                    if (record.GROUPS[0].MESSAGES.Count > 0)
                    {
                        // Check we each of the included messages are of the correct type
                        foreach (var message in record.GROUPS[0].MESSAGES)
                        {
                                // Every message must carry an item whose element local name equals
                                // T's name, so one interchange cannot mix message types.
                                if (message.Item != null)
                                {
                                    if (message.Item.Name.LocalName != this.expectedType)
                                    {
                                        this.LogError($"The message type '{message.Item.Name.LocalName}' is not valid for this task, expected '{this.expectedType}'.", position, node);
                                        return false;
                                    }
                                }
                                else
                                {
                                    this.LogError("There are is no Item in the MESSAGE.", position, node);
                                    return false;
                                }
                            
                        }
                    }
                    else
                    {
                        this.LogError($"Each INTERCHANGE must contain at least 1 MESSAGE.", position, node);
                        return false;
                    }
                }
                else
                {
                    this.LogError($"Each INTERCHANGE must contain exactly 1 GROUP.", position, node);
                    return false;
                }

                // Run validatation
                var validations = record.Validate().Where(vs => !vs.IsValid);

                // Check for invalid messages
                if (validations.Count() > 0)
                {
                    // Loop through all the brokenrules which may occur on multiple messages in the interchange group
                    foreach (var validation in validations)
                    {
                        // Log each broken rule
                        foreach (var broken in validation.BrokenRules)
                        {
                            // There will not be MessagePosition where there's an error with the interchange/group structure
                            if (string.IsNullOrEmpty(validation.MessagePosition))
                            {
                                // Broken rules without a message position concern the interchange
                                // or group and go through LogError; those with a position are
                                // logged and recorded with that position included.
                                this.LogError(broken, position, node);
                            }
                            else
                            {
                                Parent.Log.Error($"The interchange at position {position}, message at {validation.MessagePosition} failed validation: {broken}");

                                node.Add(new XElement("Error", $"The message at {validation.MessagePosition} failed validation: {broken}"));
                            }
                        }
                    }

                    // Any broken rule fails the whole interchange, but only after every rule has
                    // been logged.
                    return false;
                }

                // Deserialize the EDI object
                record.GROUPS[0].MESSAGES[0].Context = new MessageContext(typeof(T));
                // Only the first message becomes a T, and only to get the identifier for the file
                // name, even when the group holds several messages.
                var obj = record.GROUPS[0].MESSAGES[0].DeserializeItem<T>();

                // Write the EDI data to a file
                string filename = $"{inputFilename}.{GetIdentifier(obj)}";
                // For an input file orders.xml and an identifier of 123, the EDI file is named
                // orders.123.
                var ediFile = new QuaberiaObject(QuaberiaObjectType.FileValue, filename);
                // With append false an existing file is overwritten, so two interchanges in one
                // input with the same identifier write to the same name.
                using (var sw = new StreamWriter((string)ediFile, append: false))
                {
                    // The EDI segments are written one per line.
                    var edi = record.ToEdi(); //// Must be the whole record even though there's a single message.
                    foreach (var part in edi)
                    {
                        sw.WriteLine(part);
                    }
                }

                // The EDI file is written locally in both modes; TestMode only skips the upload
                // and counts the record as a success.
                if (!TestMode)
                {
                    // Upload the file to AVC
                    var upload = new SftpUpload
                    {
                        ConnectionPointer = new ConnectionPointer<SftpConnection>(this.workingConnection.Id),
                        Directory = this.workingConnection.Directory,
                        InputFile = ediFile,
                        OutputFile = filename,
                        Parent = Parent,
                        DebugLoggingEnabled = DebugLoggingEnabled
                    };

                    Parent.Log.Debug($"Importing {upload.InputFile} to {upload.Directory}/{upload.OutputFile}", Quaberia.Core.Objects.LogLevelEnum.Task);
                    // The upload runs in line with its own null progress, using the run's
                    // connection Id and Directory, and sends the local file under the same name.
                    upload.Run(new Quaberia.Core.Progress.NullProgress(), Parent.Log, new Quaberia.Core.Objects.QuaberiaObject());
                    success = upload.Success;
                }
                else
                {
                    // When testing suppress remote upload
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from deserializing, converting, writing or uploading are caught here,
                // so one bad interchange fails on its own and the loop carries on.
                Parent.Log.Error(new Exception($"Failed to process INTERCHANGE at position {position}: {ex.Message}", ex));
                success = false;
            }

            return success;
        }

        /// <summary>
        /// The returned value goes after the input file name and a dot to name the EDI file, so it
        /// must be usable in a file name.
        /// </summary>
        protected abstract string GetIdentifier(T record);

        /// <summary>
        /// Besides logging with the interchange position, this adds an Error child to node, which
        /// is how the reason reaches the fail file.
        /// </summary>
        protected void LogError(string error, int position, XElement node)
        {
            Parent.Log.Error(string.Format(MessageValidationError, position, error));

            node.Add(new XElement("Error", $"Validation error: {error}"));
        }
    }
}
