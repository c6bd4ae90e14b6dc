/*
 * Extends the library's SubscriberDetail with an external id, messages, a replacement email
 * address and an autoresponder restart flag, while keeping the XML type name "SubscriberDetail".
 * The ShouldSerialize methods follow the XmlSerializer convention: each extra member is left out
 * of the XML when it is empty, unchanged or unset. Equals checks whether another SubscriberDetail
 * already holds this object's values.
 */
using createsend_dotnet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace Quaberia.Email.CampaignMonitor.Objects
{
    [XmlType("SubscriberDetail")]
    public class QuaberiaSubscriberDetail : SubscriberDetail
    {
        /// <summary>
        /// Null means no replacement address was given, and the getter then falls back to
        /// EmailAddress.
        /// </summary>
        private string _newEmailAddress = null;

        public QuaberiaSubscriberDetail()
        {

        }

        /// <summary>
        /// Copies the six base properties. ExternalId, Messages, the new address and the restart
        /// flag are left unset.
        /// </summary>
        public QuaberiaSubscriberDetail(SubscriberDetail subscriberDetail)
        {
            this.CustomFields = subscriberDetail.CustomFields;
            this.EmailAddress = subscriberDetail.EmailAddress;
            this.Date = subscriberDetail.Date;
            this.Name = subscriberDetail.Name;
            this.ReadsEmailWith = subscriberDetail.ReadsEmailWith;
            this.State = subscriberDetail.State;
        }

        public string ExternalId { get; set; }

        public List<Message> Messages { get; set; }

        public bool ShouldSerializeMessages()
        {
            // A null list gives null > 0, which is false, so the element is omitted.
            return Messages?.Count > 0;
        }

        public string NewEmailAddress { 
            get 
            {
                return _newEmailAddress ?? EmailAddress;
            } 
            set 
            {
                _newEmailAddress = value;
            } 
        }

        /// <summary>
        /// Omitted when no new address was set or when it equals EmailAddress (ordinal comparison).
        /// </summary>
        public bool ShouldSerializeNewEmailAddress()
        {
            return !string.Equals(NewEmailAddress, EmailAddress);
        }

        /// <summary>
        /// Reads the backing field, so it is true even when the value set equals EmailAddress. It
        /// is false for an empty string, although the getter would then return "" rather than
        /// EmailAddress.
        /// </summary>
        public bool NewEmailAddressProvided { get { return !string.IsNullOrEmpty(_newEmailAddress); } }

        public bool? RestartSubscriptionBasedAutoresponders { get; set; }

        public bool ShouldSerializeRestartSubscriptionBasedAutoresponders()
        {
            return RestartSubscriptionBasedAutoresponders.HasValue;
        }

        /// <summary>
        /// The match is one-sided. Only the name and the custom field keys held by this object are
        /// checked, a null Name is skipped, and keys present only on obj are ignored.
        /// NewEmailAddress is compared with obj's EmailAddress using ordinal, case-sensitive
        /// equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && typeof(SubscriberDetail).IsAssignableFrom(obj.GetType()))
            {
                var subscriberDetail = (SubscriberDetail)obj;

                if (NewEmailAddress != null && !NewEmailAddress.Equals(subscriberDetail.EmailAddress))
                {
                    return false;
                }

                if (Name != null && !Name.Equals(subscriberDetail.Name))
                {
                    return false;
                }

                var groupedCustomFields = CustomFields?.GroupBy(t => t.Key) ?? Enumerable.Empty<IGrouping<string, SubscriberCustomField>>();

                foreach (var customField in groupedCustomFields)
                {
                    var custom = subscriberDetail.CustomFields?.GroupBy(t => t.Key).Where(t => t.Key == customField.Key);

                    var clear = customField.Any(t => t.Clear);

                    var thisValues = customField.Select(t => t.Value).ToArray();
                    var customValues = custom?.SelectMany(t => t.Select(u => u.Value)).ToArray() ?? new string[0];

                    // If either side is all blank and both sides have the same count, the key is
                    // skipped. For example, this ["", ""] against ["a", "b"] passes.
                    if (thisValues.All(t => string.IsNullOrEmpty(t)) || customValues.All(t => string.IsNullOrEmpty(t)))
                    {
                        if(thisValues.Count() == customValues.Count())
                        {
                            continue;
                        }
                    }

                    // Every value on this side must appear on obj. For example, ["a", "b"] against
                    // ["a"] leaves "b" and fails.
                    if(thisValues.Except(customValues).Any())
                    {
                        return false;
                    }

                    // Extra values on obj cause a failure only when a field in this group has
                    // Clear set. For example, ["a"] against ["a", "b"] passes unless Clear is set.
                    if (clear && customValues.Except(thisValues).Any())
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
