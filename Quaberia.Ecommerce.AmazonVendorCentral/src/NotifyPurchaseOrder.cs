/*
 * Removes a purchase-order file from the Amazon Vendor Central SFTP folder. It derives the remote
 * file name from the Filename setting, which may point at the local XML the export produced. It
 * then runs an SftpDelete sub-task and copies that task's result code and counts onto this task,
 * returning an empty static value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Progress;
using Quaberia.Ecommerce.AmazonVendorCentral.Objects;
using Quaberia.Internet.Sftp;

namespace Quaberia.Ecommerce.AmazonVendorCentral
{
    [TaskAttribute("Notify Purchase Order", "Workflow")]
    [HelpLink("amazon-vendor-central/notify-purchase-orders.html")]
    public class NotifyPurchaseOrder : AmazonVendorCentralBase
    {
        #region Properties

        [Category("Import Settings")]
        [DisplayName("Connection")]
        [Description("The Amazon Vendor Central export SFTP details.")]
        [Editor(typeof(ConnectionTypeEditor<AmazonVendorCentralExportConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<AmazonVendorCentralExportConnection> ConnectionPointer
        {
            get;
            set;
        }

        [Category("Import Settings")]
        [DisplayName("Filename")]
        [Description("The file to remove from the SFTP server.")]
        public QuaberiaObject Filename
        {
            get;
            set;
        }

        #endregion

        public NotifyPurchaseOrder()
        {
            Name = "Notify Purchase Order";
            // Filename starts as an empty file value, so the task reports "No input file
            // provided." until one is set.
            Filename = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        protected override QuaberiaObject RunAmazonVendorCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            try
            {
                // If no connection resolves, reading connection.Id below throws, and the catch
                // reports Fail with an ErrorCount of 1.
                var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                var file = (string)Filename;

                // A local export such as "D/a.850.xml" maps back to the remote name "a.850", while
                // any other path keeps only its file name; the comparison is case-sensitive, so
                // ".XML" takes the second branch.
                if (Path.GetExtension(file) == ".xml")
                {
                    file = Path.GetFileNameWithoutExtension(file);
                }
                else
                {
                    file = Path.GetFileName(file);
                }

                // An empty or missing Filename leaves file empty, which is reported as an error
                // without contacting the server.
                if (!string.IsNullOrEmpty(file))
                {
                    InCount = 1;

                    var delete = new SftpDelete
                    {
                        ConnectionPointer = new ConnectionPointer<Internet.Sftp.Objects.SftpConnection>(connection.Id),
                        Directory = connection.Directory,
                        Filename = file,
                        Parent = Parent,
                        DebugLoggingEnabled = DebugLoggingEnabled
                    };

                    delete.Run(new NullProgress(), Parent.Log);

                    // This task's result and counts are taken from the delete sub-task, so a
                    // failed remote delete shows up as this task's failure.
                    LastResult = delete.LastResult;
                    OutCount = delete.OutCount;
                    ErrorCount = delete.ErrorCount;
                }
                else
                {
                    log.Error("No input file provided.");
                    LastResult = ResultCode.Fail;
                    ErrorCount = 1;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
                ErrorCount = 1;
            }

            progress.Complete();
            // The returned value is the empty static object created above, whatever the outcome.
            return output;
        }
    }
}
