using System.ComponentModel;
using System.IO;
using Amazon.S3.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Amazon
{
    /// <summary>Uploads records, so called importing.</summary>
    [global::System.Serializable]
    [Task("Import File", "Workflow")]
    [HelpLink(Consts.HelpLink.ImportFile)]
    public class UploadFileTask
        : AmazonS3Task
    {
        /// <summary>Gets or sets the InputFile.</summary>
        /// <value>The input file.</value>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("Enter the name and location of the file to be uploaded")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>Gets or sets the name of the file to create on S3.</summary>
        /// <value>The output file name.</value>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("Optionally enter the name of the file to create on S3")]
        public QuaberiaObject OutputFileName { get; set; }

        /// <summary>Initializes a new instance of the <see cref="UploadFileTask"/> class.</summary>
        public UploadFileTask()
            : base()
        {
            Name = Consts.Tasks.ImportFile;
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFileName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #region Task Methods
        /// <summary>Upload the file to s3.</summary>
        /// <param name="input">The input for this Task.</param>
        /// <returns>The input for this Task.</returns>
        protected override QuaberiaObject RunInternalAmazonS3(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var result = new QuaberiaObject();

            // Parameters
            string bucket = Bucket;
            // With no name given, the input file's name is used as the S3 key.
            string outputFileName = OutputFileName.HasValue ? (string)OutputFileName : Path.GetFileName((string)InputFile);

            using (Stream inputStream = InputFile.OpenRead())
            {
                log.Debug(string.Format("Uploading file '{0}' to bucket '{1}/{2}'", InputFile, bucket, outputFileName));
                var request = new PutObjectRequest();
                request.BucketName = bucket;
                request.Key = outputFileName;
                request.InputStream = inputStream;
                // The whole upload is a single PutObject call, which holds the input stream open
                // until the request completes.
                PutObjectResponse response = _amazonS3Client.PutObject(request);
                LastResult = response.HttpStatusCode == System.Net.HttpStatusCode.OK
                    ? ResultCode.Success : ResultCode.Fail;
            }

            progress.Complete();
            return result;
        }
        #endregion Task Methods
    }
}
