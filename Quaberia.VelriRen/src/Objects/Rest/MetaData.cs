/*
 * Holds who entered and last updated a record and when, and leaves an unset date out of serialized
 * output.
 */
using System;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;

namespace Quaberia.VelriRen.Objects.Rest
{
    public class MetaData : AdditionalData.Object
    {
        public DateTime? dateEntered { get; set; }

        public string enteredBy { get; set; }

        public DateTime? lastUpdated { get; set; }

        public string updatedBy { get; set; }

        /// <summary>
        /// Json.NET and XmlSerializer call ShouldSerialize plus the property name, so a null date
        /// is not written.
        /// </summary>
        public bool ShouldSerializedateEntered()
        {
            return dateEntered.HasValue;
        }

        public bool ShouldSerializelastUpdated()
        {
            return lastUpdated.HasValue;
        }
    }
}
