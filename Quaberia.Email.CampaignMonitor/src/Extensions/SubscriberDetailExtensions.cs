/*
 * Extension methods that sort a createsend SubscriberDetail by its State text. Each method returns
 * false when State is null. Otherwise it compares State, ignoring case under the current culture,
 * against one or two accepted spellings, such as "Bounce" or "Bounced". Calling any method on a
 * null subscriberDetail throws NullReferenceException when State is read.
 */
using System;

namespace Quaberia.Email.CampaignMonitor.Extensions
{
    public static class SubscriberDetailExtensions
    {
        /// <summary>
        /// Counts "Resubscribe" as active as well as "Active", so a resubscribed subscriber also
        /// passes this check.
        /// </summary>
        public static bool IsActive(this createsend_dotnet.SubscriberDetail subscriberDetail)
        {
            return subscriberDetail.State != null && 
                (subscriberDetail.State.Equals("Active", StringComparison.CurrentCultureIgnoreCase) ||
                 subscriberDetail.State.Equals("Resubscribe", StringComparison.CurrentCultureIgnoreCase));
        }

        public static bool IsUnsubscribed(this createsend_dotnet.SubscriberDetail subscriberDetail)
        {
            return subscriberDetail.State != null && 
                (subscriberDetail.State.Equals("Unsubscribe", StringComparison.CurrentCultureIgnoreCase) ||
                 subscriberDetail.State.Equals("Unsubscribed", StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Unlike the other checks, only the single spelling "Unconfirmed" matches here.
        /// </summary>
        public static bool IsUnconfirmed(this createsend_dotnet.SubscriberDetail subscriberDetail)
        {
            return subscriberDetail.State != null &&
                (subscriberDetail.State.Equals("Unconfirmed", StringComparison.CurrentCultureIgnoreCase));
        }

        public static bool IsBounced(this createsend_dotnet.SubscriberDetail subscriberDetail)
        {
            return subscriberDetail.State != null && 
                (subscriberDetail.State.Equals("Bounce", StringComparison.CurrentCultureIgnoreCase) ||
                 subscriberDetail.State.Equals("Bounced", StringComparison.CurrentCultureIgnoreCase));
        }

        public static bool IsDeleted(this createsend_dotnet.SubscriberDetail subscriberDetail)
        {
            return subscriberDetail.State != null && 
                (subscriberDetail.State.Equals("Delete", StringComparison.CurrentCultureIgnoreCase) ||
                 subscriberDetail.State.Equals("Deleted", StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
