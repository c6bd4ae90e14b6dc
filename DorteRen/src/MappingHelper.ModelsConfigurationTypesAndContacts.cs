/*
 * Converts objects in both directions between the service types from the ConfigurationApiService
 * and ContactApiService namespaces and the matching classes in the Models namespace. Each type has
 * a GetApi... method (local to service) and a GetLocal... method (service to local). Every method
 * returns null for null input; otherwise it creates a new target object, copies the properties one
 * by one, and passes nested objects to the mapping method for their type. Configuration types nest
 * down through questions to possible responses, and contacts nest into addresses, company address
 * info and communication items. Enum properties cross over by member name through GetEnumValue,
 * and lists are rebuilt element by element in source order. None of these methods reads or writes
 * a field of the class, so they can be called in any order and repeatedly with the same input.
 */
namespace DorteRen
{
    using ConfigurationApiService;
    using ContactApiService;
    using System.Collections.Generic;

    /// <summary>
    /// Provides the helper functionality for mapping to and from WCF model to the regular models in DorteRen
    /// </summary>
    internal partial class MappingHelper
    {
        #region CONFIGURATION MAPPING

        /// <summary>
        /// Returns WCF class ConfigurationTypeFindResult from local object ConfigurationTypeFindResult
        /// </summary>
        /// <param name="configurationTypeFindResult">Local object ConfigurationTypeFindResult</param>
        /// <param name="api2ConfigurationTypeFindResult">NOT NEEDED</param>
        /// <returns>WCF class ConfigurationTypeFindResult</returns>
        internal ConfigurationTypeFindResult GetApiConfigurationTypeFindResult(Models.ConfigurationTypeFindResult configurationTypeFindResult, ConfigurationTypeFindResult api2ConfigurationTypeFindResult)
        {
            // Null input gives null output, as in every mapper here. This is also how a null entry
            // inside a source list ends up as a null entry in the target list when a collection
            // loop calls a mapper.
            if (configurationTypeFindResult == null)
            {
                return null;
            }

            // The result is always an object created here, so callers must keep the return value
            // instead of relying on any object they passed in. Only these four properties are
            // copied. Every other property of the target keeps whatever value its constructor
            // gives it.
            ConfigurationTypeFindResult apiConfigurationTypeFindResult = new ConfigurationTypeFindResult();
            apiConfigurationTypeFindResult.Id = configurationTypeFindResult.Id;
            apiConfigurationTypeFindResult.Name = configurationTypeFindResult.Name;
            apiConfigurationTypeFindResult.InactiveFlag = configurationTypeFindResult.InactiveFlag;
            apiConfigurationTypeFindResult.SystemFlag = configurationTypeFindResult.SystemFlag;

            return apiConfigurationTypeFindResult;
        }

        /// <summary>
        /// Returns local object ConfigurationTypeFindResult from WCF class ConfigurationTypeFindResult
        /// </summary>
        /// <param name="configurationTypeFindResult">WCF class ConfigurationTypeFindResult</param>
        /// <returns>Returns local object ConfigurationTypeFindResult</returns>
        internal Models.ConfigurationTypeFindResult GetLocalConfigurationTypeFindResult(ConfigurationTypeFindResult configurationTypeFindResult)
        {
            // This mirrors the API mapping above and copies the same four properties. A round trip
            // from local to API and back yields a different instance with equal Id, Name,
            // InactiveFlag and SystemFlag values.
            if (configurationTypeFindResult == null)
            {
                return null;
            }

            Models.ConfigurationTypeFindResult localConfigurationTypeFindResult = new Models.ConfigurationTypeFindResult();
            localConfigurationTypeFindResult.Id = configurationTypeFindResult.Id;
            localConfigurationTypeFindResult.Name = configurationTypeFindResult.Name;
            localConfigurationTypeFindResult.InactiveFlag = configurationTypeFindResult.InactiveFlag;
            localConfigurationTypeFindResult.SystemFlag = configurationTypeFindResult.SystemFlag;

            return localConfigurationTypeFindResult;
        }

        /// <summary>
        /// Returns WCF class ConfigurationType from local object ConfigurationType
        /// </summary>
        /// <param name="configurationType">Local object ConfigurationType</param>
        /// <param name="api2ConfigurationType">NOT NEEDED</param>
        /// <returns>WCF class ConfigurationType</returns>
        internal ConfigurationType GetApiConfigurationType(Models.ConfigurationType configurationType, ConfigurationType api2ConfigurationType)
        {
            // Null input returns null before anything is allocated, so a null configuration type
            // never produces an empty shell object.
            if (configurationType == null)
            {
                return null;
            }

            // Five scalar properties are copied, which is UpdatedBy plus the four that the
            // find-result mapping also copies. Questions are handled separately below because each
            // one needs its own conversion.
            ConfigurationType apiConfigurationType = new ConfigurationType();
            apiConfigurationType.Id = configurationType.Id;
            apiConfigurationType.Name = configurationType.Name;
            apiConfigurationType.InactiveFlag = configurationType.InactiveFlag;
            apiConfigurationType.UpdatedBy = configurationType.UpdatedBy;
            apiConfigurationType.SystemFlag = configurationType.SystemFlag;

            // A null list and an empty list are treated the same way: the target property is not
            // assigned at all. For example, a type with 3 questions that each have 2 responses
            // produces 10 new objects in one call: 1 configuration type, 3 questions and 6
            // responses.
            if (configurationType.ConfigurationTypeQuestions != null && configurationType.ConfigurationTypeQuestions.Count > 0)
            {

                // A new list is created on every call, so the result never shares a list with the
                // source. Adding to or removing from one list does not change the other.
                apiConfigurationType.ConfigurationTypeQuestions = new List<ConfigurationTypeQuestion>();
                foreach (Models.ConfigurationTypeQuestion configurationTypeQuestion in configurationType.ConfigurationTypeQuestions)
                {
                    // Each question goes through GetApiConfigurationTypeQuestion, which also maps
                    // that question's responses. Target order follows the order in which the
                    // source list is enumerated. The questions are not sorted by SequenceNumber,
                    // and a null question becomes a null entry.
                    apiConfigurationType.ConfigurationTypeQuestions.Add(GetApiConfigurationTypeQuestion(configurationTypeQuestion, new ConfigurationTypeQuestion()));
                }
            }

            return apiConfigurationType;
        }

