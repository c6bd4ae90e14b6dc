/*
 * Holds one content file's version and document IDs, its source path or URL, its metadata, its
 * links to records and any errors recorded against it. GetFriendlyIdentifier names the file in
 * readable messages.
 */
using System.Collections.Generic;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2;
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class File
    {
        public string ContentVersionId { get; set; }

        public string ContentDocumentId { get; set; }

        public string Title { get; set; }

        public string FilePath { get; set; }

        public string FileUrl { get; set; }

        public string PathOnClient { get; set; }

        public bool? IsMajorVersion { get; set; }

        public string Description { get; set; }

        public PublishStatusEnum? PublishStatus { get; set; }

        public string ReasonForChange { get; set; }

        public string TagCsv { get; set; }

        public List<FileLink> FileLinks { get; set; }

        [XmlElement("Error")]
        public List<Error> Errors { get; set; }

        /// <summary>
        /// Errors starts empty, so callers can add to it without a null check.
        /// </summary>
        public File()
        {
            Errors = new List<Error>();
        }

        /// <summary>
        /// Leaves out Error elements when the list is null or empty, so a file without errors is
        /// serialised without them.
        /// </summary>
        public bool ShouldSerializeErrors()
        {
            return Errors != null && Errors.Count > 0;
        }

        /// <summary>
        /// Uses the first non-empty of Title, FilePath and FileUrl, in that order. For example, a
        /// file with no title but a path gives "file with FilePath '...'", and a file with none of
        /// the three gives just "file".
        /// </summary>
        public string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(Title))
                return $"file with Title '{Title}'";

            if (!string.IsNullOrEmpty(FilePath))
                return $"file with FilePath '{FilePath}'";

            if (!string.IsNullOrEmpty(FileUrl))
                return $"file with FileUrl '{FileUrl}'";

            return "file";
        }
    }
}
