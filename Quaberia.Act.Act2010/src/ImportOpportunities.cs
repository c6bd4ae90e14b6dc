/*
 * Defines a workflow task that imports opportunities. It declares no settings of its own, and
 * InstantiateApi fetches the opportunity API from the inherited _quaberiaActApiManager.
 */
using System;
using Act.Framework.Opportunities;
using Quaberia.Act.Act2010.QuaberiaApi;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [TaskAttribute("Import Opportunities", "Workflow")]
    [HelpLink("act/import-opportunities.html")]
    public class ImportOpportunities : ActBaseImport<Quaberia.Act.Objects.Opportunity, global::Act.Framework.Opportunities.Opportunity, OpportunityList>
    {
        public ImportOpportunities() : base("Opportunities")
        {
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Opportunity, global::Act.Framework.Opportunities.Opportunity,
            OpportunityList> InstantiateApi()
        {
            // The nine arguments stand for the export setting, two custom-field lists and six
            // relation settings. This task has none of these, so each is null.
            return this._quaberiaActApiManager.GetQuaberiaActOpportunityApi(null, null, null, null, null, null, null, null, null);
        }
    }
}
