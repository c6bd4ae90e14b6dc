using System;
using System.ComponentModel;
using System.IO;
using Amazon.S3.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Amazon
{
    /// <summary>Downloads records, so called exporting.</summary>
    [global::System.Serializable]
    [Task("Export File", "Workflow")]
    [HelpLink(Consts.HelpLink.ExportFile)]
    public class DownloadFileTask
        : AmazonS3Task
    {
        /// <summary>Gets or sets the FileName.</summary>
        /// <value>The FileName.</value>
        [Category("File Settings")]
        [DisplayName(Consts.Settings.File)]
        [Description(Consts.Settings.FileDescription)]
        public QuaberiaObject FileName { get; set; }

        /// <summary>Gets or sets the output file.</summary>
        /// <value>The output file.</value>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>Initializes a new instance of the <see cref="DownloadFileTask"/> class.</summary>
        public DownloadFileTask()
            : base()
        {
            Name = Consts.Tasks.ExportFile;
            FileName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #region Task Methods
        /// <summary>Export the file to local.</summary>
        /// <param name="input">The input for this Task.</param>
        /// <returns>The ReturnedFile.</returns>
        protected override QuaberiaObject RunInternalAmazonS3(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // The converted string is only used for logging; writing goes through the OutputFile
            // object.
            string outputFile = OutputFile;

            // Parameters
            string bucket = Bucket;
            string file = FileName;

            log.Debug(string.Format("Exporting file '{0}/{1}' to '{2}'", bucket, file, outputFile));
            using (Stream stream = OutputFile.OpenWrite())
            {
                // The whole object body is streamed straight into the file without buffering it in
                // memory.
                _amazonS3Client.GetObject(bucket, file).ResponseStream.CopyTo(stream);
            }

            LastResult = ResultCode.Success;
            progress.Complete();
            // Hands back the local file, not the S3 key, as the task output.
            return OutputFile.ToTaskReturnFile();
        }
        #endregion Task Methods
    }
}
