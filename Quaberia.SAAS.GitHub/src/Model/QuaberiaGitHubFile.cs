/*
 * Model for one file to push to a GitHub repository, read from and written back to the import
 * task's XML under the element name "File". XmlSerializer uses the ShouldSerialize methods to
 * leave out ID until it is set and Errors while it is null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.SAAS.GitHub.Enums;
using Quaberia.SAAS.GitHub.Interfaces;

namespace Quaberia.SAAS.GitHub.Model
{
    public class Error
    {
        public string Message { get; set; }
    }

    [XmlType("File")]
    public class QuaberiaGitHubFile : IImportable
    {
        public string ExternalID { get; set; }
        public long? ID { get; set; }

        /// <summary>
        /// Defaults to Upsert when the input XML leaves it out.
        /// </summary>
        public OperationType Operation { get; set; } = OperationType.Upsert;

        public string CommitMessage { get; set; }
        public string Name { get; set; }
        public string GitHubName { get; set; }
        public string Base64Content { get; set; }

        public bool ShouldSerializeErrors()
        {
            return this.Errors != null && this.Errors.Any();
        }

        public List<Error> Errors { get; set; } = new List<Error>();

        public bool ShouldSerializeID()
        {
            return this.ID.HasValue;
        }
    }
}
