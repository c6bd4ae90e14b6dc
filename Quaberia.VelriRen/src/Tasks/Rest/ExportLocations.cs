/*
 * Exports system locations, then resolves each location's manager, the location it reports to and
 * its time zone setup.
 */
using System.Collections.Generic;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.Core.Attributes;


namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Locations", "Workflow")]
    [HelpLink("velriren/export-locations.html")]
    public class ExportLocations : BaseVelriRenRestExport<Objects.Rest.SystemLocation>
    {
        public ExportLocations()
        {
            Name = "Export Locations";
        }

        /// <summary>
        /// Each reference is named by its API field and paired with the property that holds it;
        /// reportsTo resolves to another system location.
        /// </summary>
        protected override void ProcessRelatedRecords(IEnumerable<Objects.Rest.SystemLocation> records)
        {
            ProcessRelatedRecords<MemberReference, Objects.Rest.Member>(records, "manager", r => r.Manager);
            ProcessRelatedRecords<SystemLocationReference, Objects.Rest.SystemLocation>(records, "reportsTo", r => r.ReportsTo);
            ProcessRelatedRecords<TimeZoneReference, Objects.Rest.TimeZone>(records, "timeZoneSetup", r => r.TimeZoneSetup);
        }
    }
}
