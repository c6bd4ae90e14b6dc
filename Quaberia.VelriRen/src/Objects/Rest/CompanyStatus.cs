/*
 * Company status record under the company companies statuses path, holding a name and flags.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;

    [RestApiResource("/company/companies/statuses")]
    public class CompanyStatus : BaseVelriRenRestObject {

        public string name { get; set; }

        public bool? defaultFlag { get; set; }

        public bool? inactiveFlag { get; set; }

        public bool? notifyFlag { get; set; }

        public bool? disallowSavingFlag { get; set; }

        /// <summary>
        /// notificationMessage is a free-text string stored beside the notifyFlag and
        /// disallowSavingFlag flags.
        /// </summary>
        public string notificationMessage { get; set; }

        public bool? customNoteFlag { get; set; }

        public bool? cancelOpenTracksFlag { get; set; }

        /// <summary>
        /// track is a generic BaseReference rather than a dedicated reference type.
        /// </summary>
        public BaseReference track { get; set; }
    }
}
