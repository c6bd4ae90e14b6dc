using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    /// Quaberia task to export tags.
    /// </summary>
    [Task("Export Tags", TaskGroupNames.Workflow)]
    [HelpLink("https://docs.connector.example/workflow/documentation/shipstation/export-tags.html")]
    public class ExportTags : BaseExportTask<Tag>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportTags" /> class.
        /// </summary>
        public ExportTags()
            : base("tags")
        {
            Name = "Export Tags";
        }

        /// <inheritdoc />
        protected override void ExportRecords(IProgress progress, ILog log, QuaberiaObject input)
        {
            // All account tags come from a single call and are exported in one pass, with no
            // filter or paging.
            var tagsResponse = Client.Accounts.ListAccountTags();
            ProcessRecords(tagsResponse);
        }
    }
}
