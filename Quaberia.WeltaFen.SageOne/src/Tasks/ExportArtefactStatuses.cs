/*
 * Exports artefact statuses through the shared SageOneBaseExport<Artefact> pipeline. The
 * constructor and GetResource both name the "artefact_statuses" resource, and GetCollection
 * returns the company's artefact_statuses list.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Artefact;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Artefact Statuses", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-artefact-statuses.html")]
    public class ExportArtefactStatuses : SageOneBaseExport<Artefact>
    {
        public ExportArtefactStatuses()
            : base("artefact_statuses")
        {
            // Name is assigned after the base constructor has finished, so this value replaces any
            // name the base set.
            Name = "Export Artefact Statuses";
        }

        protected override System.Collections.Generic.List<Artefact> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.artefact_statuses;
        }

        protected override string GetResource()
        {
            return "artefact_statuses";
        }
    }
}
