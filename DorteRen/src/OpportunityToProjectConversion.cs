/*
 * Carries the parameters for turning an opportunity into a project, including which notes,
 * documents and products to bring across; it holds data only.
 */
namespace DorteRen
{
    public class OpportunityToProjectConversion
    {
        public int OpportunityId { get; set; }

        public int ProjectId { get; set; }

        public int LocationId { get; set; }

        public int BusinessUnitId { get; set; }

        public int ProjectBoardId { get; set; }

        public int StatusId { get; set; }

        public string Description { get; set; }

        public string ProjectManager { get; set; }

        public System.DateTime EstStartDate { get; set; }

        public System.DateTime EstEndDate { get; set; }

        /// <summary>
        /// Each Include-all flag sits beside an id list, and nothing here decides which wins when
        /// both are set. Document ids are nullable ints, unlike the note and product ids.
        /// </summary>
        public bool IncludeAllNotes { get; set; }

        public System.Collections.Generic.List<int> IncludedNotes { get; set; }

        public bool IncludeAllDocs { get; set; }

        public System.Collections.Generic.List<System.Nullable<int>> IncludedDocs { get; set; }

        public bool IncludeAllProducts { get; set; }

        public System.Collections.Generic.List<int> IncludedProducts { get; set; }
    }
}
