/*
 * Imports subscribers from an XML input file into one Campaign Monitor list and writes the
 * successful and failed records to two separate files. For each record, RunCampaignMonitorInternal
 * may swap in the email address stored in the runtime truth store under the record's ExternalId.
 * It then calls ProcessSubscriber and, on success, saves or updates the truth record under the
 * final address. ProcessSubscriber adds or updates the subscriber and then applies any delete or
 * unsubscribe. Because the remote state can lag, CheckSubscriberState polls with doubling waits
 * until a predicate holds, and UpdateStatus retries a state change around that polling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using createsend_dotnet;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Email.CampaignMonitor.Extensions;
using Quaberia.Email.CampaignMonitor.Objects;

namespace Quaberia.Email.CampaignMonitor
{
    [Task("Import Subscribers", "Workflow")]
    [HelpLink("campaign-monitor/import-subscribers.html")]
    public class UploadSubscribersV2 : CampaignMonitorBase
    {
        [Category("List Settings")]
        [DisplayName("List API Key")]
        [Description("The API Key of the target list.")]
        public QuaberiaObject ListApiKey { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing records you wish to import.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("Records that fail to upload will be written to this file.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("Records that are successfully uploaded will be written to this file.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Always Resubscribe Bounced Subscribers")]
        [Description("If updates to subscribers which are bounced on Campaign Monitor are not resulting in records being updated then enable this setting or set the State of the subscriber to Active.")]
        public bool AlwaysResubscribeBouncedSubscribers { get; set; }

        [Category("Import Settings")]
        [DisplayName("Always Resubscribe Unsubscribed Subscribers")]
        [Description("If updates to subscribers which are unsubscribed on Campaign Monitor are not resulting in records being updated then enable this setting or set the State of the subscriber to Active. If this setting is enabled then the subscriber will be reset to Unsubscribed following the update.")]
        public bool AlwaysResubscribeUnsubscribedSubscribers { get; set; }

        /// <summary>
        /// Lower bound for Date custom fields; earlier parsed dates are raised to this value before
        /// sending.
        /// </summary>
        private readonly DateTime _minimumCampaignMonitorDateValue = new DateTime(1900, 1, 1);

        /// <summary>
        /// First wait in milliseconds between polls in CheckSubscriberState; it doubles after every
        /// poll that does not match.
        /// </summary>
        private int _initialWaitGetTimeout = 100;
        /// <summary>
        /// Bounds the polling loop to 11 Get calls, because the post-increment test runs the loop
        /// body for counter values 0 through 10.
        /// </summary>
        private int _maxGetRetryAttempts = 10;
        /// <summary>
        /// Number of times UpdateStatus repeats the state-changing call before it gives up.
        /// </summary>
        private int _maxStateUpdateRetryAttempts = 3;

        public UploadSubscribersV2()
        {
            Name = "Import Subscribers";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("campaign_monitor_{0}_fail.xml", "subscribers"));
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("campaign_monitor_{0}_success.xml", "subscribers"));

            AlwaysResubscribeBouncedSubscribers = false;
            AlwaysResubscribeUnsubscribedSubscribers = false;
        }

        protected override QuaberiaObject RunCampaignMonitorInternal(IProgress progress, ILog log, QuaberiaObject input, ApiKeyAuthenticationDetails auth)
        {
            var listApiKey = (string)ListApiKey;

            // Checked before any file is opened, so a missing key does not create empty output
            // files.
            if (string.IsNullOrEmpty(listApiKey))
            {
                throw new Exception("Please specify a valid List API Key in the task settings. This task setting is required to successfully import subscribers into the Campaign Monitor list.");
            }

            using (var inputStream = InputFile.OpenRead("Input File"))
            using (var successStream = SuccessFile.OpenWrite("Success File"))
            using (var failStream = FailFile.OpenWrite("Fail File"))
            {
                // The counters are reset here because InCount drives the progress percentage and
                // OutCount plus ErrorCount must add up to it.
                OutCount = ErrorCount = InCount = 0;

                log?.Debug("Deserializing Subscribers in Input File.");

                // The XML type is renamed for SubscriberDetail and Date on BasicSubscriber is
                // ignored; the same overrides are reused when writing the success and fail files,
                // so the output has the same shape as the input.
                var xmlAttributes = new XmlAttributes
                {
                    XmlType = new XmlTypeAttribute("CampaignMonitor_SubscriberDetail")
                };
                var xmlIgnore = new XmlAttributes { XmlIgnore = true };
                var overrides = new XmlAttributeOverrides();
                overrides.Add(typeof(BasicSubscriber), "Date", xmlIgnore);
                overrides.Add(typeof(SubscriberDetail), xmlAttributes);

                var campaignMonitorSubscribers =
                    inputStream.Deserialize<List<QuaberiaSubscriberDetail>>(null, overrides);

                InCount = campaignMonitorSubscribers.Count;

                var successful = new List<QuaberiaSubscriberDetail>();
                var failedProcessing = new List<QuaberiaSubscriberDetail>();

                log?.Debug("Connecting to Subscriber list with the configured List API Key.");

                var subscriberListApi = new Subscriber(auth, listApiKey);
                // The list's custom field definitions are fetched once, and ProcessSubscriber
                // matches each record's field keys against them.
                var customFields = new createsend_dotnet.List(auth, listApiKey).CustomFields();

                foreach (var subscriber in campaignMonitorSubscribers)
                {
                    var trimmedEmailAddress = subscriber.EmailAddress?.Trim();
                    TruthRecord truthRecord = null;

                    // When an ExternalId is present, the stored record for it (same type, list and
                    // profile) gives the address the subscriber is known by on Campaign Monitor.
                    if (!string.IsNullOrWhiteSpace(subscriber.ExternalId))
                    {
                        log?.Debug($"ExternalId '{subscriber.ExternalId} provided for subscriber with EmailAddress '{trimmedEmailAddress}, searching Data tab for previously processed record with matching ExternalId.");

                        truthRecord = RunTime.Truth.GetTruthRecord(null, null, subscriber.ExternalId, "createsend_dotnet.SubscriberDetail", listApiKey, null, Parent.Id);

                        // If the stored address A differs from the input address B
                        // (case-insensitive), the record is processed as A, and B becomes
                        // NewEmailAddress unless one was supplied, so the update renames A to B.
                        if (!string.IsNullOrWhiteSpace(truthRecord?.InternalId) && !truthRecord.InternalId.Equals(trimmedEmailAddress, StringComparison.CurrentCultureIgnoreCase))
                        {
                            log?.Debug($"Record found in Data tab with ExternalId '{subscriber.ExternalId} whose InternalId (Email) '{truthRecord.InternalId}' does not match the EmailAddress '{trimmedEmailAddress} provided in the input. The InternalId will be used.");

                            subscriber.EmailAddress = truthRecord.InternalId;

                            if (!subscriber.NewEmailAddressProvided)
                            {
                                log?.Debug($"NewEmailAddress was not specified, setting NewEmailAddress to {trimmedEmailAddress}.");
                                subscriber.NewEmailAddress = trimmedEmailAddress;
                            }
                        }
                    }

                    var successfulProcessing = ProcessSubscriber(subscriberListApi, subscriber, customFields, log);

                    if (successfulProcessing)
                    {
                        successful.Add(subscriber);

                        var addNew = false;
                        // Without an ExternalId match, the truth record is searched by email
                        // address, and a new one is created only if that also finds nothing.
                        if (truthRecord == null)
                        {
                            truthRecord = RunTime.Truth.GetTruthRecord(null, subscriber.EmailAddress, null, "createsend_dotnet.SubscriberDetail", listApiKey, null, Parent.Id);

                            if (truthRecord == null)
                            {
                                truthRecord = new TruthRecord();
                                addNew = true;
                            }
                        }

                        // InternalId takes the trimmed NewEmailAddress, so a later run with the
                        // same ExternalId maps back to the address as it now stands on Campaign
                        // Monitor.
                        truthRecord.InternalId = subscriber.NewEmailAddress.Trim();
                        truthRecord.ExternalId = subscriber.ExternalId;
                        truthRecord.Collection = listApiKey;
                        truthRecord.Profile = Parent.Id;
                        truthRecord.ObjectInstance = subscriber;
                        truthRecord.Type = "createsend_dotnet.SubscriberDetail";

                        // New records are inserted, while records found by ExternalId or by email
                        // are updated by their Id.
                        if (addNew)
                        {
                            RunTime.Truth.InsertTruth(ref truthRecord);
                        }
                        else
                        {
                            RunTime.Truth.UpdateTruthRecord(ref truthRecord, truthRecord.Id.ToString(), null, null, null, null, null);
                        }

                        OutCount++;
                    }
                    else
                    {
                        // A failed record keeps the error messages that LogError attached to it,
                        // and these are written to the fail file.
                        failedProcessing.Add(subscriber);
                        ErrorCount++;
                    }

                    // The percentage is integer-truncated: 3 of 8 records processed gives 37.5,
                    // which is reported as 37.
                    progress.Update((int)((float)(OutCount + ErrorCount) / InCount * 100));
                }

                SerializeStreamHelper.Serialize(successStream, successful, overrides: overrides);
                SerializeStreamHelper.Serialize(failStream, failedProcessing, overrides: overrides);

                // Only the success file is returned as the task result; the fail file is written
                // but not returned.
                return SuccessFile.ToTaskReturnFile();
            }
        }

        /// <summary>
        /// Returns true when the subscriber was added, updated, left unchanged or deliberately
        /// ignored. Returns false after attaching an error message to the record when an address
        /// conflict is found or any exception is thrown.
        /// </summary>
        private bool ProcessSubscriber(Subscriber subscriberListApi, QuaberiaSubscriberDetail subscriber, IEnumerable<ListCustomField> customFields, ILog log)
        {
            try
            {
                var email = subscriber.EmailAddress?.Trim();
                var newEmail = subscriber.NewEmailAddress?.Trim();

                var forceResubscribe = false;

                log?.Debug($"Searching for Subscriber on Campaign Monitor with Email Address '{email}'.");

                var existingSubscriber = GetSubscriber(subscriberListApi, email);
                SubscriberDetail existingNewEmailAddressSubscriber = null;

                // The replacement address is looked up only when it differs from the current one,
                // so that a rename onto an existing subscriber can be refused below.
                if (!subscriber.EmailAddress.Equals(newEmail))
                {
                    log?.Debug($"Searching for Subscriber on Campaign Monitor with Email Address '{newEmail}'.");

                    existingNewEmailAddressSubscriber = GetSubscriber(subscriberListApi, newEmail);
                }

                // Each custom field whose key matches a list field definition is renamed to that
                // field's FieldName. Date fields that parse are clamped to the minimum and
                // reformatted as year-month-day; unmatched keys and unparsable dates are left as
                // they are.
                subscriber.CustomFields.ForEach(t =>
                {
                    var field = customFields.FirstOrDefault(c => c.Key == t.Key);

                    if (field != null)
                    {
                        t.Key = field.FieldName;

                        if (field.DataType.Equals("Date") && DateTime.TryParse(t.Value, out var date))
                        {
                            if (date < _minimumCampaignMonitorDateValue)
                            {
                                date = _minimumCampaignMonitorDateValue;
                            }

                            t.Value = date.ToString("yyyy-MM-dd");
                        }
                    }
                });

                // With no subscriber under the current address, a new one is added under newEmail,
                // unless newEmail is already taken.
                if (existingSubscriber == null)
                {
                    log?.Debug($"No Subscriber found with Email Address '{email}'.");

                    if (existingNewEmailAddressSubscriber != null)
                    {
                        LogError(subscriber, new QuaberiaException($"No Subscriber found with Email Address {email} and there is already an existing Subscriber with the Email Address {newEmail}. If you meant to update this Subscriber then please specify the EmailAddress in the data as {newEmail} instead of as the NewEmailAddress."), log);
                        return false;
                    }

                    if (!subscriber.IsDeleted())
                    {
                        log?.Debug($"Adding the Subscriber '{newEmail}' to Campaign Monitor.");

                        // Sent as active only when the record's state is active; the autoresponder
                        // restart flag is false when unset.
                        subscriberListApi.Add(newEmail, subscriber.Name, subscriber.CustomFields, subscriber.IsActive(),
                            subscriber.RestartSubscriptionBasedAutoresponders.HasValue &&
                            subscriber.RestartSubscriptionBasedAutoresponders.Value);

                        // Waits until the add is visible as active or unconfirmed, and stores the
                        // result in existingSubscriber so that the delete and unsubscribe steps
                        // below can see it.
                        CheckSubscriberState(subscriberListApi, newEmail, GetSubscriber, s => s.IsActive() || s.IsUnconfirmed(), out existingSubscriber);
                    }
                    else
                    {
                        // existingSubscriber stays null here, so the delete and unsubscribe steps
                        // below are skipped for this record.
                        log?.Debug($"No Subscriber found with Email Address '{newEmail}' and provided Subscriber in data was marked as Delete/Deleted so the record was ignored.");

                    }
                }
                else
                {
                    log?.Debug($"Existing Subscriber found with Email Address '{email}'.");

                    // An update is sent when the data differs from the remote record, or when the
                    // record is active but the remote subscriber is not, which forces a
                    // resubscribe.
                    if (!subscriber.Equals(existingSubscriber) || (!existingSubscriber.IsActive() && subscriber.IsActive()))
                    {
                        if (existingNewEmailAddressSubscriber != null)
                        {
                            LogError(subscriber, new QuaberiaException($"There is already an existing Subscriber with the Email Address {newEmail}. If you meant to update this Subscriber then please specify the EmailAddress in the data as {newEmail} instead of as the NewEmailAddress."), log);
                            return false;
                        }

                        // A record that is not active can still be resubscribed for this update
                        // when the remote subscriber is bounced or unsubscribed and the matching
                        // setting is enabled. The unsubscribed case also sets forceResubscribe so
                        // the subscriber is unsubscribed again afterwards.
                        var resubscribeThisUpdate = subscriber.IsActive();
                        var resubscribeMessage = string.Empty;
                        if (!resubscribeThisUpdate)
                        {
                            if (existingSubscriber.IsBounced() && AlwaysResubscribeBouncedSubscribers)
                            {
                                resubscribeThisUpdate = true;
                                resubscribeMessage = "Campaign Monitor subscriber is bounced and 'Always Resubscribe Bounced Subscribers' is enabled so the subscriber will be resubscribed.";
                            }
                            else if (existingSubscriber.IsUnsubscribed() && AlwaysResubscribeUnsubscribedSubscribers)
                            {
                                resubscribeThisUpdate = true;
                                forceResubscribe = true;
                                resubscribeMessage = "Campaign Monitor subscriber is unsubscribed and 'Always Resubscribe Unsubscribed Subscribers' is enabled so the subscriber will be resubscribed during update and then unsubscribed again.";
                            }
                        }

                        log?.Debug($"Updating the Subscriber '{email}' on Campaign Monitor. {resubscribeMessage}");

                        subscriberListApi.Update(email, newEmail, subscriber.Name, subscriber.CustomFields, resubscribeThisUpdate,
                            subscriber.RestartSubscriptionBasedAutoresponders.HasValue &&
                            subscriber.RestartSubscriptionBasedAutoresponders.Value);

                        // The state to wait for is picked in this order: active if resubscribing,
                        // then unsubscribed, deleted or bounced from the record. Any other state
                        // skips the wait.
                        Func<SubscriberDetail, bool> state = null;
                        if (resubscribeThisUpdate)
                        {
                            state = s => s.IsActive();
                        }
                        else if (subscriber.IsUnsubscribed())
                        {
                            state = s => s.IsUnsubscribed();
                        }
                        else if (subscriber.IsDeleted())
                        {
                            state = s => s.IsDeleted();
                        }
                        else if (subscriber.IsBounced())
                        {
                            state = s => s.IsBounced();
                        }

                        if (state != null)
                        {
                            CheckSubscriberState(subscriberListApi, newEmail, GetSubscriber, state, out existingSubscriber);
                        }
                    }
                    else
                    {
                        log?.Debug($"No changes between the provided Subscriber in the data '{newEmail}' and the existing Subscriber on Campaign Monitor were detected so the record on Campaign Monitor was not updated.");
                    }
                }

                // State changes are applied only to a subscriber known to exist, whether it was
                // found at the start or confirmed by polling.
                if (existingSubscriber != null)
                {
                    if (subscriber.IsDeleted() && !existingSubscriber.IsDeleted())
                    {
                        // Unconfirmed subscribers are only warned about here; the delete call is
                        // not made for them.
                        if (existingSubscriber.IsUnconfirmed())
                        {
                            log?.Warning($"Unable to delete the Subscriber '{newEmail}' as they are currently unconfirmed.");
                        }
                        else
                        {
                            log?.Debug($"Marking the Subscriber '{newEmail}' as Deleted.");

                            UpdateStatus(subscriberListApi, newEmail, subscriberListApi.Delete, GetSubscriber, s => s.IsDeleted(), out existingSubscriber);
                        }
                    }

                    // forceResubscribe sends the unsubscribe even when the record itself is not
                    // unsubscribed, which restores the unsubscribed state after the forced
                    // resubscribe.
                    if ((subscriber.IsUnsubscribed() && !existingSubscriber.IsUnsubscribed()) || forceResubscribe)
                    {
                        if (existingSubscriber.IsUnconfirmed())
                        {
                            log?.Warning($"Unable to unsubscribe the Subscriber '{newEmail}' as they are currently unconfirmed.");
                        }
                        else
                        {
                            log?.Debug($"Marking the Subscriber '{newEmail}' as Unsubscribed.");

                            UpdateStatus(subscriberListApi, newEmail, s => subscriberListApi.Unsubscribe(s), GetSubscriber, s => s.IsUnsubscribed(), out existingSubscriber);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogError(subscriber, ex, log);
                return false;
            }
        }

        /// <summary>
        /// Polls Get until the predicate matches and returns whether it did; the last detail
        /// fetched, or null, is passed out. With the defaults there are up to 11 polls with waits
        /// of 100, 200, 400 ms and so on, about 205 seconds in total when nothing matches.
        /// </summary>
        private bool CheckSubscriberState(Subscriber subscriberListApi, string trimmedEmailAddress, Func<Subscriber, string, SubscriberDetail> getSubscriber, Func<SubscriberDetail, bool> checkSubscriberState, out SubscriberDetail subscriberDetail)
        {
            var clientOutsideSLA = false;

            var waitGetTimeout = _initialWaitGetTimeout;
            subscriberDetail = null;
            var retryAttempt = 0;

            do
            {
                subscriberDetail = getSubscriber(subscriberListApi, trimmedEmailAddress);

                if (subscriberDetail != null)
                {
                    clientOutsideSLA = checkSubscriberState(subscriberDetail);

                    if (clientOutsideSLA)
                    {
                        break;
                    }
                }

                // The wait happens only after a poll that did not match, because a match breaks
                // out above.
                System.Threading.Thread.Sleep(waitGetTimeout);
                waitGetTimeout *= 2;

                if (clientOutsideSLA)
                {
                    break;
                }
            } while (retryAttempt++ < _maxGetRetryAttempts);

            return clientOutsideSLA;
        }

        /// <summary>
        /// Calls the state-changing action and then polls for the expected state, for at most three
        /// attempts. If the attempts run out without an exception and without a match, it returns
        /// with the last detail polled.
        /// </summary>
        private void UpdateStatus(Subscriber subscriberListApi, string trimmedEmailAddress, Action<string> updateSubscriberState, Func<Subscriber, string, SubscriberDetail> getSubscriber, Func<SubscriberDetail, bool> checkSubscriberState, out SubscriberDetail subscriberDetail)
        {
            subscriberDetail = null;
            var clientOutsideSLA = false;
            var updateStateAttempt = 0;

            while (!clientOutsideSLA && updateStateAttempt++ < _maxStateUpdateRetryAttempts)
            {
                try
                {
                    updateSubscriberState(trimmedEmailAddress);
                    clientOutsideSLA = CheckSubscriberState(subscriberListApi, trimmedEmailAddress, getSubscriber, checkSubscriberState, out subscriberDetail);
                }
                catch (Exception ex)
                {
                    // Hack to re-attempt Delete on Subscriber if first attempt fails due to Subscriber not yet being cached on Campaign Monitor server.
                    if (ex.Message.Contains("Subscriber not in list or has already been removed."))
                    {
                        // This particular error is treated as possibly delayed server state, so
                        // the state is polled anyway instead of failing right away.
                        clientOutsideSLA = CheckSubscriberState(subscriberListApi, trimmedEmailAddress, getSubscriber, checkSubscriberState, out subscriberDetail);
                    }
                    else
                    {
                        throw;
                    }

                    // On the last attempt, a failure that still does not match rethrows the
                    // original exception to ProcessSubscriber, which marks the record failed.
                    if (!clientOutsideSLA && updateStateAttempt >= _maxStateUpdateRetryAttempts)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from Get is turned into null, so callers treat a lookup error the same as
        /// "no such subscriber".
        /// </summary>
        private SubscriberDetail GetSubscriber(Subscriber subscriberApi, string emailAddress)
        {
            try
            {
                return subscriberApi.Get(emailAddress);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the Messages list on first use, then adds the exception text as an error
        /// message. Because failed records are serialized with their Messages, the reason appears
        /// in the fail file.
        /// </summary>
        private void LogError(QuaberiaSubscriberDetail quaberiaSubscriberDetail, Exception ex, ILog log)
        {
            if (quaberiaSubscriberDetail.Messages == null)
            {
                quaberiaSubscriberDetail.Messages = new List<Message>();
            }

            quaberiaSubscriberDetail.Messages.Add(new Message { Type = Message.MessageType.Error, Description = ex.Message });

            log?.Error(ex);
        }
    }
}
