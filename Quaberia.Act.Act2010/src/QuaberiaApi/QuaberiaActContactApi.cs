/*
 * Converts contacts between the Act! framework and Quaberia Contact objects in both directions. On
 * read, PopulateQuaberiaTypeFromActType fills a new Contact with the parent company, each mapped
 * column, the linked activities, opportunities, histories, notes, groups and companies, the record
 * manager and the configured custom fields. Each linked collection on the read side is passed its
 * own export setting. On write, PopulateActTypeFromQuaberiaType sets the company link first and
 * composes a full name when none is given. It then writes the columns, links activities,
 * opportunities, groups and companies, and applies the record manager and custom fields. Notes and
 * histories are left to PopulateActTypeFromQuaberiaTypeAfterUpdate, and OverridableLookup and
 * MapQuaberiaContactLinkToActUser resolve records and users from partial data such as names or
 * ids.
 */
using Quaberia.Act.Objects;
using Act.Shared.Collections;
using Quaberia.Core.Interfaces;
using Act.Framework;
using Act.Framework.Groups;
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.Notes;
using Act.Framework.Opportunities;
using Quaberia.Common;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using User = Act.Framework.Users.User;
using Note = Quaberia.Act.Objects.Note;
using Activity = Quaberia.Act.Objects.Activity;
using Act.Framework.Users;
using Company = Quaberia.Act.Objects.Company;
using Contact = Quaberia.Act.Objects.Contact;
using Group = Quaberia.Act.Objects.Group;
using History = Quaberia.Act.Objects.History;
using Link = Quaberia.Act.Objects.Link;
using Opportunity = Quaberia.Act.Objects.Opportunity;
using Act.Framework.Lookups;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
	/// <summary>
	/// Maps Act! contacts to and from Quaberia Contact objects, including the parent company, the
	/// linked records and the record manager. Field constants are the Act! column names used for
	/// reading and writing values. The linked APIs must be assigned through the internal setters
	/// before any mapping runs.
	/// </summary>
	public class QuaberiaActContactApi : QuaberiaActApiSearchableBase<Contact, ContactLink, global::Act.Framework.Contacts.Contact, ContactList>
	{
		#region Contact Field Constants

		private const string ContactName = "TBL_CONTACT.FULLNAME";
		private const string ContactJobTitle = "TBL_CONTACT.JOBTITLE";
		/// <summary>
		/// Prefix and suffix are used only on the write path, where a missing part is read back
		/// from Act! to compose the full name; the read path does not fill them.
		/// </summary>
		private const string ContactNamePrefix = "TBL_CONTACT.NAMEPREFIX";
		private const string ContactFirstname = "TBL_CONTACT.FIRSTNAME";
		private const string ContactMiddlename = "TBL_CONTACT.MIDDLENAME";
		private const string ContactSurname = "TBL_CONTACT.LASTNAME";
		private const string ContactNameSuffix = "TBL_CONTACT.NAMESUFFIX";
		private const string ContactSalutation = "TBL_CONTACT.SALUTATION";
		/// <summary>
		/// Holds the same column as ContactName; this constant is the one passed to the base as the
		/// name column and used to write FullName, which the read path never fills.
		/// </summary>
		private const string ContactFullName = "TBL_CONTACT.FULLNAME";
		private const string ContactPhone = "TBL_CONTACT.BUSINESS_PHONE";
		/// <summary>
		/// The phone extension is stored in the business suffix column rather than in a column of
		/// its own.
		/// </summary>
		private const string ContactPhoneExtension = "TBL_CONTACT.BUSINESS_SUFFIX";
		private const string ContactMobilePhone = "TBL_CONTACT.MOBILE_PHONE";
		private const string ContactEmail = "TBL_CONTACT.BUSINESS_EMAIL";
		private const string ContactFax = "TBL_CONTACT.FAX_PHONE";
		private const string ContactLastResults = "TBL_CONTACT.LASTRESULTS";
		private const string ContactAddress1 = "TBL_CONTACT.BUSINESS_LINE1";
		private const string ContactAddress2 = "TBL_CONTACT.BUSINESS_LINE2";
		private const string ContactCity = "TBL_CONTACT.BUSINESS_CITY";
		/// <summary>
		/// County values are kept in the state column, for the business address here and the home
		/// address below.
		/// </summary>
		private const string ContactCounty = "TBL_CONTACT.BUSINESS_STATE";
		private const string ContactPost = "TBL_CONTACT.BUSINESS_POSTALCODE";
		private const string ContactCountry = "TBL_CONTACT.BUSINESS_COUNTRYNAME";
		private const string ContactPersonalEmail = "TBL_CONTACT.PERSONAL_EMAIL";
		private const string ContactWebsite = "TBL_CONTACT.CONTACTWEBADDRESS";
		private const string ContactHomeAddress1 = "TBL_CONTACT.HOME_LINE1";
		private const string ContactHomeAddress2 = "TBL_CONTACT.HOME_LINE2";
		private const string ContactHomeCity = "TBL_CONTACT.HOME_CITY";
		private const string ContactHomeCounty = "TBL_CONTACT.HOME_STATE";
		private const string ContactHomePost = "TBL_CONTACT.HOME_POSTALCODE";
		private const string ContactHomeCountry = "TBL_CONTACT.HOME_COUNTRYNAME";
		private const string ContactHomePhone = "TBL_CONTACT.HOME_PHONE";
		private const string ContactAlternatePhone = "TBL_CONTACT.ALTERNATE_PHONE";
		private const string ContactPagerPhone = "TBL_CONTACT.PAGER_PHONE";
		private const string ContactMessengerId = "TBL_CONTACT.INSTANTMSGID";
		private const string ContactBirthday = "TBL_CONTACT.BIRTHDATE";
		private const string ContactSpouse = "TBL_CONTACT.SPOUSENAME";
		private const string ContactCompanyName = "TBL_CONTACT.COMPANYNAME";
		/// <summary>
		/// The Quaberia Status value is mapped to the category column.
		/// </summary>
		private const string ContactStatus = "TBL_CONTACT.CATEGORY";
		private const string ContactEditDate = "TBL_CONTACT.EDITDATE";
		/// <summary>
		/// ContactId, ContactEditDate and ContactFullName are handed to the base constructor as the
		/// id, edit-date and name columns.
		/// </summary>
		private const string ContactId = "TBL_CONTACT.CONTACTID";

		#endregion

		/// <summary>
		/// Each API handles one kind of linked record; the company API serves twice, once for the
		/// parent company and once for the contact's company links.
		/// </summary>
		private QuaberiaActGroupApi _quaberiaActGroupApi;
		private QuaberiaActCompanyApi _quaberiaActCompanyApi;
		private QuaberiaActNoteApi _quaberiaActNoteApi;
		private QuaberiaActActivityApi _quaberiaActActivityApi;
		private QuaberiaActHistoryApi _quaberiaActHistoryApi;
		private QuaberiaActOpportunityApi _quaberiaActOpportunityApi;

		/// <summary>
		/// These settings are passed only on the read path, to the linked collection retrieval; the
		/// write path links whatever the incoming Contact holds, regardless of them.
		/// </summary>
		private LinkedExportTypeEnum _companyExportSetting;
		private LinkedExportTypeEnum _groupExportSetting;
		private LinkedExportTypeEnum _noteExportSetting;
		private LinkedExportTypeEnum _activityExportSetting;
		private LinkedExportTypeEnum _historyExportSetting;
		private LinkedExportTypeEnum _opportunityExportSetting;

		/// <summary>
		/// Column names read into CustomFields on the read path; a null array skips that step. On
		/// write, the names come from each incoming CustomField instead of this list.
		/// </summary>
		private string[] _contactExportCustomFields;

		#region QuaberiaActApiBase Rewiring
		
		/// <summary>
		/// These properties have setters and no getters, so peer APIs can be assigned from the
		/// assembly but not read back through this class.
		/// </summary>
		internal QuaberiaActCompanyApi QuaberiaActCompanyApi
		{
			set
			{
				_quaberiaActCompanyApi = value;
			}
		}

		internal QuaberiaActGroupApi QuaberiaActGroupApi
		{
			set
			{
				_quaberiaActGroupApi = value;
			}
		}

		internal QuaberiaActNoteApi QuaberiaActNoteApi
		{
			set
			{
				_quaberiaActNoteApi = value;
			}
		}

		internal QuaberiaActActivityApi QuaberiaActActivityApi
		{
			set
			{
				_quaberiaActActivityApi = value;
			}
		}

		internal QuaberiaActHistoryApi QuaberiaActHistoryApi
		{
			set
			{
				_quaberiaActHistoryApi = value;
			}
		}

		internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi
		{
			set
			{
				_quaberiaActOpportunityApi = value;
			}
		}

		#endregion

		/// <summary>
		/// Every linked export setting defaults to None, and the base receives the contact field
		/// descriptors from the framework together with the id, edit-date and name columns.
		/// </summary>
		internal QuaberiaActContactApi(global::Act.Framework.ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, string[] contactExportCustomFields, ExportSetting exportSetting, LinkedExportTypeEnum companyExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum groupExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum noteExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum activityExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum historyExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum opportunityExportSetting = LinkedExportTypeEnum.None)
			: base(actFramework, log, truth, activeWorkflowId, actFramework.Contacts.GetFieldDescriptors(), exportSetting, ContactId, ContactEditDate, ContactFullName)
		{
			_contactExportCustomFields = contactExportCustomFields;

			_companyExportSetting = companyExportSetting;
			_groupExportSetting = groupExportSetting;
			_noteExportSetting = noteExportSetting;
			_activityExportSetting = activityExportSetting;
			_historyExportSetting = historyExportSetting;
			_opportunityExportSetting = opportunityExportSetting;
		}

		/// <summary>
		/// The incoming object is not consulted; the new contact stays empty until the populate
		/// methods fill it.
		/// </summary>
		protected override global::Act.Framework.Contacts.Contact CreateNewActType(Contact quaberiaType)
		{
			return _actFramework.Contacts.CreateContact();
		}

		/// <summary>
		/// Persists pending changes on the contact; it is also called at the end of
		/// PopulateActTypeFromQuaberiaTypeAfterUpdate.
		/// </summary>
		protected override void UpdateActType(global::Act.Framework.Contacts.Contact actType)
		{
			actType.Update();
		}

		/// <summary>
		/// Deletion goes through the framework's contacts manager rather than through a method on
		/// the contact itself.
		/// </summary>
		protected override void DeleteActType(global::Act.Framework.Contacts.Contact actType)
		{
			_actFramework.Contacts.DeleteContact(actType);
		}

		/// <summary>
		/// Builds a Quaberia Contact from an Act! contact. Scalar fields are read first, then the
		/// linked record collections, then the record manager and the configured custom fields.
		/// </summary>
		protected override Contact PopulateQuaberiaTypeFromActType(global::Act.Framework.Contacts.Contact actType)
		{
			// CompanyName is read from the contact's own column further down, so it can be filled
			// even when no parent company record is found.
			var rtnVal = new Contact();
			//Lets see if we can get the parent actCompany
			if (actType.CompanyID != Guid.Empty)
			{
				// A contact with no company has an empty CompanyID and skips this lookup; when the
				// id resolves to nothing, Company stays null instead of failing.
				var actCompany = _quaberiaActCompanyApi.GetActTypeById(actType.CompanyID);
				if (actCompany != null)
				{
					//We have an actCompany lets load this into our quaberiaCompany object
					rtnVal.Company = _quaberiaActCompanyApi.GetQuaberiaTypeFromActType(actCompany);
				}
			}

			// The trailing true reads the Act! value into the Quaberia object. The same calls in
			// PopulateActTypeFromQuaberiaType pass false to write instead.
			MapQuaberiaValueToActValue(actType, ContactCompanyName, true, () => rtnVal.CompanyName, value => rtnVal.CompanyName = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactJobTitle, true, () => rtnVal.Title, value => rtnVal.Title = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactFirstname, true, () => rtnVal.Firstname, value => rtnVal.Firstname = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactMiddlename, true, () => rtnVal.Middlename, value => rtnVal.Middlename = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactSurname, true, () => rtnVal.Surname, value => rtnVal.Surname = value, rtnVal, true);
			// Department is named by a bare string with the second argument false, the same form
			// the custom field names use, whereas every TBL_CONTACT column passes true.
			MapQuaberiaValueToActValue(actType, "Department", false, () => rtnVal.Department, value => rtnVal.Department = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactSalutation, true, () => rtnVal.Salutation, value => rtnVal.Salutation = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactPhone, true, () => rtnVal.Phone, value => rtnVal.Phone = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactPhoneExtension, true, () => rtnVal.Extension, value => rtnVal.Extension = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactMobilePhone, true, () => rtnVal.Mobile, value => rtnVal.Mobile = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactEmail, true, () => rtnVal.Email, value => rtnVal.Email = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactFax, true, () => rtnVal.Fax, value => rtnVal.Fax = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactLastResults, true, () => rtnVal.LastResults, value => rtnVal.LastResults = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactAddress1, true, () => rtnVal.Address1, value => rtnVal.Address1 = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactAddress2, true, () => rtnVal.Address2, value => rtnVal.Address2 = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactCity, true, () => rtnVal.City, value => rtnVal.City = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactCounty, true, () => rtnVal.County, value => rtnVal.County = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactPost, true, () => rtnVal.Post, value => rtnVal.Post = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactCountry, true, () => rtnVal.Country, value => rtnVal.Country = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactPersonalEmail, true, () => rtnVal.PersonalEmail, value => rtnVal.PersonalEmail = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactWebsite, true, () => rtnVal.WebSite, value => rtnVal.WebSite = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactStatus, true, () => rtnVal.Status, value => rtnVal.Status = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactHomeAddress1, true, () => rtnVal.HomeAddress1, value => rtnVal.HomeAddress1 = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactHomeAddress2, true, () => rtnVal.HomeAddress2, value => rtnVal.HomeAddress2 = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactHomeCity, true, () => rtnVal.HomeCity, value => rtnVal.HomeCity = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactHomeCounty, true, () => rtnVal.HomeCounty, value => rtnVal.HomeCounty = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactHomePost, true, () => rtnVal.HomePost, value => rtnVal.HomePost = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactHomeCountry, true, () => rtnVal.HomeCountry, value => rtnVal.HomeCountry = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactHomePhone, true, () => rtnVal.HomePhone, value => rtnVal.HomePhone = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactAlternatePhone, true, () => rtnVal.AlternatePhone, value => rtnVal.AlternatePhone = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactPagerPhone, true, () => rtnVal.Pager, value => rtnVal.Pager = value, rtnVal, true);
			MapQuaberiaValueToActValue(actType, ContactMessengerId, true, () => rtnVal.MessengerId, value => rtnVal.MessengerId = value, rtnVal, true);
			// The value type is inferred from the property, so Birthday goes through the same
			// generic call as the string fields.
			MapQuaberiaValueToActValue(actType, ContactBirthday, true, () => rtnVal.Birthday, value => rtnVal.Birthday = value, rtnVal, true);
			// FullName, prefix and suffix are not read here; only the separate first, middle and
			// last name parts reach the new object.
			MapQuaberiaValueToActValue(actType, ContactSpouse, true, () => rtnVal.Spouse, value => rtnVal.Spouse = value, rtnVal, true);

			//Lets store the activities against the Contact object
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Activities, _quaberiaActActivityApi, () => _quaberiaActActivityApi.GetActRecords(actType), _activityExportSetting);
			
			//Lets store the opportunities against the Contact object
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Opportunities, _quaberiaActOpportunityApi, () => _quaberiaActOpportunityApi.GetActRecords(actType), _opportunityExportSetting);
			
			//Lets store the history items against the Contact object
			RetrieveQuaberiaLinksFromActLinks(rtnVal.History, _quaberiaActHistoryApi, () => _quaberiaActHistoryApi.GetActRecords(actType), _historyExportSetting);

			//Lets see if we have any notes
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Notes, _quaberiaActNoteApi, () => _quaberiaActNoteApi.GetActRecords(actType), _noteExportSetting);

			//Lets see if we have any groups we are in
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Groups, _quaberiaActGroupApi, () => _quaberiaActGroupApi.GetActRecords(actType), _groupExportSetting);

			//Lets see if we have any companies we are in
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Companies, _quaberiaActCompanyApi, () => _quaberiaActCompanyApi.GetActRecords(actType), _companyExportSetting);
			
			//Lets see if we have a record manager
			MapQuaberiaContactLinkToActUser(() => actType.RecordManagerID, null, () => rtnVal.RecordManager, contactLink => rtnVal.RecordManager = contactLink, rtnVal, "Record Manager", true);

			//Lets get any custom field contents we have to export
			if (_contactExportCustomFields != null)
			{
				// Each configured name yields one CustomField, added with whatever value the
				// mapping set, so the output follows the configured order and count.
				foreach (var contactCustomFieldName in _contactExportCustomFields)
				{
					var quaberiaContactCustomField = new CustomField();

					quaberiaContactCustomField.Name = contactCustomFieldName;
					// The field object, not the contact, is passed as the owning object for this
					// mapping.
					MapQuaberiaValueToActValue<string>(actType, contactCustomFieldName, false, () => quaberiaContactCustomField.Value, value => quaberiaContactCustomField.Value = value, quaberiaContactCustomField, true);

					rtnVal.CustomFields.Add(quaberiaContactCustomField);
				}
			}

			return rtnVal;
		}

        /// <summary>
        /// Only full Note objects are touched, since OfType skips plain note links in the
        /// collection; parentId is the id written into the added link.
        /// </summary>
        protected override void PopulateQuaberiaTypeChildLinks(Contact quaberiaType, Guid parentId)
        {
	        //Lets make sure we put the associated contact link back onto the note otherwise we will break the relationship
	        if (quaberiaType.Notes != null)
	        {
		        foreach (var note in quaberiaType.Notes.OfType<Note>())
		        {
			        if (note.Contacts == null) note.Contacts = new List<BaseActObject>();
			        // Only an empty list gets the parent link, so a note already naming any
			        // contact is left as is, even when the parent is not among them. For example,
			        // a note with Contacts [X] stays [X], while one with [] becomes [parentId].
			        if (note.Contacts.Count == 0)
			        {
				        //Create a contact link and add this
				        note.Contacts.Add(new ContactLink { UniqueId = parentId.ToString() });
			        }
		        }
	        }
        }

		/// <summary>
		/// Writes a Quaberia Contact onto an Act! contact. The parent company is set before any
		/// other field, and notes and histories are linked only after the update in
		/// PopulateActTypeFromQuaberiaTypeAfterUpdate.
		/// </summary>
		protected override void PopulateActTypeFromQuaberiaType(global::Act.Framework.Contacts.Contact actType, Contact quaberiaType)
		{
			//Lets populate the actType parent company before we populate any other properties...
			if (quaberiaType.Company != null && actType.CanChangeCompanyLink)
			{
				// When no company is given or CanChangeCompanyLink is false, this whole block is
				// skipped and the existing company link stays untouched.
				global::Act.Framework.Companies.Company actCompany = null;
				// The old link is cleared before the new company is resolved, so a failed lookup
				// leaves the contact with no parent company rather than the previous one.
				actType.ClearCompanyLink();
				if ((quaberiaType.Company is Company))
				{
					// A full Company object is written to Act! through the company API, which
					// returns the Act! record to link.
					actCompany = _quaberiaActCompanyApi.SetActTypeFromQuaberiaType((Company) quaberiaType.Company);
				}
				else
				{
					// Anything that is not a Company is cast to CompanyLink; any other type would
					// throw InvalidCastException here.
					actCompany = _quaberiaActCompanyApi.LookupActType((CompanyLink)quaberiaType.Company);
					if (actCompany == null)
					{
						// The warning is recorded on the contact, and processing continues with
						// the remaining fields.
						quaberiaType.Messages.Add(new Message
						{
							Type = Message.MessageType.Warning,
							Description = string.Format("Failed to find a matching Company in ACT! based on the Company Link provided, the parent company link on this Contact will not be set")
						});
					}
				}
                
				if (actCompany != null)
				{
					actType.SetCompanyLink(actCompany);
				}	
			}
            
			MapQuaberiaValueToActValue(actType, ContactCompanyName, true, () => quaberiaType.CompanyName, value => quaberiaType.CompanyName = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactJobTitle, true, () => quaberiaType.Title, value => quaberiaType.Title = value, quaberiaType, false);
			
			//If we don't have a Full name we need to update it otherwise if we have a FullName we will use the original as nothing could have changed
			if (string.IsNullOrEmpty(quaberiaType.FullName))
			{
				//If we don't have any name values lets map them here...
				if (quaberiaType.Prefix == null) MapQuaberiaValueToActValue(actType, ContactNamePrefix, true, () => quaberiaType.Prefix, value => quaberiaType.Prefix = value, quaberiaType, true);
				// Only null parts are refreshed from Act! (the final true reads). An empty string
				// is kept as given and is then skipped when the name is built.
				if (quaberiaType.Firstname == null) MapQuaberiaValueToActValue(actType, ContactFirstname, true, () => quaberiaType.Firstname, value => quaberiaType.Firstname = value, quaberiaType, true);
                if (quaberiaType.Middlename == null) MapQuaberiaValueToActValue(actType, ContactMiddlename, true, () => quaberiaType.Middlename, value => quaberiaType.Middlename = value, quaberiaType, true);
                if (quaberiaType.Surname == null) MapQuaberiaValueToActValue(actType, ContactSurname, true, () => quaberiaType.Surname, value => quaberiaType.Surname = value, quaberiaType, true);
				if (quaberiaType.Suffix == null) MapQuaberiaValueToActValue(actType, ContactNameSuffix, true, () => quaberiaType.Suffix, value => quaberiaType.Suffix = value, quaberiaType, true);

				//Now lets contruct the full name value for usage later
				string fullName = string.Empty;
				// For example, Prefix "Dr", Firstname "Ann", Middlename "", Surname "Lee" and
				// Suffix null build "Dr Ann Lee ", and Trim gives "Dr Ann Lee". When every part is
				// empty, the result is an empty string.
				if (!string.IsNullOrEmpty(quaberiaType.Prefix)) fullName += quaberiaType.Prefix + " ";
				if (!string.IsNullOrEmpty(quaberiaType.Firstname)) fullName += quaberiaType.Firstname + " ";
				if (!string.IsNullOrEmpty(quaberiaType.Middlename)) fullName += quaberiaType.Middlename + " ";
				if (!string.IsNullOrEmpty(quaberiaType.Surname)) fullName += quaberiaType.Surname + " ";
				if (!string.IsNullOrEmpty(quaberiaType.Suffix)) fullName += quaberiaType.Suffix;
				quaberiaType.FullName = fullName.Trim();
			}

            // The composed or supplied FullName is the only name value written by this method.
            // When FullName was supplied, the parts are not consulted at all, and the separate
            // name columns are never written here.
            MapQuaberiaValueToActValue(actType, ContactFullName, true, () => quaberiaType.FullName, value => quaberiaType.FullName = value, quaberiaType, false);

			MapQuaberiaValueToActValue(actType, "Department", false, () => quaberiaType.Department, value => quaberiaType.Department = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactSalutation, true, () => quaberiaType.Salutation, value => quaberiaType.Salutation = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactPhone, true, () => quaberiaType.Phone, value => quaberiaType.Phone = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactPhoneExtension, true, () => quaberiaType.Extension, value => quaberiaType.Extension = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactMobilePhone, true, () => quaberiaType.Mobile, value => quaberiaType.Mobile = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactEmail, true, () => quaberiaType.Email, value => quaberiaType.Email = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactFax, true, () => quaberiaType.Fax, value => quaberiaType.Fax = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactLastResults, true, () => quaberiaType.LastResults, value => quaberiaType.LastResults = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactAddress1, true, () => quaberiaType.Address1, value => quaberiaType.Address1 = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactAddress2, true, () => quaberiaType.Address2, value => quaberiaType.Address2 = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactCity, true, () => quaberiaType.City, value => quaberiaType.City = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactCounty, true, () => quaberiaType.County, value => quaberiaType.County = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactPost, true, () => quaberiaType.Post, value => quaberiaType.Post = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactCountry, true, () => quaberiaType.Country, value => quaberiaType.Country = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactPersonalEmail, true, () => quaberiaType.PersonalEmail, value => quaberiaType.PersonalEmail = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactWebsite, true, () => quaberiaType.WebSite, value => quaberiaType.WebSite = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactStatus, true, () => quaberiaType.Status, value => quaberiaType.Status = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactHomeAddress1, true, () => quaberiaType.HomeAddress1, value => quaberiaType.HomeAddress1 = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactHomeAddress2, true, () => quaberiaType.HomeAddress2, value => quaberiaType.HomeAddress2 = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactHomeCity, true, () => quaberiaType.HomeCity, value => quaberiaType.HomeCity = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactHomeCounty, true, () => quaberiaType.HomeCounty, value => quaberiaType.HomeCounty = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactHomePost, true, () => quaberiaType.HomePost, value => quaberiaType.HomePost = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactHomeCountry, true, () => quaberiaType.HomeCountry, value => quaberiaType.HomeCountry = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactHomePhone, true, () => quaberiaType.HomePhone, value => quaberiaType.HomePhone = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactAlternatePhone, true, () => quaberiaType.AlternatePhone, value => quaberiaType.AlternatePhone = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactPagerPhone, true, () => quaberiaType.Pager, value => quaberiaType.Pager = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactMessengerId, true, () => quaberiaType.MessengerId, value => quaberiaType.MessengerId = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactBirthday, true, () => quaberiaType.Birthday, value => quaberiaType.Birthday = value, quaberiaType, false);
			MapQuaberiaValueToActValue(actType, ContactSpouse, true, () => quaberiaType.Spouse, value => quaberiaType.Spouse = value, quaberiaType, false);

			//Lets store the activities against the Contact object
			var activityIds = UpdateAndRetrieveNewLinks("activity", quaberiaType.Activities, _quaberiaActActivityApi, () => _actFramework.Activities.GetActivitiesForContact(actType, FirstInstanceRestriction.NoRestriction));

			// Each id returned for a new activity link is fetched, and this contact is appended to
			// its ActivityContacts. Ids that no longer resolve are skipped by the null-conditional
			// operator.
			foreach (var activityId in activityIds)
			{
				var actActivity = _quaberiaActActivityApi.GetActTypeById(activityId);
				actActivity?.ActivityContacts.Add(actType);
			}

			//Lets store the opportunities against the Contact object
			var opportunityIds = UpdateAndRetrieveNewLinks("opportunity", quaberiaType.Opportunities, _quaberiaActOpportunityApi, () => actType.GetOpportunities(null, null));
			// All returned opportunity ids are handed to UpdateOpportunities in a single call,
			// with null as the second argument.
			actType.UpdateOpportunities(opportunityIds.ToArray(), null);

            // Group and company links are added by rewriting each record's contact list
            // to include this contact's ID.
			//Lets store the groups the contact is in against the Contact object
			var groupIds = UpdateAndRetrieveNewLinks("group", quaberiaType.Groups, _quaberiaActGroupApi, () => _actFramework.Groups.GetGroupsByStaticContact(actType, null));
			// Groups read their members with GetStaticContacts and write them with
			// SetStaticContacts. The last lambda turns the collected contact ids back into a
			// ContactList.
			AssignType(_quaberiaActGroupApi, groupIds, actType.ID, actGroup => actGroup.GetStaticContacts(null), (actGroup, contactList) => actGroup.SetStaticContacts(contactList), contactIds => _actFramework.Contacts.GetContactsByID(null, contactIds));

			//Lets store the companies the contact is in against the Contact object
			var companyIds = UpdateAndRetrieveNewLinks("company", quaberiaType.Companies, _quaberiaActCompanyApi, () => _actFramework.Companies.GetCompaniesByStaticContact(actType, null, null));
			// Companies read their members with GetContacts but write them with SetStaticContacts,
			// unlike groups, which use static contacts on both sides.
			AssignType(_quaberiaActCompanyApi, companyIds, actType.ID, company => company.GetContacts(null), (company, contactList) => company.SetStaticContacts(contactList), contactIds => _actFramework.Contacts.GetContactsByID(null, contactIds));

			//Lets see if we have a record manager
			MapQuaberiaContactLinkToActUser(() => actType.RecordManagerID, null, () => quaberiaType.RecordManager, contactLink => quaberiaType.RecordManager = contactLink, quaberiaType, "Record Manager", false);
            // The mapping above is given no Act! setter, so it only updates
            // quaberiaType.RecordManager, and this step applies the result. A failed lookup nulls
            // RecordManager, so nothing is set. A user found only by name who differs from the
            // current manager gets a link carrying the user's Guid, which passes IsValidActId
            // here.
            if (quaberiaType.RecordManager != null && IsValidActId(quaberiaType.RecordManager.UniqueId, out Guid originalUserId))
            {
                actType.SetRecordManager(_actFramework.Users.GetUser(originalUserId));
            }

			//Lets get any custom field contents we have
			foreach (var quaberiaContactCustomField in quaberiaType.CustomFields)
			{
				// Names come from each incoming CustomField rather than from the configured export
				// list, so any field the caller supplies is written.
				MapQuaberiaValueToActValue<string>(actType, quaberiaContactCustomField.Name, false, () => quaberiaContactCustomField.Value, value => quaberiaContactCustomField.Value = value, quaberiaContactCustomField, false);
            }
        }

        /// <summary>
        /// Notes and histories are linked only after the contact has been saved, because linking them earlier
        /// leaves erroneous links in the notes table, and a history could not find a new contact. The contact is saved again so that the note
        /// links persist.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaTypeAfterUpdate(global::Act.Framework.Contacts.Contact actType, Contact quaberiaType)
        {
            //Lets populate the act links after the update otherwise we will have erroneous links in the notes table
            //Lets store the notes for the Contact object
            var noteIds = UpdateAndRetrieveNewLinks("note", quaberiaType.Notes, _quaberiaActNoteApi, () => _actFramework.Notes.GetNotes(null, actType));
            // Notes keep their contacts in ContactList, which the two lambdas read and replace as
            // a whole.
            AssignType(_quaberiaActNoteApi, noteIds, actType.ID, note => note.ContactList, (note, contactList) => note.ContactList = contactList, contactIds => _actFramework.Contacts.GetContactsByID(null, contactIds));

            //Lets store the history items against the Contact object
            // AssignType finds no history by its id, so each history is given a link to the contact, which its own update makes.
            foreach (var history in quaberiaType.History)
                if (history is History h && !h.Contacts.Exists(c => c.UniqueId == actType.ID.ToString())) h.Contacts.Add(new ContactLink { UniqueId = actType.ID.ToString() });
            // The last lambda supplies the contact's current histories from Act!, alongside the
            // incoming collection that now carries the added contact links.
            var historyIds = UpdateAndRetrieveNewLinks("history", quaberiaType.History, _quaberiaActHistoryApi, () => _actFramework.Histories.GetHistories(null, actType));
            // Uses the same ContactList read-and-replace pattern as notes.
            AssignType(_quaberiaActHistoryApi, historyIds, actType.ID, history => history.ContactList, (history, contactList) => history.ContactList = contactList, contactIds => _actFramework.Contacts.GetContactsByID(null, contactIds));

            UpdateActType(actType);
        }

        public override Guid GetIdFromActType(global::Act.Framework.Contacts.Contact actType)
		{
			return actType.ID;
		}

		/// <summary>
		/// The ids go to GetContactsByID, and the resulting ContactList is converted to a List by
		/// the base helper.
		/// </summary>
		public override List<global::Act.Framework.Contacts.Contact> GetListOfActType(Guid[] ids)
		{
            return GetActListTypeAsList(_actFramework.Contacts.GetContactsByID(null, ids));
		}

		/// <summary>
		/// Resolves an Act! user by user name through the framework's user manager.
		/// </summary>
		public User GetUser(string username)
		{
			return _actFramework.Users.GetUser(username);
		}

		/// <summary>
		/// The name search runs only when FullName is null; an empty-string FullName skips it, and
		/// the method returns null.
		/// </summary>
		protected override global::Act.Framework.Contacts.Contact OverridableLookup(Contact quaberiaType)
		{
			global::Act.Framework.Contacts.Contact rtnVal = null;
			//Lets populate an overridable lookup if we have no details and we have a person's name...
			if (quaberiaType.FullName == null)
			{
				//Lets try a different type of lookup using first & surname
				if (quaberiaType.Firstname != null || quaberiaType.Middlename != null || quaberiaType.Surname != null)
				{
					// For example, Firstname "Ann", Middlename null and Surname "Lee" give two
					// criteria: first name equal to Ann, joined by And, then last name equal to
					// Lee, marked End.
					var criteriaList = new List<Criteria>();

					if (quaberiaType.Firstname != null)
					{
						// Create the CRITERIA For the Search adding them to the results as you go
						CriteriaColumn firstNameCriteria = _actFramework.Lookups.GetCriteriaColumn(ContactFirstname, true);
						// Each non-null part adds an equality criterion. Null parts are left out,
						// so they do not restrict the match.
						criteriaList.Add(new Criteria(LogicalOperator.And, 0, 0, firstNameCriteria, OperatorEnum.EqualTo, quaberiaType.Firstname));
					}

					if (quaberiaType.Middlename != null)
					{
						CriteriaColumn middleNameCriteria = _actFramework.Lookups.GetCriteriaColumn(ContactMiddlename, true);
						criteriaList.Add(new Criteria(LogicalOperator.And, 0, 0, middleNameCriteria, OperatorEnum.EqualTo, quaberiaType.Middlename));
					}

					if (quaberiaType.Surname != null)
					{
						CriteriaColumn lastNameCriteria = _actFramework.Lookups.GetCriteriaColumn(ContactSurname, true);
						// Only the surname criterion carries LogicalOperator.End; when Surname is
						// null, the list ends on an And criterion.
						criteriaList.Add(new Criteria(LogicalOperator.End, 0, 0, lastNameCriteria, OperatorEnum.EqualTo, quaberiaType.Surname));
					}

					var actContacts = GetActListTypeFromCriteria(criteriaList.ToArray());
					// When several contacts match, only the first is returned; when none match,
					// the result stays null.
					rtnVal = GetFirstInActListType(actContacts);
				}
			}

			return rtnVal;
		}

        public override string GetNameFromActType(global::Act.Framework.Contacts.Contact actType)
        {
        	return actType.FullName;
        }

        public override DateTime GetLastModifiedDateFromActType(global::Act.Framework.Contacts.Contact actType)
		{
			return actType.LastModified;
		}

        /// <summary>
        /// Returns the contacts attached to a linked record, chosen by the record's runtime type.
        /// </summary>
        protected override ContactList GetAllRecordsForLinkedObject(global::Act.Framework.ComponentModel.ISupportDataExchangeEntity linkedRecord)
        {
            ContactList rtnVal = null;

            // Groups, companies and opportunities return GetContacts(null), while histories and
            // notes expose their ContactList property.
            if (linkedRecord is global::Act.Framework.Groups.Group)
            {
                rtnVal = ((global::Act.Framework.Groups.Group)linkedRecord).GetContacts(null);
            }
            else if (linkedRecord is global::Act.Framework.Companies.Company)
            {
                rtnVal = ((global::Act.Framework.Companies.Company)linkedRecord).GetContacts(null);
            }
            else if (linkedRecord is global::Act.Framework.Opportunities.Opportunity)
            {
                rtnVal = ((global::Act.Framework.Opportunities.Opportunity)linkedRecord).GetContacts(null);

            }
            else if (linkedRecord is global::Act.Framework.Histories.History)
            {
                rtnVal = ((global::Act.Framework.Histories.History)linkedRecord).ContactList;

            }
            else if (linkedRecord is global::Act.Framework.Notes.Note)
            {
                rtnVal = ((global::Act.Framework.Notes.Note)linkedRecord).ContactList;
            }
            else if (linkedRecord is global::Act.Framework.Activities.Activity)
            {
                // Activities are not handled here and throw InvalidOperationException. A type not
                // listed falls through and returns null.
                throw new InvalidOperationException();
            }

            return rtnVal;
        }

        protected override ContactList GetActListTypeById(Guid[] ids)
        {
        	return _actFramework.Contacts.GetContactsByID(null, ids);
        }

        //Takes the user details from the record manager link and maps it over to the quaberia type
        public void MapQuaberiaContactLinkToActUser(Func<Guid> getActUser, Action<Guid> setActUser, Func<ContactLink> getQuaberiaValue,
            Action<ContactLink> setQuaberiaValue, BaseActObject quaberiaObject, string friendlyField, bool readActValue)
        {
            // On the read path, a non-empty Act! user id is resolved and converted to a link. An
            // empty id leaves the Quaberia value untouched.
            var actUserId = getActUser();
            if (actUserId != Guid.Empty)
            {
                var actUser =_actFramework.Users.GetUser(actUserId);
                if (readActValue)
                {
                    // If GetUser finds no user, GetContactLinkFromUser returns null, and the
                    // Quaberia value is cleared.
                    setQuaberiaValue(GetContactLinkFromUser(actUser));
                }
            }

            // The read direction ends here; everything below writes the Quaberia value towards
            // Act!.
            if (readActValue) return;

            //Lets map the Quaberia Value in to Act! if we can find the values
            var contactLink = getQuaberiaValue();
            User actUser1 = null;

            // Users are tried in order: the Guid in UniqueId, then the external Id mapped to a
            // unique id, then the Name as a user name. Each later step runs only if the earlier
            // ones found nobody, and a null link returns with no change and no message.
            if (contactLink != null)
            {
                //Loolkup a user by the unique ID
                if (IsValidActId(contactLink.UniqueId, out Guid id))
                {
                    actUser1 = _actFramework.Users.GetUser(id);
                }
                
                //Now confirm we couldn't find them by an External ID
                if (actUser1 == null && !string.IsNullOrEmpty(contactLink.Id))
                {
                    // The link's UniqueId is overwritten with whatever GetUniqueId returns, even
                    // when that value does not parse as an id.
                    contactLink.UniqueId = GetUniqueId(contactLink.Id);
                    if(IsValidActId(contactLink.UniqueId, out id))
                    {
                        actUser1 = _actFramework.Users.GetUser(id);
                    }
                }

                if (actUser1 == null && !string.IsNullOrEmpty(contactLink.Name))
                {
                    // The name lookup uses GetUser(string), the same call that GetUser(username)
                    // makes.
                    actUser1 = _actFramework.Users.GetUser(contactLink.Name);
                }
                
                //If we couldn't find a User message the error in the Quaberia Type
                if (actUser1 == null)
                {
                    // The link is cleared and an Error message is added, so callers see a null
                    // value together with the message.
                    setQuaberiaValue(null);
                    quaberiaObject.Messages.Add(new Message
                    {
                        Type = Message.MessageType.Error,
                        Description = string.Format("Failed to find a matching user in ACT!")
                    });

                    return;
                }

                //Okay now lets set the record manager in the Quaberia Type as it is different from the actual record manager on the Act! Object
                if(actUser1 != null && actUser1.ID != actUserId)
                {
                    setQuaberiaValue(GetContactLinkFromUser(actUser1));
                    //Lets pass the found user on to the Act! object if we can
                    setActUser?.Invoke(actUser1.ID);
                }
            }
        }

        /// <summary>
        /// The same mapping called by link names; required is taken as given and the direction is a write
        /// unless readActValue is set.
        /// </summary>
        public void MapQuaberiaContactLinkToActUser(Func<Guid> getId, Action<Guid> setId, Func<ContactLink> getQuaberiaLink,
            Action<ContactLink> setQuaberiaLink, BaseActObject quaberiaObject, string quaberiaLinkName, bool required = false, bool readActValue = false)
        {
            // With seven arguments, as in both calls in this class, C# picks the first overload
            // because it needs no default values, so the seventh bool there is readActValue. The
            // required value of this overload is not passed on.
            MapQuaberiaContactLinkToActUser(getId, setId, getQuaberiaLink, setQuaberiaLink, quaberiaObject, quaberiaLinkName, readActValue);
        }

        /// <summary>
        /// A null user gives a null link. Otherwise UniqueId is the user's Guid as a string, Id is
        /// the external id mapped from it, and Name is the display name.
        /// </summary>
        private ContactLink GetContactLinkFromUser(User actUser)
        {
            ContactLink rtnVal = null;
            if (actUser != null)
            {
                rtnVal = new ContactLink { UniqueId = actUser.ID.ToString() };
                rtnVal.Id = GetExternalId(rtnVal.UniqueId);

                rtnVal.Name = actUser.DisplayName;
            }

            return rtnVal;
        }

        protected override global::Act.Framework.Contacts.ContactList GetActListType()
        {
            // Returns the framework's full contact list, with null passed as the only argument.
            return _actFramework.Contacts.GetContacts(null);
        }

        protected override global::Act.Framework.Contacts.ContactList GetActListTypeFromCriteria(Criteria[] criteria)
        {
            // The criteria are run through LookupContactsReplace, and the contacts of the
            // resulting lookup are returned.
            return _actFramework.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(null);
        }
    }
}