        /// <summary>
        /// Returns local object ConfigurationType from WCF class ConfigurationType
        /// </summary>
        /// <param name="configurationType">WCF class ConfigurationType</param>
        /// <returns>Local object ConfigurationType</returns>
        internal Models.ConfigurationType GetLocalConfigurationType(ConfigurationType configurationType)
        {
            // This mirrors GetApiConfigurationType in the service-to-local direction. Null input
            // returns null.
            if (configurationType == null)
            {
                return null;
            }

            // The same five scalar properties as in the API direction are copied straight across,
            // with no conversion.
            Models.ConfigurationType localConfigurationType = new Models.ConfigurationType();
            localConfigurationType.Id = configurationType.Id;
            localConfigurationType.Name = configurationType.Name;
            localConfigurationType.InactiveFlag = configurationType.InactiveFlag;
            localConfigurationType.UpdatedBy = configurationType.UpdatedBy;
            localConfigurationType.SystemFlag = configurationType.SystemFlag;

            // An empty service list is treated like a null one, so the local property is left
            // unassigned rather than set to a new empty list.
            if (configurationType.ConfigurationTypeQuestions != null && configurationType.ConfigurationTypeQuestions.Count > 0)
            {

                // The local list is always new, so later changes to the service object's question
                // list do not reach the local object.
                localConfigurationType.ConfigurationTypeQuestions = new List<Models.ConfigurationTypeQuestion>();
                foreach (ConfigurationTypeQuestion configurationTypeQuestion in configurationType.ConfigurationTypeQuestions)
                {
                    // Each question is mapped by GetLocalConfigurationTypeQuestion, which also
                    // converts its enums and possible responses. Source order is preserved, and
                    // null entries come through as null.
                    localConfigurationType.ConfigurationTypeQuestions.Add(GetLocalConfigurationTypeQuestion(configurationTypeQuestion));
                }
            }

            return localConfigurationType;
        }


        /// <summary>
        /// Returns WCF class ConfigurationTypeQuestion from local object ConfigurationTypeQuestion
        /// </summary>
        /// <param name="configurationTypeQuestion">Local object ConfigurationTypeQuestion</param>
        /// <param name="api2ConfigurationTypeQuestion">NOT NEEDED</param>
        /// <returns>WCF class ConfigurationTypeQuestion</returns>
        internal ConfigurationTypeQuestion GetApiConfigurationTypeQuestion(Models.ConfigurationTypeQuestion configurationTypeQuestion, ConfigurationTypeQuestion api2ConfigurationTypeQuestion)
        {
            // Null input returns null. For non-null input, this method builds the question
            // together with all of its possible responses.
            if (configurationTypeQuestion == null)
            {
                return null;
            }

            ConfigurationTypeQuestion apiConfigurationTypeQuestion = new ConfigurationTypeQuestion();
            apiConfigurationTypeQuestion.Id = configurationTypeQuestion.Id;
            // The enum is converted by name. The local FieldType value's ToString() is passed to
            // GetEnumValue to get the FieldTypes member with that name, so the value carries over
            // only through matching member names. The numeric values of the two enums play no part
            // in this step.
            apiConfigurationTypeQuestion.FieldType = GetEnumValue<FieldTypes>(configurationTypeQuestion.FieldType.ToString());
            // EntryType uses the same by-name conversion, into the service's EntryTypes enum.
            apiConfigurationTypeQuestion.EntryType = GetEnumValue<EntryTypes>(configurationTypeQuestion.EntryType.ToString());
            // ConfigurationTypeId is copied from the question itself, not taken from the parent
            // type being mapped. A question keeps whatever parent id it carried, even if that
            // differs from the enclosing type's Id.
            apiConfigurationTypeQuestion.ConfigurationTypeId = configurationTypeQuestion.ConfigurationTypeId;
            // SequenceNumber is copied unchanged, and no range or uniqueness check happens here,
            // so duplicate or gapped sequence numbers pass through as they are.
            apiConfigurationTypeQuestion.SequenceNumber = configurationTypeQuestion.SequenceNumber;
            apiConfigurationTypeQuestion.Question = configurationTypeQuestion.Question;
            // NumberOfDecimals and the two flags are copied as plain values, with no validation
            // against the field type.
            apiConfigurationTypeQuestion.NumberOfDecimals = configurationTypeQuestion.NumberOfDecimals;
            apiConfigurationTypeQuestion.RequiredFlag = configurationTypeQuestion.RequiredFlag;
            apiConfigurationTypeQuestion.InactiveFlag = configurationTypeQuestion.InactiveFlag;

            // The responses list is assigned only when the source has at least one response. A
            // question with zero responses leaves the property at its constructor value.
            if (configurationTypeQuestion.PossibleResponses != null && configurationTypeQuestion.PossibleResponses.Count > 0)
            {

                // A fresh list keeps the result independent of the source question's list.
                apiConfigurationTypeQuestion.PossibleResponses = new List<PossibleResponse>();
                foreach (Models.PossibleResponse possibleResponse in configurationTypeQuestion.PossibleResponses)
                {
                    // Each response is mapped in source order by GetApiPossibleResponse. A null
                    // response entry stays null at the same position, so [r1, null, r2] becomes
                    // [mapped r1, null, mapped r2].
                    apiConfigurationTypeQuestion.PossibleResponses.Add(GetApiPossibleResponse(possibleResponse, new PossibleResponse()));
                }
            }

            return apiConfigurationTypeQuestion;
        }

