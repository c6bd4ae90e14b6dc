/*
 * Defines a workflow task that imports groups. It declares no settings and gets the group API from
 * the inherited _quaberiaActApiManager.
 */
using System;
using Act.Framework.Groups;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [TaskAttribute("Import Groups", "Workflow")]
    public class ImportGroups : ActBaseImport<Quaberia.Act.Objects.Group, global::Act.Framework.Groups.Group, GroupList>
    {
        public ImportGroups() : base("Groups")
        {
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Group, global::Act.Framework.Groups.Group,
            GroupList> InstantiateApi()
        {
            // This task has no relation settings or custom fields, so every one of the nine
            // arguments is null.
            return this._quaberiaActApiManager.GetQuaberiaActGroupApi(null, null, null, null, null, null, null, null, null);
        }
    }
}
