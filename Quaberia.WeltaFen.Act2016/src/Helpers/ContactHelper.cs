/*
 * Moves contact data between the Act framework and the integration's Objects.Contact model, and
 * keeps the Truth mapping between external Ids and Act contact IDs in step for the active
 * workflow. ProcessQuaberiaContact handles import: it resolves the Act contact through the
 * mapping, then through a company-and-email lookup, and creates one if allowed. It then writes
 * fields, custom fields, activities through AddActivity, and group membership, and records the
 * mapping. ProcessActContact and the GetContact overload that takes a Contact build an
 * Objects.Contact from an Act contact. Per-item failures become logged warnings and entries in the
 * contact's Errors instead of stopping the whole record.
 */
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using System;
using WeltaFen.Act2016.Extensions;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using static Quaberia.Core.RunTime;

namespace WeltaFen.Act2016.Helpers
{
    public static class ContactHelper
    {
        /// <summary>
        /// Imports one contact into Act. It returns the matched or created contact through
        /// actContact and reports in isNewContact whether it was created here. When no contact is
        /// found and shouldCreate is false, it returns early with actContact null and nothing
        /// written. It also rewrites quaberiaContact.UniqueId to the Act ID, fills null name parts
        /// from Act, and can prepend a follow-up activity to its Activities.
        /// </summary>
        public static void ProcessQuaberiaContact(Objects.Contact quaberiaContact, ActFramework framework, ref Contact actContact, out bool isNewContact, bool createFollowUpActivity = false, bool shouldCreate = true)
        {
            // Whatever the caller passed in through the ref parameter is discarded, so a contact
            // can only be reached through the lookups below.
            actContact = null;

            // At least one identifier is required. With both empty there is nothing to resolve a
            // mapping from, so the whole import of this contact fails.
            if (String.IsNullOrEmpty(quaberiaContact.Id) && String.IsNullOrEmpty(quaberiaContact.UniqueId))
            {
                throw new Exception(string.Format("Contact Id and UniqueId cannot be null: {0}", quaberiaContact.FullName));
            }

            #region Get existing contact
            
            // With no UniqueId, the Act ID is taken from the existing contact mapping for this
            // external Id. With a UniqueId supplied, a missing mapping is created from it, so
            // later steps and runs can find it.
            if (string.IsNullOrEmpty(quaberiaContact.UniqueId))
            {
                quaberiaContact.UniqueId = Truth.GetInternalId(quaberiaContact, quaberiaContact.Id, ActiveWorkflow.Id);
            }
            else
            {
                // New method for backwards compatability with actual task Id's
                string execCode = Truth.GetInternalId(quaberiaContact, quaberiaContact.Id, ActiveWorkflow.Id);
                if (String.IsNullOrEmpty(execCode))
                {
                    Truth.InsertRecord(quaberiaContact, quaberiaContact.UniqueId, quaberiaContact.Id, ActiveWorkflow.Id);
                }
            }
            
            // When the contact mapping gives nothing, the Id may have been mapped as a customer
            // instead. The customer mapping is moved over to a contact mapping only when that Act
            // ID really holds a contact.
            if (string.IsNullOrEmpty(quaberiaContact.UniqueId))
            {
                quaberiaContact.UniqueId = Truth.GetInternalId(new Objects.Customer(), quaberiaContact.Id, ActiveWorkflow.Id);
                // Only delete the parent customer if a child contact exists. Otherwise, we're clobbering the customer
                // which up until now turned out to be problematic
                if (!string.IsNullOrEmpty(quaberiaContact.UniqueId) && GetContact(quaberiaContact.UniqueId, framework) != null)
                {
                    // Customer has been found but contact not, something is probably working incorrectly. Delete customer...
                    Truth.DeleteWithExternalId(new Objects.Customer(), quaberiaContact.Id, ActiveWorkflow.Id);

                    // And map contact...
                    Truth.InsertRecord(quaberiaContact, quaberiaContact.UniqueId, quaberiaContact.Id, ActiveWorkflow.Id);
                }
            }

            // isNewContact is only set true by the creation step below, so every early return
            // reports false.
            isNewContact = false;
            // GetContact returns null for an empty or non-GUID value, or for an ID Act no longer
            // holds, and any of these falls through to the fallback search.
            if (!string.IsNullOrEmpty(quaberiaContact.UniqueId))
            {
                actContact = GetContact(quaberiaContact.UniqueId, framework);
            }

            if (actContact == null)
            {
                // The mapping points at nothing usable, so it is removed before a replacement is
                // looked for or created.
                Truth.DeleteWithInternalId(quaberiaContact, quaberiaContact.UniqueId, ActiveWorkflow.Id);

                // The fallback match needs both company and email to be non-blank. A contact
                // carrying only one of them skips straight to creation.
                if (!string.IsNullOrWhiteSpace(quaberiaContact.Company) && !string.IsNullOrWhiteSpace(quaberiaContact.Email))
                {
                    CriteriaColumn companyName = framework.Lookups.GetCriteriaColumn("TBL_CONTACT.COMPANYNAME", true);
                    CriteriaColumn businessEmailColumn = framework.Lookups.GetCriteriaColumn("TBL_CONTACT.BUSINESS_EMAIL", true);

                    // Both criteria use And with equality, so a candidate must match company name
                    // and business email together.
                    Criteria[] criteria = new Criteria[]
                    {
                        new Criteria(Act.Framework.Lookups.LogicalOperator.And, 0, 0, companyName, OperatorEnum.Equals, quaberiaContact.Company),
                        new Criteria(Act.Framework.Lookups.LogicalOperator.And, 0, 0, businessEmailColumn, OperatorEnum.Equals, quaberiaContact.Email),
                    };

                    ContactListHandle contactHandle = framework.Lookups.LookupContactsReplace(criteria, true, false);

                    var foundContacts = contactHandle.GetContacts(null);
                    // When several Act contacts share the company and email, the first one
                    // returned is used and mapped, and the others are left untouched.
                    if (foundContacts.Count > 0)
                    {
                        actContact = foundContacts[0];
                        Truth.UpsertWithInternalId(quaberiaContact, actContact.ID.ToString(), quaberiaContact.Id, ActiveWorkflow.Id);
                    }
                }
            }

            // Reached when neither the mapping nor the company-and-email search found a contact.
            if (actContact == null)
            {
                if (shouldCreate)
                {
                    actContact = framework.Contacts.CreateContact();
                    // The empty contact is saved straight away, before any field is set, and the
                    // fields are saved by the second Update further down.
                    actContact.Update();

                    isNewContact = true;
                }
                else
                {
                    // Returning here leaves actContact null and isNewContact false, and no mapping
                    // is written for this contact.
                    return;
                }
            }

            // Only null name parts take the value already in Act, so a name sent as an empty
            // string still overwrites the stored value. For a new contact these reads come from
            // the blank record just created.
            quaberiaContact.Title = quaberiaContact.Title ?? actContact.GetString(framework, "TBL_CONTACT.NAMEPREFIX");
            quaberiaContact.Forename = quaberiaContact.Forename ?? actContact.GetString(framework, "TBL_CONTACT.FIRSTNAME");
            quaberiaContact.Middlename = quaberiaContact.Middlename ?? actContact.GetString(framework, "TBL_CONTACT.MIDDLENAME");
            quaberiaContact.Surname = quaberiaContact.Surname ?? actContact.GetString(framework, "TBL_CONTACT.LASTNAME");
            quaberiaContact.Suffix = quaberiaContact.Suffix ?? actContact.GetString(framework, "TBL_CONTACT.NAMESUFFIX");

            #region Set Contact Fields
            
            // The standard fields are written straight from the incoming contact in a fixed order.
            // A single Update further down saves them all together with the custom fields.
            actContact.SetField(framework, "TBL_CONTACT.FULLNAME", quaberiaContact.FullName);
            actContact.SetField(framework, "TBL_CONTACT.COMPANYNAME", quaberiaContact.Company);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_LINE1", quaberiaContact.Address1);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_LINE2", quaberiaContact.Address2);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_LINE3", quaberiaContact.Address3);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_CITY", quaberiaContact.Town);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_STATE", quaberiaContact.County);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_POSTALCODE", quaberiaContact.Postcode);
            // The country is sent as a code and stored in Act as a name, the reverse of
            // CountryHelper.NameToCode used on export.
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_COUNTRYNAME", quaberiaContact.Country != null ? CountryHelper.CodeToName(quaberiaContact.Country) : null);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_PHONE", quaberiaContact.Telephone);
            actContact.SetField(framework, "TBL_CONTACT.MOBILE_PHONE", quaberiaContact.Mobile);
            actContact.SetField(framework, "TBL_CONTACT.FAX_PHONE", quaberiaContact.Fax);
            actContact.SetField(framework, "TBL_CONTACT.LASTRESULTS", quaberiaContact.LastResults);
            actContact.SetField(framework, "TBL_CONTACT.REFERREDBY", quaberiaContact.ReferredBy);
            // A birthdate earlier than 1 Jan 1900, for example DateTime.MinValue, is not written,
            // so the Act birthdate keeps its current value. The problem is reported as a warning
            // on the contact instead of failing the import.
            if (quaberiaContact.Birthdate < new DateTime(1900, 1, 1, 0, 0, 0))
            {
                string warningMessage = $"The Birthday date provided for the contact with Id '{quaberiaContact.Id}' is not valid, the date must fall on or after 01/01/1900";
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning(warningMessage);
                }
                quaberiaContact.Errors.Add(new Objects.Error("Import Warning", warningMessage));
            }
            else
            {
                actContact.SetField(framework, "TBL_CONTACT.BIRTHDATE", quaberiaContact.Birthdate);
            }

            actContact.SetField(framework, "TBL_CONTACT.SPOUSENAME", quaberiaContact.Spouse);
            actContact.SetField(framework, "TBL_CONTACT.CATEGORY", quaberiaContact.Status);
            actContact.SetField(framework, "TBL_CONTACT.BUSINESS_EMAIL", quaberiaContact.Email);
            actContact.SetField(framework, "TBL_CONTACT.CONTACTWEBADDRESS", quaberiaContact.Website);

            #endregion

            #region Custom Fields

            if (quaberiaContact.CustomFields != null)
            {
                // Each custom field has its own try block, so one field name Act rejects only adds
                // a warning and the remaining fields are still set.
                foreach (Objects.CustomField customField in quaberiaContact.CustomFields)
                {
                    try
                    {
                        actContact.SetField(framework, customField.Name, customField.Value, false, true);
                    }
                    catch (Exception)
                    {
                        string warningMessage = $"Unable to import contact custom field: {customField.Name} with value {customField.Value}";
                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Warning(warningMessage);
                        }
                        quaberiaContact.Errors.Add(new Objects.Error("Import Warning", warningMessage));
                    }
                }
            }

            #endregion

            // Saves every field change made above in one call. Only after this does the mapping
            // below get written.
            actContact.Update();

            // From here on UniqueId holds the ID of the contact actually saved, which may differ
            // from the incoming value when the company-and-email search or creation picked the
            // record.
            quaberiaContact.UniqueId = actContact.ID.ToString();

            // create or update mapping
            if (isNewContact)
            {
                // A contact created here has no mapping yet, so a record is inserted. For a
                // contact that was found, the existing mapping is pointed at this Act ID.
                Truth.InsertRecord(quaberiaContact, quaberiaContact.UniqueId, quaberiaContact.Id, ActiveWorkflow.Id);
            }
            else
            {
                Truth.UpdateInternalId(quaberiaContact, quaberiaContact.UniqueId, quaberiaContact.Id, ActiveWorkflow.Id);
            }

            #region follow-up activity

            // Add follow-up activity if required
            if (createFollowUpActivity && isNewContact)
            {
                // Create follow-up activity
                Objects.Activity followUpActivity = new Objects.Activity()
                {
                    Name = "Follow-up",
                    Details = "Follow-up newly created contact.",
                    DueDate = DateTime.Now
                };
                // Ensures a collection exists so AddRange below always has something to copy, even
                // when the caller supplied no activities.
                if (quaberiaContact.Activities == null)
                {
                    quaberiaContact.Activities = new Objects.ActivityCollection();
                }
                // Builds a new collection so the follow-up activity comes first, ahead of the
                // caller's activities. Its DueDate is the current time, so the 1900 check in
                // AddActivity always passes for it.
                var activities = new Objects.ActivityCollection();
                activities.Add(followUpActivity);
                activities.AddRange(quaberiaContact.Activities);
                quaberiaContact.Activities = activities;
            }

            #endregion

            #region activities

            // Create activities
            if (quaberiaContact.Activities != null)
            {
                // Each activity is added on its own. A thrown error becomes a warning on the
                // contact, while a rejected due date is recorded by AddActivity on the activity's
                // own Errors instead.
                foreach (Objects.Activity activity in quaberiaContact.Activities)
                {
                    try
                    {
                        AddActivity(framework, actContact, activity);
                    }
                    catch (Exception ex)
                    {
                        string warningMessage = $"Unable to import activity with name: {activity.Name} - {ex.Message}";
                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Warning(warningMessage);
                        }
                        quaberiaContact.Errors.Add(new Objects.Error("Import Warning", warningMessage));
                    }
                }
            }

            #endregion

            #region groups

            // Assign groups
            if (quaberiaContact.Groups != null)
            {
                foreach (Objects.Group group in quaberiaContact.Groups)
                {
                    try
                    {
                        // A group name may match several Act groups, and the contact is appended
                        // to every one of them, with each group saved on its own.
                        var CRMGroups = GroupHelper.GetGroups(group.Name, framework);
                        if (CRMGroups != null && CRMGroups.Count > 0)
                        {
                            foreach (var CRMGroup in CRMGroups)
                            {
                                CRMGroup.AppendStaticContacts(framework.Contacts.GetContactAsContactList(actContact));
                                CRMGroup.Update();
                            }
                        }
                        else
                        {
                            // A name with no matching group adds no membership, and the import
                            // goes on with a warning.
                            string warningMessage = $"Unable to add contact to group with name: {group.Name} - Could not find a matching group";
                            if (RunTime.CanLog)
                            {
                                RunTime.ActiveWorkflow.Log.Warning(warningMessage);
                            }
                            quaberiaContact.Errors.Add(new Objects.Error("Import Warning", warningMessage));
                        }

                    }
                    catch (Exception ex)
                    {
                        string warningMessage = $"Unable to add contact to group with name: {group.Name} - {ex.Message}";

                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Warning(warningMessage);
                        }

                        quaberiaContact.Errors.Add(new Objects.Error("Import Warning", warningMessage));
                    }
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Builds an Objects.Contact from an Act contact for export, resolving its external Id
        /// through the mapping store and creating a mapping when none exists. Each listed custom
        /// field is read as well, and all notes on the contact are copied.
        /// </summary>
        public static Objects.Contact ProcessActContact(Contact actContact, ActFramework framework, string[] customFields)
        {
            // Return contact
            Objects.Contact quaberiaContact = new Objects.Contact();
            quaberiaContact.UniqueId = actContact.ID.ToString();
            // Looks up the external Id for this Act ID among contact mappings first.
            quaberiaContact.Id = Truth.GetExternalId(quaberiaContact, quaberiaContact.UniqueId, ActiveWorkflow.Id);

            bool isNewContact = false;
            if (string.IsNullOrEmpty(quaberiaContact.Id))
            {
                // Falls back to a customer mapping for the same Act ID. When one is found it is
                // deleted and re-recorded below as a contact mapping under the same external Id.
                quaberiaContact.Id = Truth.GetExternalId(new Objects.Customer(), quaberiaContact.UniqueId, ActiveWorkflow.Id);
                if (!string.IsNullOrEmpty(quaberiaContact.Id))
                {
                    // Customer has been found but contact not, something is probably working incorrectly. Delete customer...
                    Truth.DeleteWithInternalId(new Objects.Customer(), quaberiaContact.UniqueId, ActiveWorkflow.Id);
                    isNewContact = true;
                }
            }

            // Inserts a contact mapping when the Act ID had no contact mapping. Id is still empty
            // here unless a customer mapping supplied it.
            if (string.IsNullOrEmpty(quaberiaContact.Id) || isNewContact)
            {
                // And map contact...
                Truth.InsertRecord(quaberiaContact, quaberiaContact.UniqueId, quaberiaContact.Id, ActiveWorkflow.Id);
            }
            // Unlike the import path, every value here is taken from Act as it is, with no
            // merging.
            quaberiaContact.Title = actContact.GetString(framework, "TBL_CONTACT.NAMEPREFIX");
            quaberiaContact.Forename = actContact.GetString(framework, "TBL_CONTACT.FIRSTNAME");
            quaberiaContact.Middlename = actContact.GetString(framework, "TBL_CONTACT.MIDDLENAME");
            quaberiaContact.Surname = actContact.GetString(framework, "TBL_CONTACT.LASTNAME");
            quaberiaContact.Company = actContact.GetString(framework, "TBL_CONTACT.COMPANYNAME");

            quaberiaContact.Address1 = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_LINE1");
            quaberiaContact.Address2 = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_LINE2");
            quaberiaContact.Address3 = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_LINE3");
            quaberiaContact.Town = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_CITY");
            quaberiaContact.County = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_STATE");
            quaberiaContact.Postcode = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_POSTALCODE");
            // Stored country names are turned back into codes, matching the CodeToName conversion
            // used on import.
            quaberiaContact.Country = CountryHelper.NameToCode(actContact.GetString(framework, "TBL_CONTACT.BUSINESS_COUNTRYNAME"));
            quaberiaContact.Telephone = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_PHONE");
            quaberiaContact.Mobile = actContact.GetString(framework, "TBL_CONTACT.MOBILE_PHONE");
            quaberiaContact.Fax = actContact.GetString(framework, "TBL_CONTACT.FAX_PHONE");
            quaberiaContact.LastResults = actContact.GetString(framework, "TBL_CONTACT.LASTRESULTS");
            quaberiaContact.ReferredBy = actContact.GetString(framework, "TBL_CONTACT.REFERREDBY");
            quaberiaContact.Birthdate = actContact.GetDateTime(framework, "TBL_CONTACT.BIRTHDATE");
            quaberiaContact.Spouse = actContact.GetString(framework, "TBL_CONTACT.SPOUSENAME");
            quaberiaContact.Status = actContact.GetString(framework, "TBL_CONTACT.CATEGORY");
            quaberiaContact.Email = actContact.GetString(framework, "TBL_CONTACT.BUSINESS_EMAIL");
            quaberiaContact.Website = actContact.GetString(framework, "TBL_CONTACT.CONTACTWEBADDRESS");
            // Custom fields that read as null are skipped. A field that throws adds an "Export
            // Error" entry and the loop carries on with the next name.
            foreach (string customFieldName in customFields)
            {
                try
                {
                    object value = actContact.GetField(framework, customFieldName, false, true);
                    if (value != null)
                    {
                        quaberiaContact.CustomFields.Add(new Objects.CustomField(customFieldName, value.ToString()));
                    }
                }
                catch (Exception)
                {
                    string warningMessage = $"Unable to export contact custom field: {customFieldName}";

                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Warning(warningMessage);
                    }

                    quaberiaContact.Errors.Add(new Objects.Error("Export Error", warningMessage));
                }
            }
            // Passing null with the contact fetches the notes for that contact, and only each
            // note's text is carried over.
            var apiNotes = framework.Notes.GetNotes(null, actContact);

            foreach (var item in apiNotes)
            {
                quaberiaContact.Notes.Add(new Objects.Note(item.NoteText));
            }

            return quaberiaContact;
        }

        /// <summary>
        /// Builds an Objects.Contact from an Act contact using the ContactFields indexer, without
        /// touching the mapping store, so Id stays unset. Title is read from the salutation field
        /// rather than the name prefix, and no middle name or suffix is read.
        /// </summary>
        public static Objects.Contact GetContact(Contact actContact, ActFramework framework, string[] customFields)
        {
            Objects.Contact quaberiaContact = new Objects.Contact();
            quaberiaContact.UniqueId = actContact.ID.ToString();

            // Convert.ToString turns a null field value into an empty string, so unset text fields
            // come back as "" here instead of null.
            quaberiaContact.Title = Convert.ToString(actContact.ContactFields["TBL_CONTACT.SALUTATION", true]);
            quaberiaContact.Forename = actContact.FirstName;
            quaberiaContact.Surname = actContact.LastName;
            quaberiaContact.Company = actContact.Company;

            quaberiaContact.Address1 = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE1", true]);
            quaberiaContact.Address2 = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE2", true]);
            quaberiaContact.Address3 = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE3", true]);
            quaberiaContact.Town = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_CITY", true]);
            quaberiaContact.County = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_STATE", true]);

            string countryName = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_COUNTRYNAME", true]);
            quaberiaContact.Country = CountryHelper.NameToCode(countryName);

            quaberiaContact.Postcode = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_POSTALCODE", true]);
            quaberiaContact.Telephone = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_PHONE", true]);
            quaberiaContact.Email = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_EMAIL", true]);
            quaberiaContact.Mobile = Convert.ToString(actContact.ContactFields["TBL_CONTACT.MOBILE_PHONE", true]);
            quaberiaContact.Fax = Convert.ToString(actContact.ContactFields["TBL_CONTACT.FAX_PHONE", true]);
            quaberiaContact.LastResults = Convert.ToString(actContact.ContactFields["TBL_CONTACT.LASTRESULTS", true]);
            quaberiaContact.ReferredBy = Convert.ToString(actContact.ContactFields["TBL_CONTACT.REFERREDBY", true]);
            // Convert.ToDateTime on a null field value gives DateTime.MinValue, which the import
            // path would later reject as earlier than 1900.
            quaberiaContact.Birthdate = Convert.ToDateTime(actContact.ContactFields["TBL_CONTACT.BIRTHDATE", true]);
            quaberiaContact.Spouse = Convert.ToString(actContact.ContactFields["TBL_CONTACT.SPOUSENAME", true]);
            quaberiaContact.Status = Convert.ToString(actContact.ContactFields["TBL_CONTACT.CATEGORY", true]);
            quaberiaContact.Website = Convert.ToString(actContact.ContactFields["TBL_CONTACT.CONTACTWEBADDRESS", true]);

            foreach (string fieldName in customFields)
            {
                // Empty names are skipped without a warning.
                if (!string.IsNullOrEmpty(fieldName))
                {
                    try
                    {
                        // Defaults to treating the given name as a column name. It is replaced
                        // below when a field's display name matches exactly. For example, a
                        // display name "Region" stored in column "CUST_REGION" becomes
                        // "TBL_CONTACT.CUST_REGION".
                        string actFieldName = $"TBL_CONTACT.{fieldName}";

                        // The descriptor list is fetched again for every custom field requested.
                        ContactFieldDescriptorList contactFields = framework.Contacts.GetContactFieldDescriptors();

                        foreach (ContactFieldDescriptor item in contactFields)
                        {
                            // The comparison is an exact, case-sensitive string match, and the
                            // first matching descriptor wins.
                            if (item.DisplayName.ToString() == fieldName)
                            {
                                actFieldName = $"TBL_CONTACT.{item.ColumnName}";
                                break;
                            }
                        }

                        string value = Convert.ToString(actContact.ContactFields[actFieldName, true]);
                        quaberiaContact.CustomFields.Add(new Objects.CustomField(fieldName, value));
                    }
                    catch (Exception)
                    {
                        // Failures here are only logged and are not added to the contact's Errors,
                        // unlike in ProcessActContact.
                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Warning($"Unable to export contact custom field: {fieldName}");
                        }
                    }
                }
            }

            var notes = framework.Notes.GetNotes(null, actContact);
            foreach (var note in notes)
            {
                quaberiaContact.Notes.Add(new Objects.Note(note.NoteText));
            }

            return quaberiaContact;
        }

        /// <summary>
        /// Looks up one Act contact by its ID in text form. It returns null when the text is empty,
        /// is not a GUID, or matches no contact.
        /// </summary>
        public static Contact GetContact(string guid, ActFramework eng)
        {
            Contact actContact = null;
            Guid id = Guid.Empty;

            if (!string.IsNullOrEmpty(guid) && Guid.TryParse(guid, out id))
            {
                // Contact exists
                Guid[] list = new Guid[1];
                list[0] = id;
                // The ID lookup takes an array, so the single ID is wrapped in a one-element
                // array, and at most the first result is used.
                ContactList contacts = eng.Contacts.GetContactsByID(null, list);
                if (contacts.Count > 0)
                {
                    actContact = contacts[0];
                }
            }

            return actContact;
        }

        /// <summary>
        /// Removes a contact only when the caller reports it as newly created, such as the
        /// isNewContact value given by ProcessQuaberiaContact. Contacts that already existed are
        /// never deleted through this path.
        /// </summary>
        public static void DeleteContact(ActFramework framework, Contact actContact, bool isNewContact)
        {
            if (isNewContact && actContact != null)
            {
                // Unsaved changes on the contact are discarded before the delete is attempted.
                actContact.Cancel();

                try
                {
                    // A failed delete is swallowed, so the caller gets no sign of whether the
                    // contact is gone.
                    framework.Contacts.DeleteContact(actContact);
                }
                catch
                {
                    // We probably have an incorrect relationship from the contact.
                }
            }
        }

        /// <summary>
        /// Creates one Act activity linked to the given contact. It skips the activity, with a
        /// warning on the activity itself, when the due date is before 1 Jan 1900.
        /// </summary>
        public static void AddActivity(ActFramework framework, Contact contact, Objects.Activity activity)
        {
            Act.Framework.Activities.ActivityTemplate actActivity = null;

            // Check if date is valid
            if (activity.DueDate < new DateTime(1900, 1, 1, 0, 0, 0))
            {
                string warningMessage = $"The DueDate provided for the activity with name '{activity.Name}' on Contact with name '{contact.FullName}' was not valid, the date must fall on or after 01/01/1900. The activity will not be imported";
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning(warningMessage);
                }
                activity.Errors.Add(new Objects.Error("Import Warning", warningMessage));
                return;
            }

            // Create activity
            switch (activity.Type)
            {
                case Objects.ActivityType.ToDo:
                    actActivity = framework.Activities.CreateActivity(StandardActivityType.Note);
                    break;
                case Objects.ActivityType.Call:
                    actActivity = framework.Activities.CreateActivity(StandardActivityType.PhoneCall);
                    break;
                case Objects.ActivityType.Meeting:
                    actActivity = framework.Activities.CreateActivity(StandardActivityType.Appointment);
                    break;
            }

            if (actActivity != null)
            {
                actActivity.ActivityContacts.Add(contact);
                actActivity.Regarding = activity.Name;
                actActivity.Details = activity.Details;

                // Start and end are both set to the due date, so the activity has zero length.
                actActivity.StartTime = actActivity.EndTime = activity.DueDate;

                // Saves the activity with its contact link, subject and details in one call.
                actActivity.Update();

                actActivity = null;
            }
        }
    }
}
