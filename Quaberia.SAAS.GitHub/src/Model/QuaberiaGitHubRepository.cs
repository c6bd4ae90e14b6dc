/*
 * Model for a repository record in the import task's XML, holding its owner, name and the files to
 * upload. XmlSerializer uses the ShouldSerialize methods to leave out ID until it is set and
 * Errors while it is null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.SAAS.GitHub.Interfaces;

namespace Quaberia.SAAS.GitHub.Model
{
    [XmlType("Repository")]
    public class QuaberiaGitHubRepository : IImportable
    {
        public string ExternalID { get; set; }
        public long? ID { get; set; }
         
        public string Owner { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Each list entry is written as a File element.
        /// </summary>
        [XmlArrayItem("File")]
        public List<QuaberiaGitHubFile> Files { get; set; } = new List<QuaberiaGitHubFile>();

        public string LocalDirectory { get; set; }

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