        /// <summary>
        /// Returns local object ConfigurationTypeQuestion from WCF class ConfigurationTypeQuestion
        /// </summary>
        /// <param name="configurationTypeQuestion">WCF class ConfigurationTypeQuestion</param>
        /// <returns>Local object ConfigurationTypeQuestion</returns>
        internal Models.ConfigurationTypeQuestion GetLocalConfigurationTypeQuestion(ConfigurationTypeQuestion configurationTypeQuestion)
        {
            // This is the service-to-local counterpart of GetApiConfigurationTypeQuestion. Null
            // input returns null.
            if (configurationTypeQuestion == null)
            {
                return null;
            }

            Models.ConfigurationTypeQuestion localConfigurationTypeQuestion = new Models.ConfigurationTypeQuestion();
            localConfigurationTypeQuestion.Id = configurationTypeQuestion.Id;
            // FieldType goes by name: the service value's ToString() is resolved against
            // Models.FieldTypes through GetEnumValue.
            localConfigurationTypeQuestion.FieldType = GetEnumValue<Models.FieldTypes>(configurationTypeQuestion.FieldType.ToString());
            // EntryType is resolved by name against Models.EntryTypes in the same way.
            localConfigurationTypeQuestion.EntryType = GetEnumValue<Models.EntryTypes>(configurationTypeQuestion.EntryType.ToString());
            // The parent id and the remaining scalars are copied unchanged. Nothing here checks
            // that they agree with the enclosing configuration type.
            localConfigurationTypeQuestion.ConfigurationTypeId = configurationTypeQuestion.ConfigurationTypeId;
            localConfigurationTypeQuestion.SequenceNumber = configurationTypeQuestion.SequenceNumber;
            localConfigurationTypeQuestion.Question = configurationTypeQuestion.Question;
            localConfigurationTypeQuestion.NumberOfDecimals = configurationTypeQuestion.NumberOfDecimals;
            localConfigurationTypeQuestion.RequiredFlag = configurationTypeQuestion.RequiredFlag;
            localConfigurationTypeQuestion.InactiveFlag = configurationTypeQuestion.InactiveFlag;

            // A null or empty response list leaves the local property unassigned. Only a list with
            // at least one element is rebuilt.
            if (configurationTypeQuestion.PossibleResponses != null && configurationTypeQuestion.PossibleResponses.Count > 0)
            {

                localConfigurationTypeQuestion.PossibleResponses = new List<Models.PossibleResponse>();
                foreach (PossibleResponse possibleResponse in configurationTypeQuestion.PossibleResponses)
                {
                    // Responses are converted one at a time in source order, and null entries come
                    // through as null.
                    localConfigurationTypeQuestion.PossibleResponses.Add(GetLocalPossibleResponse(possibleResponse));
                }
            }

            return localConfigurationTypeQuestion;
        }


        /// <summary>
        /// Returns WCF class PossibleResponse from local object PossibleResponse
        /// </summary>
        /// <param name="possibleResponse">Local object PossibleResponse</param>
        /// <param name="api2PossibleResponse">NOT NEEDED</param>
        /// <returns>WCF class PossibleResponse</returns>
        internal PossibleResponse GetApiPossibleResponse(Models.PossibleResponse possibleResponse, PossibleResponse api2PossibleResponse)
        {
            // A possible response is a leaf with no nested objects, so mapping it is a direct copy
            // of four properties after the null check.
            if (possibleResponse == null)
            {
                return null;
            }

            PossibleResponse apiPossibleResponse = new PossibleResponse();
            apiPossibleResponse.Id = possibleResponse.Id;
            // ConfigurationTypeQuestionId is copied from the response itself, not set from the
            // question that owns it in the list.
            apiPossibleResponse.ConfigurationTypeQuestionId = possibleResponse.ConfigurationTypeQuestionId;
            apiPossibleResponse.Value = possibleResponse.Value;
            // DefaultFlag is copied per response. Nothing here ensures that at most one response
            // in a question has it set.
            apiPossibleResponse.DefaultFlag = possibleResponse.DefaultFlag;

            return apiPossibleResponse;
        }

        /// <summary>
        /// Returns local object PossibleResponse from WCF class PossibleResponse
        /// </summary>
        /// <param name="possibleResponse">WCF class PossibleResponse</param>
        /// <returns>Local object PossibleResponse</returns>
        internal Models.PossibleResponse GetLocalPossibleResponse(PossibleResponse possibleResponse)
        {
            // This mirrors GetApiPossibleResponse. Null input gives null, and the four properties
            // are copied unchanged.
            if (possibleResponse == null)
            {
                return null;
            }

            // A new local instance is always returned, so the service object can be discarded
            // after the call.
            Models.PossibleResponse localPossibleResponse = new Models.PossibleResponse();
            localPossibleResponse.Id = possibleResponse.Id;
            localPossibleResponse.ConfigurationTypeQuestionId = possibleResponse.ConfigurationTypeQuestionId;
            localPossibleResponse.Value = possibleResponse.Value;
            localPossibleResponse.DefaultFlag = possibleResponse.DefaultFlag;

            return localPossibleResponse;
        }

        #endregion

        #region CONTACT MAPPING
        /// <summary>
        /// Returns WCF Note from local object Note
        /// </summary>
        /// <param name="note">Local object Note</param>
        /// <param name="api2Note">NOT NEEDED</param>
        /// <returns>WCF class Note</returns>
        internal Note GetApiNote(Models.Note note, Note api2Note)
        {
            // Null input gives null. A note has no nested objects or lists, so all seven
            // properties are copied directly.
            if (note == null)
            {
                return null;
            }

            Note apiNote = new Note();
            apiNote.Id = note.Id;
            // NoteType is assigned directly rather than converted by name with GetEnumValue as
            // enum properties elsewhere are, so the two NoteType properties must be
            // assignment-compatible.
            apiNote.NoteType = note.NoteType;
            apiNote.NoteText = note.NoteText;
            apiNote.IsFlagged = note.IsFlagged;
            apiNote.EnteredBy = note.EnteredBy;
            apiNote.UpdatedBy = note.UpdatedBy;
            // LastUpdated comes from the source note and is not set to the current time here. The
            // mapping keeps the timestamp it was given.
            apiNote.LastUpdated = note.LastUpdated;

            return apiNote;
        }

