using System;
using System.Collections.Generic;
using Quaberia.Core.Extensions;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    /// <summary>
    /// Base Sage Evolution Object. 
    /// </summary>
    public abstract class BaseSageEvolutionObject
    {
        /// <summary>
        /// Sage Evolution Logic Id
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Sage Evolution Database Id
        /// </summary>
        public virtual string InternalId => Id?.ToString();
        /// <summary>
        /// Customer Reference Id
        /// </summary>
        public string ExternalId { get; set; }
        /// <summary>
        /// Associated Errors
        /// </summary>
        public List<Error> Errors { get; set; }

        /// <summary>
        /// Retrieves a friendly identifier for the object
        /// </summary>
        /// <returns>A friendly name</returns>
        public virtual string GetFriendlyIdentifier()
        {
            // ExternalId takes priority over Id. An empty ExternalId counts as absent, the same
            // test ShouldSerializeExternalId uses.
            if (!string.IsNullOrEmpty(ExternalId))
                return $"{GetType().GetFriendlyName()} with ExternalId {ExternalId}";
            if (Id.HasValue)
                return $"{GetType().GetFriendlyName()} with Id {Id}";
            // With neither ExternalId nor Id set, only the type's friendly name is left to tell
            // objects apart.
            return GetType().GetFriendlyName();
        }

        /// <summary>
        /// JSON Property Config
        /// </summary>
        public bool ShouldSerializeExternalId() => !string.IsNullOrEmpty(ExternalId);
        /// <summary>
        /// JSON Property Config
        /// </summary>
        public bool ShouldSerializeErrors() => Errors != null && Errors.Count > 0;
    }
}
