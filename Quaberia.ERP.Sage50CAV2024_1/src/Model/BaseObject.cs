namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Core.Extensions;

    /// <summary>
    /// Common base for exchanged records; InternalId maps onto each subclass's own number or id
    /// field.
    /// </summary>
    public abstract class BaseObject
    {
        /// <summary>
        /// Never written to XML; ShouldSerializeInternalId below also returns false.
        /// </summary>
        [XmlIgnore]
        public abstract string InternalId { get; set; }

        public string ExternalId { get; set; }

        public List<Error> Errors { get; set; }

        public BaseObject()
        {
            Errors = new List<Error>();
        }

        /*
         * These methods are used by the XmlSerializer to determine whether or not
         * a particular field should be serialized. By convention if we want to exclude
         * the field we can add this method.
         */
        public bool ShouldSerializeInternalId()
        {
            return false;
        }

        /// <summary>
        /// Empty or null ExternalId is left out of the XML rather than written as an empty element.
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(ExternalId);
        }

        /// <summary>
        /// The Errors element appears only when at least one error was recorded.
        /// </summary>
        public bool ShouldSerializeErrors()
        {
            return Errors != null && Errors.Count > 0;
        }

        /// <summary>
        /// Builds a readable name for messages, adding the ExternalId when one is set.
        /// </summary>
        public virtual string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(ExternalId))
            {
                return GetType().GetFriendlyName() + " with ExternalId '" + ExternalId + "'";
            }

            return GetType().GetFriendlyName();
        }
    }
}