        /// <summary>
        /// Returns local object Note from WCF class Note
        /// </summary>
        /// <param name="note">WCF class Note</param>
        /// <returns>Local object Note</returns>
        internal Models.Note GetLocalNote(Note note)
        {
            // This is the service-to-local counterpart of GetApiNote. The same seven properties
            // are copied with no conversion.
            if (note == null)
            {
                return null;
            }

            Models.Note localNote = new Models.Note();
            localNote.Id = note.Id;
            localNote.NoteType = note.NoteType;
            localNote.NoteText = note.NoteText;
            localNote.IsFlagged = note.IsFlagged;
            localNote.EnteredBy = note.EnteredBy;
            localNote.UpdatedBy = note.UpdatedBy;
            // LastUpdated and UpdatedBy are copied unchanged, so the local note reflects the
            // service's audit values.
            localNote.LastUpdated = note.LastUpdated;

            return localNote;
        }

        /// <summary>
        /// Returns WCF class ContactCommunicationItem from local object ContactCommunicationItem
        /// </summary>
        /// <param name="contactCommunicationItem">Local object ContactCommunicationItem</param>
        /// <param name="api2ContactCommunicationItem">NOT NEEDED</param>
        /// <returns>WCF class ContactCommunicationItem</returns>
        internal ContactCommunicationItem GetApiContactCommunicationItem(Models.ContactCommunicationItem contactCommunicationItem, ContactCommunicationItem api2ContactCommunicationItem)
        {
            // Null input gives null. The contact mappers call this method for every entry of their
            // Phones, Emails and Faxes lists.
            if (contactCommunicationItem == null)
            {
                return null;
            }

            ContactCommunicationItem apiContactCommunicationItem = new ContactCommunicationItem();
            apiContactCommunicationItem.Id = contactCommunicationItem.Id;
            // Type is converted by name into the service CommunicationType enum.
            // CommunicationTypeId is copied separately, and nothing here checks that it matches
            // Type.
            apiContactCommunicationItem.Type = GetEnumValue<CommunicationType>(contactCommunicationItem.Type.ToString());
            apiContactCommunicationItem.CommunicationTypeId = contactCommunicationItem.CommunicationTypeId;
            apiContactCommunicationItem.Description = contactCommunicationItem.Description;
            apiContactCommunicationItem.Value = contactCommunicationItem.Value;
            apiContactCommunicationItem.ValueExtension = contactCommunicationItem.ValueExtension;
            // IsDefaultForType is copied per item. Nothing here prevents several items of the same
            // type from all being marked as the default.
            apiContactCommunicationItem.IsDefaultForType = contactCommunicationItem.IsDefaultForType;

            return apiContactCommunicationItem;
        }

        /// <summary>
        /// Returns local object ContactCommunicationItem from WCF class ContactCommunicationItem
        /// </summary>
        /// <param name="contactCommunicationItem">WCF class ContactCommunicationItem</param>
        /// <returns>Local object ContactCommunicationItem</returns>
        internal Models.ContactCommunicationItem GetLocalContactCommunicationItem(ContactCommunicationItem contactCommunicationItem)
        {
            // This mirrors GetApiContactCommunicationItem. Null input gives null.
            if (contactCommunicationItem == null)
            {
                return null;
            }

            Models.ContactCommunicationItem localContactCommunicationItem = new Models.ContactCommunicationItem();
            localContactCommunicationItem.Id = contactCommunicationItem.Id;
            // Type is resolved by name against Models.CommunicationType, using the service value's
            // ToString().
            localContactCommunicationItem.Type = GetEnumValue<Models.CommunicationType>(contactCommunicationItem.Type.ToString());
            localContactCommunicationItem.CommunicationTypeId = contactCommunicationItem.CommunicationTypeId;
            localContactCommunicationItem.Description = contactCommunicationItem.Description;
            localContactCommunicationItem.Value = contactCommunicationItem.Value;
            localContactCommunicationItem.ValueExtension = contactCommunicationItem.ValueExtension;
            localContactCommunicationItem.IsDefaultForType = contactCommunicationItem.IsDefaultForType;

            return localContactCommunicationItem;
        }

        /// <summary>
        /// Returns WCF class CommunicationTypeDescriptions from local object CommunicationTypeDescriptions
        /// </summary>
        /// <param name="communicationTypeDescriptions">Local object CommunicationTypeDescription</param>
        /// <param name="api2CommunicationTypeDescriptions">NOT NEEDED</param>
        /// <returns>WCF class CommunicationTypeDescriptions</returns>
        internal CommunicationTypeDescriptions GetApiCommunicationTypeDescriptions(Models.CommunicationTypeDescriptions communicationTypeDescriptions, CommunicationTypeDescriptions api2CommunicationTypeDescriptions)
        {
            // Null input gives null. The result holds one enum type and its list of description
            // strings.
            if (communicationTypeDescriptions == null)
            {
                return null;
            }

            CommunicationTypeDescriptions apiCommunicationTypeDescriptions = new CommunicationTypeDescriptions();
            // The communication type is mapped by name into the service enum, as the communication
            // item mapping also does.
            apiCommunicationTypeDescriptions.Type = GetEnumValue<CommunicationType>(communicationTypeDescriptions.Type.ToString());

            // The strings go into a new ArrayOfString only when the source list has at least one
            // entry. A null or empty source leaves Descriptions at the new object's default.
            if (communicationTypeDescriptions.Descriptions != null && communicationTypeDescriptions.Descriptions.Count > 0)
            {
                apiCommunicationTypeDescriptions.Descriptions = new ArrayOfString();
                foreach (string description in communicationTypeDescriptions.Descriptions)
                {
                    // Strings are added in source order exactly as they are, with no trimming,
                    // de-duplication or null filtering.
                    apiCommunicationTypeDescriptions.Descriptions.Add(description);
                }
            }

            return apiCommunicationTypeDescriptions;
        }

