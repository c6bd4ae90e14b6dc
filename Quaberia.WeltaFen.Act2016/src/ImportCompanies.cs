/*
 * Imports companies and their contacts from an XML document into Sage ACT!, then writes the
 * customers that were imported and those that failed into two separate XML files. RunInternal
 * opens the three streams, connects, deserializes the input and hands each customer to
 * ProcessCustomerRecord. That method finds or creates the ACT! company, keeps the RunTime.Truth id
 * lookup in step with the ACT! record id, writes the contacts, and adds the customer to one of two
 * shared collections. Those collections, the group list and the log live in fields that
 * RunInternal sets at the start of each run, so both other methods rely on RunInternal having set
 * them first. CreateContact is a separate routine that builds one ACT! contact, with its notes and
 * activities, against a given company.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Objects;
using WeltaFen.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using WeltaFen.Act2016.Helpers;
using WeltaFen.Act2016.Extensions;
using Act.Framework.MutableEntities;
using Act.Framework.Groups;

namespace WeltaFen.Act2016
{
    [Serializable()]
    [Task("Import Companies", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("act/import-companies.html")]
    public class ImportCompanies : BaseSageActTask
    {
        #region Private properties

        /// <summary>
        /// Customers whose company part finished without an exception; they may still carry
        /// warnings or contact errors. RunInternal recreates this collection on every run and
        /// serializes it to SuccessFile.
        /// </summary>
        [XmlIgnore()]
        private CustomerCollection _successCustomers;

        /// <summary>
        /// Customers whose processing threw, each with an "Import Error" appended; RunInternal
        /// serializes them to FailFile and reports their count as ErrorCount.
        /// </summary>
        [XmlIgnore()]
        private CustomerCollection _failCustomers;

        /// <summary>
        /// Groups matched by GroupName, looked up once per run; null when no group name is set.
        /// Only index 0 ever receives contacts.
        /// </summary>
        [XmlIgnore()]
        private GroupList _groupList;

        /// <summary>
        /// Set by RunInternal; CreateContact writes its custom-field warnings here, so it is null
        /// until a run has started.
        /// </summary>
        [XmlIgnore()]
        private ILog _log;

        [XmlIgnore()]
        private IProgress _progress;

        #endregion

        #region Public properties

        [Category("File Settings")]
        [DisplayName("Input")]
        [Description("The XML containing the ACT! data to import. Can be a filename or inline XML.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("Where you want to save the ACT! XML data that was successfully imported.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("Where you want to save the ACT! XML data that failed to import.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Group Name")]
        [Description("The group name to associate imported ACT! Contacts with. Must be a group that is already set up in ACT!")]
        public QuaberiaObject GroupName { get; set; }

        [Category("Import Settings")]
        [DisplayName("Create Follow Up")]
        [Description("Whether or not a default ToDo Activity should be created against all imported ACT! Contacts.")]
        public bool CreateFollowUp { get; set; }

        /// <summary>
        /// True when GroupName casts to a non-empty string; decides whether RunInternal looks up
        /// _groupList at all.
        /// </summary>
        [XmlIgnore()]
        private bool AddToGroup
        {
            get { return !string.IsNullOrEmpty((string)GroupName); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Input is created with no value, while the two output files default to fixed file names.
        /// </summary>
        public ImportCompanies()
        {
            Name = "Import Companies";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_import_companies_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_import_companies_fail.xml");
        }

        #endregion

        /// <summary>
        /// The output streams are opened before the connection is tried, so both result files are
        /// written even when the connection or the deserialization fails; in that case they hold
        /// empty or partial collections. The outer catch handles failures while opening or writing
        /// the streams.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            _log = log;
            _progress = progress;
            // Stays an empty FileValue unless the success file is written, which replaces it with
            // the return file.
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Company company = new Company();
            _successCustomers = new CustomerCollection();
            _failCustomers = new CustomerCollection();
            try
            {
                using (var inputStream = InputFile.OpenRead("Input"))
                using (var successStream = SuccessFile.OpenWrite("Success File"))
                using (var failStream = FailFile.OpenWrite("Fail File"))
                {
                    if (Connect())
                    {
                        try
                        {
                            // A failure here, or in the group lookup, lands in the inner catch,
                            // and the run is marked Fail with whatever was processed up to that
                            // point.
                            company = inputStream.Deserialize<Company>();
                            // Kept as a float so the percentage below is not integer division.
                            // With 3 customers, counter 1 gives 33.33, which rounds to 33, and
                            // counter 2 gives 66.67, which rounds to 67. With no customers the
                            // loop never runs, so nothing is divided by zero.
                            float externalCount = InCount = company.Customers.Count;
                            int counter = 0;
                            // The groups are looked up once for the whole run. Contacts are added
                            // only to the first entry.
                            _groupList = AddToGroup ? GroupHelper.GetGroups((string)GroupName, ActCompany.Framework) : null;
                            foreach (Customer customer in company.Customers)
                            {
                                // Replaces any errors read from the input XML, so the output files
                                // show only errors from this run.
                                customer.Errors = new ErrorCollection();
                                ProcessCustomerRecord(customer);
                                counter++;
                                progress.Update(Convert.ToInt32(counter / externalCount * 100));
                            }
                            // Reported as Success even when some customers failed; those show up
                            // in ErrorCount and the fail file instead.
                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex);
                            LastResult = ResultCode.Fail;
                        }
                    }
                    else
                    {
                        log.Error("No connection to Sage ACT!");
                        LastResult = ResultCode.Fail;
                    }
                    // New Company objects wrap the two collections, so only Customers is carried
                    // into the output; the other properties of the input Company are not written.
                    company = new Company();
                    company.Customers = _successCustomers;
                    successStream.Serialize<Company>(company);
                    output = SuccessFile.ToTaskReturnFile();
                    OutCount = _successCustomers.Count;
                    company = new Company();
                    company.Customers = _failCustomers;
                    failStream.Serialize<Company>(company);
                    ErrorCount = _failCustomers.Count;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            // Progress is completed on every path, including failures.
            progress.Complete();
            return output;
        }

        /// <summary>
        /// The id handling runs first. Both ids empty fails the customer. An empty UniqueId is
        /// filled from the lookup by Id. Otherwise the Id/UniqueId pair is inserted into the lookup
        /// when it is not there yet, and updated when it is. The company part then finds or creates
        /// the ACT! company, sets its name, address and custom fields, saves it, and records the
        /// mapping again. Any exception in that part sends the customer to _failCustomers. Errors
        /// on single contacts do not fail the company.
        /// </summary>
        private void ProcessCustomerRecord(Customer customer)
        {
            // Declared outside the try so the catch can pass them to DeleteCompany; actCompany is
            // still null if the failure happens before the lookup.
            bool isNewCompany = false;
            Act.Framework.Companies.Company actCompany = null;
            try
            {
                // True only when UniqueId as given in the input parses as a GUID. A value such as
                // "12345" makes the Guid constructor throw, and the empty catch leaves this false.
                // An id filled in later from the lookup is not counted.
                bool isActId = false;
                try
                {
                    if (!string.IsNullOrEmpty(customer.UniqueId))
                    {
                        new Guid(customer.UniqueId);
                        isActId = true;
                    }
                }
                catch { }
                //Check the company has been mapped between quaberia and act
                if (string.IsNullOrEmpty(customer.Id) && string.IsNullOrEmpty(customer.UniqueId))
                    throw new Exception(string.Format("Company Id and Unique Id cannot be null: {0}", customer.CompanyName));
                else if (string.IsNullOrEmpty(customer.UniqueId)) //the unique id is empty - perform lookup on external system to get unique id
                    customer.UniqueId = RunTime.Truth.GetInternalId(customer, customer.Id, Parent.Id);
                else if (string.IsNullOrEmpty(RunTime.Truth.GetInternalId(customer, customer.Id, Parent.Id)))
                    //not in the lookup, ensure the record is in the lookup
                    RunTime.Truth.InsertRecord(customer, customer.UniqueId, customer.Id, Parent.Id);
                else
                    RunTime.Truth.UpdateExternalId(customer, customer.UniqueId, customer.Id, Parent.Id);
                
                //Check if this company already exists in ACT!
                actCompany = CompanyHelper.GetCompany(customer.UniqueId, ActCompany.Framework);
                // When the id matches no company, a GUID-shaped UniqueId means the record was
                // expected to exist in ACT!, so the customer fails instead of being created again;
                // any other id leads to a new company.
                if (actCompany == null)
                {
                    //If this is not due to an id in Act, 'fail' the Company
                    if (isActId)
                        throw new Exception(string.Format("Company with Id '{0}' and UniqueId '{1}' was not imported as a Company with matching ID could not be found in ACT!. The ACT! Company may have been deleted, or an earlier backup restored; ensure that you are connecting to the correct data sources. If the Company needs to be imported into ACT! as a new Company then you will need to remove the UniqueId from the XML.", customer.Id ?? string.Empty, customer.UniqueId ?? string.Empty));
                    // Marked as new so that later steps insert, rather than update, the lookup
                    // entry, and so the catch passes true to DeleteCompany.
                    actCompany = ActCompany.Framework.Companies.CreateCompany();
                    isNewCompany = true;
                }
                //Check for empty or null company name
                if ((!string.IsNullOrWhiteSpace(customer.CompanyName) && isNewCompany) || !isNewCompany)
                {

                    //Set company fields
                    if (!string.IsNullOrWhiteSpace(customer.CompanyName))
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.NAME", customer.CompanyName);
                    else //error message
                    {
                        // Reached only for an existing company with a blank name: its current ACT!
                        // name is kept, and only a warning is recorded. A new company with a blank
                        // name goes to the throw at the end instead.
                        string errorString = string.Format("Company name was not updated on record with Id '{0}', as the company name specified was empty, please provide a valid company name", customer.Id ?? string.Empty);

                        // Warnings go to the workflow log only when logging is available, but they
                        // are always added to the customer's errors.
                        if (RunTime.CanLog)
                            RunTime.ActiveWorkflow.Log.Warning(errorString);

                        customer.Errors.Add(new Error("Import Warning", errorString));
                    }
                    
                    // A null invoice address leaves the address fields of an existing company
                    // unchanged.
                    if (customer.CustomerInvoiceAddress != null)
                    {
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.BUSINESS_LINE1", customer.CustomerInvoiceAddress.Address1);
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.BUSINESS_LINE2", customer.CustomerInvoiceAddress.Address2);
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.BUSINESS_LINE3", customer.CustomerInvoiceAddress.Address3);
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.BUSINESS_CITY", customer.CustomerInvoiceAddress.Town);
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.BUSINESS_STATE", customer.CustomerInvoiceAddress.County);
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.BUSINESS_POSTALCODE", customer.CustomerInvoiceAddress.Postcode);
                        // The country code is converted to a name only when present; otherwise
                        // null is written.
                        actCompany.SetField(ActCompany.Framework, "TBL_COMPANY.BUSINESS_COUNTRYNAME", customer.CustomerInvoiceAddress.Country != null ? CountryHelper.CodeToName(customer.CustomerInvoiceAddress.Country) : null);
                    }
                    // A custom field that cannot be set becomes a warning on the customer and does
                    // not stop the import of the company.
                    foreach (CustomField customField in customer.CustomFields)
                    {
                        try
                        {
                            actCompany.SetField(ActCompany.Framework, customField.Name, customField.Value, false, true);
                        }
                        catch (Exception ex)
                        {
                            string errorString = string.Format("Unable to import company custom field: {0} with value {1} - {2}", customField.Name, customField.Value, ex.Message);
                            
                            if (RunTime.CanLog)
                                RunTime.ActiveWorkflow.Log.Warning(errorString);

                            customer.Errors.Add(new Error("Import Warning", errorString));
                        }
                    }

                    //save company to ACT!
                    actCompany.Update();
                    // After Update, the ACT! record id becomes the UniqueId, which gives a newly
                    // created company its generated id in the output.
                    customer.UniqueId = actCompany.ID.ToString();

                    // A new company gets a fresh lookup entry; an existing one has its internal id
                    // updated.
                    if (isNewCompany)
                        RunTime.Truth.InsertRecord(customer, customer.UniqueId, customer.Id, RunTime.ActiveWorkflow.Id);
                    else
                        RunTime.Truth.UpdateInternalId(customer, customer.UniqueId, customer.Id, RunTime.ActiveWorkflow.Id);

                    //Handle each contact
                    if (customer.Contacts != null)
                    {
                        // A failing contact is marked with an error on the contact itself and
                        // removed, while the company and its other contacts still count as a
                        // success.
                        for (int i = 0; i < customer.Contacts.Count; i++)
                        {
                            // Declared inside the loop and filled by ProcessQuaberiaContact
                            // through ref, so the catch can hand this contact and its isNewContact
                            // flag to DeleteContact.
                            Act.Framework.Contacts.Contact actContact = null;
                            bool isNewContact = false;
                            try
                            {
                                //Process contact is create/update the new contact in ACT!
                                ContactHelper.ProcessQuaberiaContact(customer.Contacts[i], ActCompany.Framework, ref actContact, out isNewContact, CreateFollowUp, true);
                                // The contact is linked to the saved company before its own
                                // Update, so the link is stored with it.
                                actContact.SetCompanyLink(actCompany);
                                actContact.Update();
                                // Contacts join only the first group found for GroupName.
                                if (_groupList != null && _groupList.Count > 0)
                                {
                                    var group = _groupList[0];
                                    group.AppendStaticContacts(ActCompany.Framework.Contacts.GetContactAsContactList(actContact));
                                    group.Update();
                                }
                            }
                            catch (Exception ex)
                            {
                                // The workflow log gets the full exception; the contact's error
                                // entry keeps only its message.
                                if (RunTime.CanLog) RunTime.ActiveWorkflow.Log.Error(new Exception(string.Format("Unable to import contact record"), ex));
                                customer.Contacts[i].Errors.Add(new Error("Import Error", string.Format("Unable to import contact record - {0}", ex.Message)));
                                //If something has gone wrong with the contact, don't save it
                                ContactHelper.DeleteContact(ActCompany.Framework, actContact, isNewContact);
                            }
                        }
                    }
                    customer.UniqueId = actCompany.ID.ToString();

                    // Reached only after the company has been saved; contact errors travel along
                    // inside this customer.
                    _successCustomers.Add(customer);
                }
                else
                {
                    // A new company with an empty name gets here after it was created, so the
                    // catch passes it to DeleteCompany as a new record.
                    throw new Exception(string.Format("Company with Id '{0}' was not imported as the company name specified was empty, please provide a valid company name", customer.Id ?? string.Empty));
                }
            }
            catch (Exception ex)
            {
                // The message of any failure in this method becomes the customer's "Import Error"
                // in the fail file.
                customer.Errors.Add(new Error("Import Error", ex.Message));
                _failCustomers.Add(customer);
                CompanyHelper.DeleteCompany(ActCompany.Framework, actCompany, isNewCompany);
            }
        }

        /// <summary>
        /// Looks up the contact by UniqueId first. If none is found, it searches for a contact by
        /// company name or business email and takes the first match. If that also finds nothing, it
        /// creates a new one. It then writes the standard and custom fields, saves the contact,
        /// adds notes, links the company, joins the first group, and adds a follow-up plus the
        /// input activities.
        /// </summary>
        private void CreateContact(Contact contact, Act.Framework.Companies.Company company)
        {
            Act.Framework.Contacts.Contact actContact = ContactHelper.GetContact(contact.UniqueId, ActCompany.Framework);

            if (actContact == null)
            {
                var companyCriteriaColumn = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_CONTACT.COMPANYNAME", true);
                var emailCriteriaColumn = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_CONTACT.BUSINESS_EMAIL", true);
                // The second criterion uses Or, so a contact matches on equal company name or on
                // equal business email; for example, a contact with the same email at another
                // company is still matched.
                Act.Framework.Lookups.Criteria[] criterias = new Act.Framework.Lookups.Criteria[]
                {
                    new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.And, 0, 0, companyCriteriaColumn, Act.Framework.Lookups.OperatorEnum.Equals, contact.Company),
                    new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.Or, 0, 0, emailCriteriaColumn, Act.Framework.Lookups.OperatorEnum.Equals, contact.Email)
                };

                // Only the first contact of the lookup result is used, whatever the number of
                // matches.
                var contactList = ActCompany.Framework.Lookups.LookupContactsReplace(criterias, true, false).GetContacts(null);
                if (contactList.Count > 0)
                    actContact = contactList[0];
            }

            if (actContact == null)
                actContact = ActCompany.Framework.Contacts.CreateContact();

            actContact.FullName = contact.FullName;
            actContact.Company = contact.Company;
            // A null input value is written as an empty string, so fields missing from the input
            // clear any existing value in ACT!.
            actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE1", true] = contact.Address1 ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE2", true] = contact.Address2 ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE3", true] = contact.Address3 ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.BUSINESS_CITY", true] = contact.Town ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.BUSINESS_STATE", true] = contact.County ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.BUSINESS_POSTALCODE", true] = contact.Postcode ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.BUSINESS_PHONE", true] = contact.Telephone ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.BUSINESS_COUNTRYNAME", true] = CountryHelper.CodeToName(contact.Country);
            actContact.ContactFields["TBL_CONTACT.BUSINESS_EMAIL", true] = contact.Email  ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.MOBILE_PHONE", true] = contact.Mobile ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.FAX_PHONE", true] = contact.Fax ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.SALUTATION", true] = contact.Forename ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.LASTRESULTS", true] = contact.LastResults ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.REFERREDBY", true] = contact.ReferredBy ?? string.Empty;

            // A null Birthdate converts to an empty string and is skipped. The year check drops
            // placeholder dates, for example DateTime.MinValue with year 1.
            if (!string.IsNullOrEmpty(Convert.ToString(contact.Birthdate)))
                if (contact.Birthdate.Value.Year > 1800)
                    actContact.ContactFields["TBL_CONTACT.BIRTHDATE", true] = contact.Birthdate;
            
            // Declared outside the loop so the catch can name the field that failed.
            string fieldName = string.Empty;
            foreach (CustomField customField in contact.CustomFields)
            {
                try
                {
                    // A field named "Region" becomes "TBL_CONTACT.Region". The PropertyType name
                    // of its descriptor selects the parser, and any other type is written as the
                    // raw string.
                    fieldName = string.Format("TBL_CONTACT.{0}", customField.Name);
                    switch (ActCompany.Framework.Contacts.GetContactFieldDescriptor(fieldName, true).PropertyType.Name)
                    {
                        case "DateTime":
                            actContact.ContactFields[fieldName, true] = DateTime.Parse(customField.Value);
                            break;
                        case "Decimal":
                            actContact.ContactFields[fieldName, true] = Decimal.Parse(customField.Value);
                            break;
                        case "Boolean":
                            // Boolean.Parse accepts only "True" or "False" in any case; other
                            // text, such as "1", throws and becomes a warning.
                            actContact.ContactFields[fieldName, true] = Boolean.Parse(customField.Value);
                            break;
                        default:
                            actContact.ContactFields[fieldName, true] = customField.Value;
                            break;
                    }
                }
                catch (Exception)
                {
                    // Parse failures and unknown field names both end here; the field is skipped
                    // and the contact is still saved.
                    _log.Warning(string.Format("Unable to export customer custom field: {0}", fieldName));
                }
            }

            actContact.ContactFields["TBL_CONTACT.SPOUSENAME", true] = contact.Spouse ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.CATEGORY", true] = contact.Status ?? string.Empty;
            actContact.ContactFields["TBL_CONTACT.CONTACTWEBADDRESS", true] = contact.Website ?? string.Empty;
            // Saved before the notes so they are created against the stored contact.
            actContact.Update();

            // Every note uses the first note type ACT! returns, the current time and a
            // non-confidential flag; only the note text comes from the input.
            foreach (Note note in contact.Notes)
            {
                Act.Framework.Notes.NoteType noteType;
                string noteText;
                DateTime dateTime = DateTime.Now;
                bool confidential = false;
                noteType = ActCompany.Framework.Notes.GetNoteTypes()[0];
                noteText = note.Text ?? string.Empty;
                var actNote = ActCompany.Framework.Notes.CreateNote(noteType, noteText, dateTime, confidential, actContact);
                actNote.Update();
                noteType = null;
            }

            // Links the contact to the given company and adds it to the first group, as
            // ProcessCustomerRecord does.
            actContact.SetCompanyLink(company);
            if (_groupList != null && _groupList.Count > 0)
            {
                var group = _groupList[0];
                group.AppendStaticContacts(ActCompany.Framework.Contacts.GetContactAsContactList(actContact));
                group.Update();
            }

            // The follow-up is due at the current time and names the company in its details.
            if (CreateFollowUp)
            {
                Activity follow = new Activity()
                {
                    Name = "Follow-up",
                    Details = string.Format("Follow-up the created contact from customer {0}.", company.Name),
                    DueDate = DateTime.Now,
                };
                ContactHelper.AddActivity(ActCompany.Framework, actContact, follow);
            }

            // Activities from the input are added after the follow-up.
            foreach (Activity activity in contact.Activities)
                ContactHelper.AddActivity(ActCompany.Framework, actContact, activity);
        }
    }
}
