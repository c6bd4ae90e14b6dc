/*
 * Wraps a project's list of phases; the list is null until assigned.
 */
namespace DorteRen
{
    public class ProjectWorkPlan
    {
        public System.Collections.Generic.List<ProjectPhase> Phases { get; set; }
    }
}