        /// <summary>
        /// Returns local object CommunicationTypeDescription from WCF class CommunicationTypeDescriptions
        /// </summary>
        /// <param name="communicationTypeDescriptions">WCF class CommunicationTypeDescriptions</param>
        /// <returns>Local object CommunicationTypeDescription</returns>
        internal Models.CommunicationTypeDescriptions GetLocalCommunicationTypeDescriptions(CommunicationTypeDescriptions communicationTypeDescriptions)
        {
            // This mirrors GetApiCommunicationTypeDescriptions. Null input gives null.
            if (communicationTypeDescriptions == null)
            {
                return null;
            }

            Models.CommunicationTypeDescriptions localCommunicationTypeDescription = new Models.CommunicationTypeDescriptions();
            // The service Type is resolved by name against Models.CommunicationType.
            localCommunicationTypeDescription.Type = GetEnumValue<Models.CommunicationType>(communicationTypeDescriptions.Type.ToString());

            if (communicationTypeDescriptions.Descriptions != null && communicationTypeDescriptions.Descriptions.Count > 0)
            {
                // A new List<string> is built, so the local object does not share the service's
                // ArrayOfString.
                localCommunicationTypeDescription.Descriptions = new List<string>();
                foreach (string description in communicationTypeDescriptions.Descriptions)
                {
                    // Each description string is copied in order. Duplicates and null strings are
                    // kept.
                    localCommunicationTypeDescription.Descriptions.Add(description);
                }
            }

            return localCommunicationTypeDescription;
        }

        /// <summary>
        /// Returns WCF class Contact from local object Contact
        /// </summary>
        /// <param name="contact">Local object Contact</param>
        /// <param name="api2Contact">NOT NEEDED</param>
        /// <returns>WCF class Contact</returns>
        internal Contact GetApiContact(Models.Contact contact, Contact api2Contact)
        {
            // Null input gives null. A contact is the largest mapping here: scalar properties
            // first, then two nested address objects, three communication lists, and four more
            // scalar properties.
            if (contact == null)
            {
                return null;
            }

            // Every assignment reads only from the source contact, so the order of the assignments
            // below has no effect on the result.
            Contact apiContact = new Contact();
            apiContact.Id = contact.Id;
            apiContact.FirstName = contact.FirstName;
            apiContact.LastName = contact.LastName;
            apiContact.Email = contact.Email;
            apiContact.CompanyIdentifier = contact.CompanyIdentifier;
            apiContact.Inactive = contact.Inactive;
            apiContact.SID = contact.SID;
            apiContact.ManagerId = contact.ManagerId;
            apiContact.AssistantId = contact.AssistantId;
            apiContact.Relationship = contact.Relationship;
            apiContact.Type = contact.Type;
            apiContact.Phone = contact.Phone;
            apiContact.PhoneExt = contact.PhoneExt;
            apiContact.Fax = contact.Fax;
            apiContact.FaxExt = contact.FaxExt;
            apiContact.Title = contact.Title;
            apiContact.School = contact.School;
            apiContact.NickName = contact.NickName;
            apiContact.Married = contact.Married;
            apiContact.Children = contact.Children;
            apiContact.SignificantOther = contact.SignificantOther;
            apiContact.PortalPassword = contact.PortalPassword;
            apiContact.PortalSecurityLevel = contact.PortalSecurityLevel;
            apiContact.DisablePortalLogin = contact.DisablePortalLogin;
            apiContact.UnsubscribeFlag = contact.UnsubscribeFlag;
            apiContact.PersonalAddressFlag = contact.PersonalAddressFlag;
            apiContact.UpdatedBy = contact.UpdatedBy;
            apiContact.LastUpdated = contact.LastUpdated;
            // Gender is converted by name: the local value's ToString() is resolved to the
            // ApiGender member with that name.
            apiContact.Gender = GetEnumValue<ApiGender>(contact.Gender.ToString());

            // The personal address is mapped only when present. When it is null the property is
            // not assigned at all and keeps the new contact's default.
            if (contact.PersonalAddress != null)
            {
                apiContact.PersonalAddress = GetApiAddress(contact.PersonalAddress, new Address());
            }

            // Company address info is a different shape from Address and goes through its own
            // mapper. It is assigned only when non-null.
            if (contact.CompanyAddressInfo != null)
            {
                apiContact.CompanyAddressInfo = GetApiCompanyAddressInfo(contact.CompanyAddressInfo, new CompanyAddressInfo());
            }

            // Phones, Emails and Faxes are rebuilt independently, each with its own non-empty
            // check. For example, 2 phones, 1 email and no faxes give a Phones list of 2 new items
            // and an Emails list of 1, and Faxes is left unassigned.
            if (contact.Phones != null && contact.Phones.Count > 0)
            {
                apiContact.Phones = new List<ContactCommunicationItem>();
                foreach (Models.ContactCommunicationItem item in contact.Phones)
                {
                    // Items stay in the list they came from. Their Type is not used to move them
                    // between Phones, Emails and Faxes.
                    apiContact.Phones.Add(GetApiContactCommunicationItem(item, new ContactCommunicationItem()));
                }
            }

            // Emails follow the same rule as Phones: a null or empty list leaves the property
            // unassigned.
            if (contact.Emails != null && contact.Emails.Count > 0)
            {
                apiContact.Emails = new List<ContactCommunicationItem>();
                foreach (Models.ContactCommunicationItem item in contact.Emails)
                {
                    apiContact.Emails.Add(GetApiContactCommunicationItem(item, new ContactCommunicationItem()));
                }
            }

            // Faxes are handled like the other two lists, and each entry is mapped through the
            // communication item mapper.
            if (contact.Faxes != null && contact.Faxes.Count > 0)
            {
                apiContact.Faxes = new List<ContactCommunicationItem>();
                foreach (Models.ContactCommunicationItem item in contact.Faxes)
                {
                    apiContact.Faxes.Add(GetApiContactCommunicationItem(item, new ContactCommunicationItem()));
                }
            }

            // These four values are copied after the nested objects, but as with the rest of the
            // method their position has no effect.
            apiContact.BirthDay = contact.BirthDay;
            apiContact.Anniversary = contact.Anniversary;
            apiContact.AddressId = contact.AddressId;
            apiContact.SiteName = contact.SiteName;

            return apiContact;
        }

