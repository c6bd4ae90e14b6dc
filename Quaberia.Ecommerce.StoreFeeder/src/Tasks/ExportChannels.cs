/*
 * Exports StoreFeeder channels through the export base class. It reads the "channels" resource,
 * passes "channels" to the base constructor, and identifies each record by its Name. It keeps the
 * default type name, "channel".
 */
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.StoreFeeder.Tasks;
using Channel = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.Channel;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [HelpLink("storefeeder/export-channels.html")]
    [Task("Export Channels", "Workflow")]
    public class ExportChannels : BaseStoreFeederExportTask<Channel>
    {
        public ExportChannels() : base("channels")
        {
            Name = "Export Channels";
        }

        protected override string Resource => "channels";

        protected override string GetFriendlyIdentifier(Channel record)
        {
            return record.Name;
        }
    }
}
