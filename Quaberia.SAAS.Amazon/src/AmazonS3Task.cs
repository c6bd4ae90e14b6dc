using System;
using System.ComponentModel;
using System.Drawing.Design;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Amazon
{
    /// <summary>Base class for the tasks that work with Amazon S3.</summary>
    [global::System.Serializable]
    [SystemAttribute("Other", "Amazon S3")]
    public abstract class AmazonS3Task
        : Core.Task, ILicense
    {
        #region Member Variables
        /// <summary>The AmazonS3 connection to use.</summary>
        protected AmazonS3Connection _amazonS3Connection;

        /// <summary>Client for accessing AmazonS3.</summary>
        protected AmazonS3Client _amazonS3Client;
        #endregion Member Variables

        #region Abstract Methods
        /// <summary>Runs the Amazon S3 specific work of this task once connected.</summary>
        /// <param name="input">The input for this Task.</param>
        /// <returns>The result of this Task.</returns>
        protected abstract QuaberiaObject RunInternalAmazonS3(IProgress progress, ILog log, QuaberiaObject input);
        #endregion Abstract Methods

        #region Exposed Properties
        /// <summary>Gets or sets the AccessKey.</summary>
        /// <value>The AccessKey.</value>
        [Browsable(false)]
        public QuaberiaObject AccessKey { get; set; }

        /// <summary>Gets or sets the SecretKey.</summary>
        /// <value>The SecretKey.</value>
        [Browsable(false)]
        public QuaberiaObject SecretKey { get; set; }

        /// <summary>Gets or sets the connection pointer.</summary>
        /// <value>The connection pointer.</value>
        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<AmazonS3Connection>), typeof(UITypeEditor))]
        public ConnectionPointer<AmazonS3Connection> ConnectionPointer { get; set; }


        /// <summary>Gets or sets the Bucket.</summary>
        /// <value>The Bucket.</value>
        [Category(Consts.Categories.AmazonSettings)]
        [DisplayName(Consts.Settings.Bucket)]
        [Description(Consts.Settings.BucketDescription)]
        public virtual QuaberiaObject Bucket { get; set; }
        #endregion Exposed Properties

        #region Constructor
        /// <summary>Initializes a new instance of the <see cref="AmazonS3Task"/> class.</summary>
        public AmazonS3Task()
            : base()
        {
            // Initialise Quaberia Objects
            AccessKey = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // The key and bucket start as empty string objects so later reads and the upgrade path
            // never see a null property.
            SecretKey = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Bucket = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            Name = "Base Amazon S3 Task";
            // A fresh pointer names no connection yet; SetupConnection then logs that none has
            // been specified.
            ConnectionPointer = new ConnectionPointer<AmazonS3Connection>();
        }
        #endregion Constructor

        #region ITask Members
        /// <summary>Override to run the script internally. The events are caught in overriden run wrapper.</summary>
        /// <param name="input">The input for this Task.</param>
        /// <returns>The result of this Task.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Stays an empty object when connecting fails or the task throws, so callers always
            // get a non-null result.
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                // Connect
                if (Connect())
                {
                    // Only reached with a live client; subclasses may use _amazonS3Client without
                    // checking for null.
                    result = RunInternalAmazonS3(progress, log, input);
                }
                else
                {
                    log.Error("Unable to connect to Amazon S3.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the subclass work end here and become a Failure result instead
                // of propagating.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Close Amazon S3 client if required
                if (_amazonS3Client != null)
                {
                    // Runs on success and failure alike; the field is cleared so the next run
                    // builds a new client from the current connection.
                    _amazonS3Client.Dispose();
                    _amazonS3Client = null;
                }
            }

            // Ensure progress is complete. 
            progress.Complete();
            return result;
        }
        #endregion ITask Members

        #region Generic S3 Methods
        /// <summary>Sets up the connection by setting the connection variable property from the provided connection.</summary>
        /// <remarks>A property exists for this connections connection string as per all connections.</remarks>
        /// <returns>A value indicating the success of this function.</returns>
        public bool SetupConnection()
        {
            var result = false;
            // Re-read on every run, so edits to the stored connection apply on the next execution.
            _amazonS3Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

            if (_amazonS3Connection != null)
            {
                // Only checks that both keys are non-empty; bad credentials surface later as an
                // exception from the first S3 call.
                if (_amazonS3Connection.IsValid())
                {
                    result = true;
                }
                else if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error("The connection to Amazon S3 is not valid. Please ensure you have provided all of the required information.");
                }
            }
            else if (RunTime.CanLog)
            {
                RunTime.ActiveWorkflow.Log.Error("No connection to Amazon S3 has been specified.");
            }

            return result;
        }

        /// <summary>Connects the connector.</summary>
        /// <returns>Success.</returns>
        public bool Connect()
        {
            var success = false;

            if (SetupConnection())
            {
                try
                {
                    // The region comes from the connection and is USEast1 when none is chosen.
                    _amazonS3Client = (AmazonS3Client)global::Amazon.AWSClientFactory.CreateAmazonS3Client(_amazonS3Connection.AccessKeyID, _amazonS3Connection.SecretAccessKey, _amazonS3Connection.GetRegionEndpoint());
                    success = true;
                }
                catch (Exception ex)
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(ex);
                    }
                }
            }

            return success;
        }
        #endregion Generic S3 Methods

        #region Upgrade Methods
        /// <summary>Code to support the upgrading of a previous version of a task to this version.</summary>
        /// <param name="serializedVersion">The Version from which we need to update to the current running version.</param>
        public override void Upgrade(Version serializedVersion)
        {
            // Task state saved before this version kept the keys on the task itself rather than in
            // a stored connection.
            var v200 = new Version("2.0.0");

            if (ShouldUpgrade(serializedVersion, v200))
            {
                // We have to upgrade the connection pointer to register its settings in the connection service
                var accessKey = QuaberiaObjectHelper.GetObjectValue(AccessKey, true, true, false);
                var secretKey = QuaberiaObjectHelper.GetObjectValue(SecretKey, true, true, false);
                var connection = new AmazonS3Connection
                {
                    Title = string.Format("Amazon S3 connection {0}", accessKey),
                    AccessKeyID = accessKey,
                    SecretAccessKey = secretKey
                };

                try
                {
                    using (var connectionService = new ConnectionService())
                    {
                        // Reuses an existing stored connection that compares equal, so many
                        // upgraded tasks with the same keys share one entry.
                        var savedConnection = (AmazonS3Connection)connectionService.SaveConnectionAvoidingDuplicates(connection);
                        // Point to the saved connection.
                        ConnectionPointer = new ConnectionPointer<AmazonS3Connection>(savedConnection);
                    }

                    // Only a local parameter changes here; the caller's version value is
                    // unaffected.
                    serializedVersion = v200;
                }
                catch (Exception ex)
                {
                    if (RunTime.CanLog)
                    {
                        // On failure the pointer keeps its earlier value and the task will report
                        // that no connection is specified.
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the Amazon S3 connection being converted to a newer format", ex));
                    }
                }
            }
        }
        #endregion Upgrade Methods
    }
}
