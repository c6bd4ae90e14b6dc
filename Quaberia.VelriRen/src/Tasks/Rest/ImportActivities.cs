/*
 * Imports activity records through the upsert base class, changing only how a record is named in
 * messages.
 */
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Import Activities", "Workflow")]
    [HelpLink("velriren/import-activities.html")]
    public class ImportActivities : BaseVelriRenRestUpsert<Activity>
    {
        #region Constructors and Destructor

        public ImportActivities()
        {
            Name = "Import Activities";
        }

        #endregion

        #region Protected Functions

        protected override string GetFriendlyIdentifierFromRecord(Activity record)
        {
            // An activity with a non-empty name is described by that name. Otherwise the base
            // class's identifier is used.
            if (!string.IsNullOrEmpty(record.name))
            {
                return $"activity with name '{record.name}'";
            }

            return base.GetFriendlyIdentifierFromRecord(record);
        }

        #endregion
    }
}
