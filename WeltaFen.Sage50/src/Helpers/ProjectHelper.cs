/*
 * Looks up, creates and saves Sage projects, project statuses and project cost codes through a
 * WorkSpace. Each lookup builds a fresh object from the workspace and loads it by reference, id or
 * record index. Project Load and Update are called by late binding and their results are read as
 * bools. CreateOrFindProject ties these together: it tries FindProject, otherwise it creates and
 * saves a project with the default status, then saves it again with its name.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using SageDataObject120;

namespace WeltaFen.Sage50.Helpers
{
    public static class ProjectHelper
    {
        /// <summary>
        /// The length check here is on the untrimmed reference, but lookup and creation trim and
        /// upper-case it; for example " ab12 " is stored with reference "AB12" and name "ab12".
        /// </summary>
        public static object CreateOrFindProject(SDOEngine engine, WorkSpace ws, string projectReference, int majorVersion)
        {
            if (projectReference.Length > 0 && projectReference.Length <= Global.ProjectReferenceLength)
            {
                Project foundProject;
                if (FindProject(ws, projectReference, out foundProject))
                {
                    return foundProject;
                }

                foundProject = CreateProject(engine, ws, projectReference);
                // CreateProject has already saved the record, so setting the name needs a second
                // UpdateProject to store it.
                foundProject.Name = projectReference.Trim();
                UpdateProject(engine, ws, foundProject);
                return foundProject;
            }

            throw new Exception("ProjectRef not specified, or field is too long.");
        }

        public static bool FindProject(WorkSpace ws, string projectReference, out Project sageProject)
        {
            bool found = false;
            sageProject = null;

            // Because the reference is normalised before the length check, padding spaces don't
            // count against the limit; an empty or over-long reference returns false with a null
            // project.
            projectReference = projectReference.Trim().ToUpper();
            if (projectReference.Length > 0 && projectReference.Length <= Global.ProjectReferenceLength)
            {
                sageProject = ws.CreateProject() as Project;

                found = (bool) LateBinding.LateGet(sageProject, null, "Load", new object[] {projectReference},
                    null, null);
            }

            return found;
        }

        public static Project FindProject(WorkSpace ws, int projectId)
        {
            Project project = (Project) ws.CreateProject();

            if ((bool) LateBinding.LateGet(project, null, "Load", new object[] {projectId}, null, null))
            {
                return project;
            }

            return null;
        }

        public static Project CreateProject(SDOEngine engine, WorkSpace ws, string projectReference)
        {
            Project project = ws.CreateProject() as Project;

            projectReference = projectReference.Trim().ToUpper();
            // Passing an empty code normally makes the search fall back to the status flagged
            // Default, which the new project then takes.
            FindProjectStatus(ws, string.Empty, out ProjectStatus status);

            project.Reference = projectReference;
            project.Status = status;
            UpdateProject(engine, ws, project);

            return project;
        }

        public static void UpdateProject(SDOEngine engine, WorkSpace ws, Project project)
        {
            // A null project is ignored; a false Update result becomes an exception carrying the
            // reference and the engine's last error text.
            if (project != null)
            {
                var projectCode = project.Reference;

                if (!(bool) LateBinding.LateGet(project, null, "Update", null, null, null))
                {
                    throw new Exception(string.Format("Failed to update the project with reference {0} - {1}",
                        projectCode,
                        engine.LastError.Text));
                }
            }
        }

        public static bool FindProjectStatus(WorkSpace ws, string projectStatusCode, out ProjectStatus sageProjectStatus)
        {
            bool found = false;
            sageProjectStatus = null;

            projectStatusCode = projectStatusCode.Trim().ToUpper();
            ProjectStatuses projectStatuses = ws.CreateProjectStatuses() as ProjectStatuses;
            ProjectStatus defaultStatus = ws.CreateProjectStatus() as ProjectStatus;
            sageProjectStatus = ws.CreateProjectStatus() as ProjectStatus;

            // Record indexes run from 1 to Count. The loop stops at the first status whose
            // reference matches, and before that it loads each Default-flagged status into
            // defaultStatus.
            for (int k = 1; k < projectStatuses.Count + 1; k += 1)
            {
                object recordIndex = k;
                sageProjectStatus.Load(ref recordIndex);

                if (sageProjectStatus.Reference.Equals(projectStatusCode))
                {
                    found = true;
                    break;
                }

                if (sageProjectStatus.Default)
                {
                    defaultStatus.Load(ref recordIndex);
                }
            }

            // With no match, the caller gets the default status, or an unloaded object if none is
            // flagged; for example, with three statuses, none matching and record 2 Default, the
            // result is record 2 and false.
            if (!found)
            {
                sageProjectStatus = defaultStatus;
            }

            return found;
        }

        public static ProjectCostCode FindProjectCostCode(WorkSpace ws, string costCode)
        {
            var projectCostCode = ws.CreateProjectCostCode() as ProjectCostCode;
            var foundProjectCostCode = projectCostCode;

            // Load takes its key by ref as an object, so the code is boxed first; the loaded
            // object is returned only when Load succeeds.
            object costCodeIndex = costCode;
            if (foundProjectCostCode.Load(ref costCodeIndex))
            {
                return projectCostCode;
            }

            return null;
        }

        public static ProjectCostCode FindProjectCostCode(WorkSpace ws, int costCodeId)
        {
            var projectCostCode = ws.CreateProjectCostCode() as ProjectCostCode;
            var foundProjectCostCode = projectCostCode;

            object costCodeIndex = costCodeId;
            if (foundProjectCostCode.Load(ref costCodeIndex))
            {
                return projectCostCode;
            }

            return null;
        }
    }
}
