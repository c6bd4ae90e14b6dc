/*
 * Describes a link that shares a file with one record, found either by record ID or by a lookup,
 * along with its share type, visibility and errors. Parent points back to the owning File, so
 * messages about a link can also name its file.
 */
using System.Collections.Generic;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2;
using Quaberia.SAAS.SalesForce.Objects;
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class FileLink
    {
        public string ContentDocumentLinkId { get; set; }

        public string LinkedEntityId { get; set; }

        public LookupField LinkedEntityLookup { get; set; }

        public ShareTypeEnum? ShareType { get; set; }

        public VisibilityEnum? Visibility { get; set; }

        [XmlElement("Error")]
        public List<Error> Errors { get; set; }

        /// <summary>
        /// True only for a non-null, non-empty list; ShouldSerializeErrors relies on it to drop
        /// empty Error elements.
        /// </summary>
        public bool HasErrors => Errors != null && Errors.Count > 0;

        /// <summary>
        /// Not serialised, so code in this assembly must set it after loading. While it is null,
        /// GetFriendlyIdentifier names the link alone.
        /// </summary>
        [XmlIgnore]
        internal File Parent { get; set; }

        public FileLink()
        {
            Errors = new List<Error>();
        }

        public bool ShouldSerializeErrors()
        {
            return HasErrors;
        }

        /// <summary>
        /// A lookup takes precedence over LinkedEntityId; its text comes from the LookupField's
        /// From and its string form. With neither one set the result is just "file link", even when
        /// Parent is set.
        /// </summary>
        public string GetFriendlyIdentifier()
        {
            if (Parent != null)
            {
                if (LinkedEntityLookup != null)
                    return $"file link to the {LinkedEntityLookup.From} where {LinkedEntityLookup} for the {Parent.GetFriendlyIdentifier()}";
                if (!string.IsNullOrEmpty(LinkedEntityId))
                    return $"file link to the record with ID '{LinkedEntityId}' for the {Parent.GetFriendlyIdentifier()}";
            }
            else
            {
                if (LinkedEntityLookup != null)
                    return $"file link to the {LinkedEntityLookup.From} where {LinkedEntityLookup}";
                if (!string.IsNullOrEmpty(LinkedEntityId))
                    return $"file link to the record with ID '{LinkedEntityId}'";
            }

            return "file link";
        }
    }
}
