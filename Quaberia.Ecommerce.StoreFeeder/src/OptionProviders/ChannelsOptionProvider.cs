/*
 * Supplies channel choices to option editors. It lists the "channels" resource and shows each
 * channel's Name, keyed by its ID as text.
 */
using Channel = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.Channel;

namespace Quaberia.Ecommerce.StoreFeeder.OptionProviders
{
    public class ChannelsOptionProvider : BaseStoreFeederOptionProvider<Channel>
    {
        protected override string Resource => "channels";

        protected override string GetID(Channel record)
        {
            return record.ID.ToString();
        }

        protected override string GetTitle(Channel record)
        {
            return record.Name;
        }
    }
}
