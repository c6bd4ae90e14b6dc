using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Xml;
using Amazon.Runtime;
using Amazon.S3.Model;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Amazon
{
    /// <summary>Get all keys in given bucket and if the prefix is specified also get these results.</summary>
    [global::System.Serializable]
    [Task("Export File List", "Workflow")]
    [HelpLink(Consts.HelpLink.ExportFileList)]
    public class ListFilesTask
        : AmazonS3Task
    {
        #region Exposed Properties
        /// <summary>Gets the OutputFile.</summary>
        /// <value>Name of the output file.</value>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("Enter the name of the output file to be generated containing a list of files")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>Gets or sets the prefix for the files.</summary>
        [Category(Consts.Categories.AmazonSettings)]
        [DisplayName("Folder")]
        [Description("The folder (prefix) to list files in. Leave blank to list all files in selected bucket.")]
        public QuaberiaObject Prefix { get; set; }
        #endregion Exposed Properties

        /// <summary>Initializes a new instance of the <see cref="ListFilesTask"/> class.</summary>
        public ListFilesTask()
            : base()
        {
            Name = Consts.Tasks.ExportFileList;
            // Default file name used when the user gives none.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "amazon_s3_list_files.xml");
            Prefix = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #region Task Methods
        /// <summary>Lists the files.</summary>
        /// <param name="input">The input for this Task.</param>
        /// <returns>The output for this Task.</returns>
        protected override QuaberiaObject RunInternalAmazonS3(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            log.Debug(string.Format("Listing files in bucket '{0}'", Bucket));
            string bucket = Bucket;
            // An empty prefix lists from the bucket root.
            string prefix = Prefix;
            // Each ListObjects call returns one page only, so further pages are requested until
            // the listing is complete.
            ListObjectsResponse response = _amazonS3Client.ListObjects(bucket, prefix);
            var s3Objects = new List<S3Object>(response.S3Objects);
            while (response.IsTruncated == true && response.S3Objects.Count > 0)
            {
                response = _amazonS3Client.ListObjects(new ListObjectsRequest
                {
                    BucketName = bucket,
                    Prefix = prefix,
                    Marker = response.S3Objects[response.S3Objects.Count - 1].Key
                });
                s3Objects.AddRange(response.S3Objects);
            }

            // Create output file
            var xws = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true
            };

            // The XmlWriter is set to close the stream too; the outer using disposing it again is
            // harmless.
            using (Stream stream = OutputFile.OpenWrite())
            {
                using (XmlWriter xw = XmlWriter.Create(stream, xws))
                {
                    log.Debug(string.Format("Writing file list to '{0}'", OutputFile));
                    xw.WriteStartElement("ArrayOfListEntry");
                    foreach (S3Object s3Object in s3Objects)
                    {
                        xw.WriteStartElement("ListEntry");
                        xw.WriteElementString("Name", s3Object.Key);
                        xw.WriteElementString("ETag", s3Object.ETag);
                        // The "s" format gives a sortable timestamp such as 2020-01-31T14:05:00
                        // without time zone.
                        xw.WriteElementString("LastModified", s3Object.LastModified.ToString("s"));
                        xw.WriteStartElement("Owner");
                        xw.WriteElementString("Id", s3Object.Owner.Id);
                        xw.WriteElementString("DisplayName", s3Object.Owner.DisplayName);
                        xw.WriteEndElement();
                        xw.WriteElementString("Size", s3Object.Size.ToString());
                        xw.WriteStartElement("StorageClass");
                        xw.WriteElementString("Value", s3Object.StorageClass.Value);
                        xw.WriteEndElement();
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
            }

            // SuccessData or SuccessNoData tells the workflow whether the prefix had any files; Fail is reserved
            // for a non-OK status.
            LastResult = response.HttpStatusCode == HttpStatusCode.OK
                ? s3Objects.Count > 0
                    ? ResultCode.SuccessData
                    : ResultCode.SuccessNoData
                : ResultCode.Fail;
            progress.Complete();
            return OutputFile.ToTaskReturnFile();
        }
        #endregion Task Methods
    }
}