        /// <summary>
        /// Returns local object Contact from WCF class Contact
        /// </summary>
        /// <param name="contact">WCF class Contact</param>
        /// <returns>Local object Contact</returns>
        internal Models.Contact GetLocalContact(Contact contact)
        {
            // This is the service-to-local counterpart of GetApiContact. Null input gives null.
            if (contact == null)
            {
                return null;
            }

            // The same scalar properties are copied back. The single-value Phone, Fax and Email
            // properties are copied separately from the Phones, Faxes and Emails lists, and the
            // two are not reconciled.
            Models.Contact localContact = new Models.Contact();
            localContact.Id = contact.Id;
            localContact.FirstName = contact.FirstName;
            localContact.LastName = contact.LastName;
            localContact.Email = contact.Email;
            localContact.CompanyIdentifier = contact.CompanyIdentifier;
            localContact.Inactive = contact.Inactive;
            localContact.SID = contact.SID;
            localContact.ManagerId = contact.ManagerId;
            localContact.AssistantId = contact.AssistantId;
            localContact.Relationship = contact.Relationship;
            localContact.Type = contact.Type;
            localContact.Phone = contact.Phone;
            localContact.PhoneExt = contact.PhoneExt;
            localContact.Fax = contact.Fax;
            localContact.FaxExt = contact.FaxExt;
            localContact.Title = contact.Title;
            localContact.School = contact.School;
            localContact.NickName = contact.NickName;
            localContact.Married = contact.Married;
            localContact.Children = contact.Children;
            localContact.SignificantOther = contact.SignificantOther;
            localContact.PortalPassword = contact.PortalPassword;
            localContact.PortalSecurityLevel = contact.PortalSecurityLevel;
            localContact.DisablePortalLogin = contact.DisablePortalLogin;
            localContact.UnsubscribeFlag = contact.UnsubscribeFlag;
            localContact.PersonalAddressFlag = contact.PersonalAddressFlag;
            localContact.UpdatedBy = contact.UpdatedBy;
            localContact.LastUpdated = contact.LastUpdated;
            // Gender is resolved by name against Models.ApiGender.
            localContact.Gender = GetEnumValue<Models.ApiGender>(contact.Gender.ToString());

            if (contact.PersonalAddress != null)
            {
                // The personal address is converted only when the service contact has one.
                localContact.PersonalAddress = GetLocalAddress(contact.PersonalAddress);
            }

            if (contact.CompanyAddressInfo != null)
            {
                // Company address info is converted only when present. Otherwise the local
                // property keeps its default.
                localContact.CompanyAddressInfo = GetLocalCompanyAddressInfo(contact.CompanyAddressInfo);
            }

            // Each of the three lists is rebuilt only when non-empty, and entries are converted
            // one by one in source order.
            if (contact.Phones != null && contact.Phones.Count > 0)
            {
                localContact.Phones = new List<Models.ContactCommunicationItem>();
                foreach (ContactCommunicationItem item in contact.Phones)
                {
                    localContact.Phones.Add(GetLocalContactCommunicationItem(item));
                }
            }

            // Emails are converted the same way as Phones.
            if (contact.Emails != null && contact.Emails.Count > 0)
            {
                localContact.Emails = new List<Models.ContactCommunicationItem>();
                foreach (ContactCommunicationItem item in contact.Emails)
                {
                    localContact.Emails.Add(GetLocalContactCommunicationItem(item));
                }
            }

            // Faxes are converted the same way as Phones, and null entries stay null.
            if (contact.Faxes != null && contact.Faxes.Count > 0)
            {
                localContact.Faxes = new List<Models.ContactCommunicationItem>();
                foreach (ContactCommunicationItem item in contact.Faxes)
                {
                    localContact.Faxes.Add(GetLocalContactCommunicationItem(item));
                }
            }

            // The remaining scalar values are copied as they are.
            localContact.BirthDay = contact.BirthDay;
            localContact.Anniversary = contact.Anniversary;
            localContact.AddressId = contact.AddressId;
            localContact.SiteName = contact.SiteName;

            return localContact;
        }

        /// <summary>
        /// Returns WCF class Address from local object Address
        /// </summary>
        /// <param name="address">Local object Address</param>
        /// <param name="api2Address">NOT NEEDED</param>
        /// <returns>WCF class Address</returns>
        internal Address GetApiAddress(Models.Address address, Address api2Address)
        {
            // Null input gives null. An address is a variable number of street lines plus four
            // single values.
            if (address == null)
            {
                return null;
            }

            Address apiAddress = new Address();

            // Street lines are copied only when there is at least one. For example, ["1 Main St",
            // "Suite 2"] becomes a new ArrayOfString with those two strings in the same order,
            // while [] leaves StreetLines unassigned.
            if (address.StreetLines != null && address.StreetLines.Count > 0)
            {
                apiAddress.StreetLines = new ArrayOfString();
                foreach (string streetLine in address.StreetLines)
                {
                    apiAddress.StreetLines.Add(streetLine);
                }
            }

            // City, State, Zip and Country are copied unchanged, with no formatting or validation.
            apiAddress.City = address.City;
            apiAddress.State = address.State;
            apiAddress.Zip = address.Zip;
            apiAddress.Country = address.Country;

            return apiAddress;
        }

