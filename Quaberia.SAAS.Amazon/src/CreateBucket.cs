using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Amazon
{
    /// <summary>Creates a bucket.</summary>
    [global::System.Serializable]
    [Task("Import Bucket", "Workflow")]
    [HelpLink(Consts.HelpLink.ImportBucket)]
    public class CreateBucket
        : AmazonS3Task
    {
        /// <summary>Gets or sets the BucketName.</summary>
        /// <value>The BucketName.</value>
        [Browsable(false)]
        public QuaberiaObject BucketName { get; set; }

        #region Exposed Properties
        /// <summary>Gets the Bucket.</summary>
        /// <value>The Bucket.</value>
        [Category(Consts.Categories.AmazonSettings)]
        [DisplayName("Bucket Name")]
        [Description("The name of the bucket to create.")]
        public override QuaberiaObject Bucket { get; set; }

        /// <summary> Gets or sets a value indicating whether [Create In Europe].</summary>
        /// <value>The value indicating whether to create the bucket in Europe.</value>
        [Browsable(false)]
        public bool CreateInEurope { get; set; }
        #endregion Exposed Properties

        /// <summary>Initializes a new instance of the <see cref="CreateBucket"/> class.</summary>
        public CreateBucket()
            : base()
        {
            // Set for backward compatibility with saved tasks; nothing in this class reads it at
            // run time.
            Name = Consts.Tasks.ImportBucket;
            BucketName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            CreateInEurope = true;
        }

        #region Task Methods
        /// <summary>Creates the bucket.</summary>
        /// <param name="input">Not used.</param>
        /// <returns>The bucket name.</returns>
        protected override QuaberiaObject RunInternalAmazonS3(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var result = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            string bucket = Bucket;
            log.Debug(string.Format("Creating bucket '{0}'", Bucket));
            // PutBucket with only a name creates the bucket in the client's region from the
            // connection.
            _amazonS3Client.PutBucket(bucket);

            // The bucket name is returned so later workflow steps can refer to it.
            result.Value = bucket;

            LastResult = ResultCode.Success;
            progress.Complete();
            return result;
        }
        #endregion Task Methods

        #region Upgrade Methods
        /// <summary>Code to support the upgrading of a previous version of a task to this version.</summary>
        /// <param name="serializedVersion">The Version from which we need to update to the current running version.</param>
        public override void Upgrade(Version serializedVersion)
        {
            var v200 = new Version("2.0.0");

            if (ShouldUpgrade(serializedVersion, v200))
            {
                // Older tasks kept the name of the bucket to create in BucketName.
                Bucket = BucketName;
            }

            // The base upgrade then moves the keys into a stored connection.
            base.Upgrade(serializedVersion);
        }
        #endregion Upgrade Methods
    }
}