        /// <summary>
        /// Returns local object Address from WCF class Address
        /// </summary>
        /// <param name="address">WCF class Address</param>
        /// <returns>Local object Address</returns>
        internal Models.Address GetLocalAddress(Address address)
        {
            // This mirrors GetApiAddress. Null input gives null.
            if (address == null)
            {
                return null;
            }

            Models.Address localAddress = new Models.Address();

            // A null or empty service street-line list leaves the local property unassigned.
            // Otherwise a new List<string> receives the lines in order.
            if (address.StreetLines != null && address.StreetLines.Count > 0)
            {
                localAddress.StreetLines = new List<string>();
                foreach (string streetLine in address.StreetLines)
                {
                    localAddress.StreetLines.Add(streetLine);
                }
            }

            localAddress.City = address.City;
            localAddress.State = address.State;
            localAddress.Zip = address.Zip;
            localAddress.Country = address.Country;

            return localAddress;
        }

        /// <summary>
        /// Returns WCF class CompanyAddressInfo from local object CompanyAddressInfo
        /// </summary>
        /// <param name="companyAddressInfo">Local object CompanyAddressInfo</param>
        /// <param name="api2CompanyAddressInfo">NOT NEEDED</param>
        /// <returns>WCF class CompanyAddressInfo</returns>
        internal CompanyAddressInfo GetApiCompanyAddressInfo(Models.CompanyAddressInfo companyAddressInfo, CompanyAddressInfo api2CompanyAddressInfo)
        {
            // Null input gives null. Company address info has exactly two fixed line properties
            // instead of a list, and nothing here converts between it and Address.
            if (companyAddressInfo == null)
            {
                return null;
            }

            // All six properties are copied one to one, including an AddressLine2 that may be
            // empty or null.
            CompanyAddressInfo apiCompanyAddressInfo = new CompanyAddressInfo();
            apiCompanyAddressInfo.AddressLine1 = companyAddressInfo.AddressLine1;
            apiCompanyAddressInfo.AddressLine2 = companyAddressInfo.AddressLine2;
            apiCompanyAddressInfo.City = companyAddressInfo.City;
            apiCompanyAddressInfo.State = companyAddressInfo.State;
            apiCompanyAddressInfo.Zip = companyAddressInfo.Zip;
            apiCompanyAddressInfo.Country = companyAddressInfo.Country;

            return apiCompanyAddressInfo;
        }

        /// <summary>
        /// Returns local object CompanyAddressInfo from WCF class CompanyAddressInfo
        /// </summary>
        /// <param name="companyAddressInfo">WCF class CompanyAddressInfo</param>
        /// <returns>Local object CompanyAddressInfo</returns>
        internal Models.CompanyAddressInfo GetLocalCompanyAddressInfo(CompanyAddressInfo companyAddressInfo)
        {
            // This mirrors GetApiCompanyAddressInfo. Null input gives null, and the same six
            // properties are copied.
            if (companyAddressInfo == null)
            {
                return null;
            }

            Models.CompanyAddressInfo localCompanyAddressInfo = new Models.CompanyAddressInfo();
            localCompanyAddressInfo.AddressLine1 = companyAddressInfo.AddressLine1;
            localCompanyAddressInfo.AddressLine2 = companyAddressInfo.AddressLine2;
            localCompanyAddressInfo.City = companyAddressInfo.City;
            localCompanyAddressInfo.State = companyAddressInfo.State;
            localCompanyAddressInfo.Zip = companyAddressInfo.Zip;
            localCompanyAddressInfo.Country = companyAddressInfo.Country;

            return localCompanyAddressInfo;
        }

        /// <summary>
        /// Returns WCF class ContactFindResult from local object ContactFindResult
        /// </summary>
        /// <param name="contactFindResult">Local object ContactFindResult</param>
        /// <param name="api2ContactFindResult">NOT NEEDED</param>
        /// <returns>WCF class ContactFindResult</returns>
        internal ContactFindResult GetApiContactFindResult(Models.ContactFindResult contactFindResult, ContactFindResult api2ContactFindResult)
        {
            // Null input gives null. A find result is flat, with no nested objects or lists, so
            // every property is copied directly.
            if (contactFindResult == null)
            {
                return null;
            }

            // The company and address fields are carried as plain values here, not as nested
            // Address or CompanyAddressInfo objects as in the full contact.
            ContactFindResult apiContactFindResult = new ContactFindResult();
            apiContactFindResult.Id = contactFindResult.Id;
            apiContactFindResult.FirstName = contactFindResult.FirstName;
            apiContactFindResult.LastName = contactFindResult.LastName;
            apiContactFindResult.CompanyName = contactFindResult.CompanyName;
            apiContactFindResult.CompanyId = contactFindResult.CompanyId;
            apiContactFindResult.Phone = contactFindResult.Phone;
            apiContactFindResult.Email = contactFindResult.Email;
            apiContactFindResult.Type = contactFindResult.Type;
            apiContactFindResult.Relationship = contactFindResult.Relationship;
            apiContactFindResult.DefaultFlag = contactFindResult.DefaultFlag;
            apiContactFindResult.AddressLine1 = contactFindResult.AddressLine1;
            apiContactFindResult.AddressLine2 = contactFindResult.AddressLine2;
            apiContactFindResult.City = contactFindResult.City;
            apiContactFindResult.State = contactFindResult.State;
            apiContactFindResult.Zip = contactFindResult.Zip;
            apiContactFindResult.Country = contactFindResult.Country;
            // PortalSecurityLevel and PortalSecurityCaption are copied independently, and nothing
            // here checks that the caption matches the level.
            apiContactFindResult.PortalSecurityLevel = contactFindResult.PortalSecurityLevel;
            apiContactFindResult.DisablePortalLogin = contactFindResult.DisablePortalLogin;
            apiContactFindResult.PortalSecurityCaption = contactFindResult.PortalSecurityCaption;
            apiContactFindResult.SID = contactFindResult.SID;
            apiContactFindResult.ManagerId = contactFindResult.ManagerId;
            apiContactFindResult.AssistantId = contactFindResult.AssistantId;
            apiContactFindResult.UpdatedBy = contactFindResult.UpdatedBy;
            apiContactFindResult.LastUpdated = contactFindResult.LastUpdated;

            return apiContactFindResult;
        }

        /// <summary>
        /// Returns local object ContactFindResult from WCF class ContactFindResult
        /// </summary>
        /// <param name="contactFindResult">WCF class ContactFindResult</param>
        /// <returns>Local object ContactFindResult</returns>
        internal Models.ContactFindResult GetLocalContactFindResult(ContactFindResult contactFindResult)
        {
            // This is the service-to-local counterpart of GetApiContactFindResult. The same flat
            // list of properties is copied with no conversion.
            if (contactFindResult == null)
            {
                return null;
            }

            // A new local object is always returned, independent of the service instance.
            Models.ContactFindResult localContactFindResult = new Models.ContactFindResult();
            localContactFindResult.Id = contactFindResult.Id;
            localContactFindResult.FirstName = contactFindResult.FirstName;
            localContactFindResult.LastName = contactFindResult.LastName;
            localContactFindResult.CompanyName = contactFindResult.CompanyName;
            localContactFindResult.CompanyId = contactFindResult.CompanyId;
            localContactFindResult.Phone = contactFindResult.Phone;
            localContactFindResult.Email = contactFindResult.Email;
            localContactFindResult.Type = contactFindResult.Type;
            localContactFindResult.Relationship = contactFindResult.Relationship;
            localContactFindResult.DefaultFlag = contactFindResult.DefaultFlag;
            localContactFindResult.AddressLine1 = contactFindResult.AddressLine1;
            localContactFindResult.AddressLine2 = contactFindResult.AddressLine2;
            localContactFindResult.City = contactFindResult.City;
            localContactFindResult.State = contactFindResult.State;
            localContactFindResult.Zip = contactFindResult.Zip;
            localContactFindResult.Country = contactFindResult.Country;
            localContactFindResult.PortalSecurityLevel = contactFindResult.PortalSecurityLevel;
            localContactFindResult.DisablePortalLogin = contactFindResult.DisablePortalLogin;
            localContactFindResult.PortalSecurityCaption = contactFindResult.PortalSecurityCaption;
            localContactFindResult.SID = contactFindResult.SID;
            localContactFindResult.ManagerId = contactFindResult.ManagerId;
            localContactFindResult.AssistantId = contactFindResult.AssistantId;
            localContactFindResult.UpdatedBy = contactFindResult.UpdatedBy;
            localContactFindResult.LastUpdated = contactFindResult.LastUpdated;

            return localContactFindResult;
        }

        /// <summary>
        /// Returns WCF class AuthenticationResponse from local object AuthenticationResponse
        /// </summary>
        /// <param name="authenticationResponse">Local object AuthenticationResponse</param>
        /// <param name="api2AuthenticationResponse">NOT NEEDED</param>
        /// <returns>WCF class AuthenticationResponse</returns>
        internal AuthenticationResponse GetApiAuthenticationResponse(Models.AuthenticationResponse authenticationResponse, AuthenticationResponse api2AuthenticationResponse)
        {
            // Null input gives null. All eleven values of the authentication response, including
            // the session and device identifiers, are copied directly.
            if (authenticationResponse == null)
            {
                return null;
            }

            AuthenticationResponse apiAuthenticationResponse = new AuthenticationResponse();
            apiAuthenticationResponse.PortalCompanyName = authenticationResponse.PortalCompanyName;
            apiAuthenticationResponse.SessionID = authenticationResponse.SessionID;
            apiAuthenticationResponse.CompanyId = authenticationResponse.CompanyId;
            apiAuthenticationResponse.ContactId = authenticationResponse.ContactId;
            // HasError, ErrorType and ErrorMessage are copied as three separate values. Nothing
            // here derives one from another or checks that they agree.
            apiAuthenticationResponse.HasError = authenticationResponse.HasError;
            apiAuthenticationResponse.ErrorType = authenticationResponse.ErrorType;
            apiAuthenticationResponse.ErrorMessage = authenticationResponse.ErrorMessage;
            apiAuthenticationResponse.PortalConfigId = authenticationResponse.PortalConfigId;
            apiAuthenticationResponse.MachineId = authenticationResponse.MachineId;
            apiAuthenticationResponse.DeviceId = authenticationResponse.DeviceId;
            apiAuthenticationResponse.ConfigId = authenticationResponse.ConfigId;

            return apiAuthenticationResponse;
        }

        /// <summary>
        /// Returns local object AuthenticationResponse from WCF class AuthenticationResponse
        /// </summary>
        /// <param name="authenticationResponse">WCF class AuthenticationResponse</param>
        /// <returns>Local object AuthenticationResponse</returns>
        internal Models.AuthenticationResponse GetLocalAuthenticationResponse(AuthenticationResponse authenticationResponse)
        {
            // This mirrors GetApiAuthenticationResponse. Null input gives null, and the same
            // eleven values are copied back unchanged.
            if (authenticationResponse == null)
            {
                return null;
            }

            Models.AuthenticationResponse localAuthenticationResponse = new Models.AuthenticationResponse();
            localAuthenticationResponse.PortalCompanyName = authenticationResponse.PortalCompanyName;
            localAuthenticationResponse.SessionID = authenticationResponse.SessionID;
            localAuthenticationResponse.CompanyId = authenticationResponse.CompanyId;
            localAuthenticationResponse.ContactId = authenticationResponse.ContactId;
            // The error fields pass through exactly as received, so callers must check HasError
            // themselves. This mapper does not act on it.
            localAuthenticationResponse.HasError = authenticationResponse.HasError;
            localAuthenticationResponse.ErrorType = authenticationResponse.ErrorType;
            localAuthenticationResponse.ErrorMessage = authenticationResponse.ErrorMessage;
            localAuthenticationResponse.PortalConfigId = authenticationResponse.PortalConfigId;
            localAuthenticationResponse.MachineId = authenticationResponse.MachineId;
            localAuthenticationResponse.DeviceId = authenticationResponse.DeviceId;
            localAuthenticationResponse.ConfigId = authenticationResponse.ConfigId;

            return localAuthenticationResponse;
        }
        #endregion
    }
}
