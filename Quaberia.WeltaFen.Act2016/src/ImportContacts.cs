/*
 * Imports customers from a serialized Company file into ACT! as contacts, and sorts each record
 * into a success or a fail output file. RunInternal opens all three files, connects and
 * deserializes the input, then hands each Customer to ProcessCustomerRecord, which fills the
 * shared _successCustomers and _failCustomers collections. ProcessCustomerRecord pushes the
 * customer's invoice address through ContactHelper as a single contact, then adds the delivery
 * address, the optional group membership and the company link. Both output files are written after
 * the loop, even when the connection or deserialization fails, so they may hold partial or empty
 * lists.
 */
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using WeltaFen.Act2016.Extensions;
using WeltaFen.Act2016.Helpers;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Act.Framework.Groups;
using Quaberia.Core;

namespace WeltaFen.Act2016
{
    [Serializable]
    [Task("Import Contacts", "Workflow")]
    [HelpLink("act/import-contacts.html")]
    public class ImportContacts : BaseSageActTask
    {
        #region Private Global Variables

        /// <summary>
        /// Customers that were imported; reset at the start of each run and serialized to the
        /// success file at its end.
        /// </summary>
        [XmlIgnore]
        private CustomerCollection _successCustomers;
        /// <summary>
        /// Customers that threw during import, each with an Import Error added; serialized to the
        /// fail file.
        /// </summary>
        [XmlIgnore]
        private CustomerCollection _failCustomers;
        /// <summary>
        /// Groups matching GroupName, looked up once per run. It is null when no group name is set,
        /// and only its first entry is used.
        /// </summary>
        [XmlIgnore]
        private GroupList _groupList;

        [XmlIgnore]
        private ILog _log;

        #endregion Private Global Variables

        #region Settings

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Group Name")]
        [Description("Group to associate imported contacts to.")]
        public QuaberiaObject GroupName { get; set; }

        [Category("Import Settings")]
        [DisplayName("Create Follow Up")]
        [Description("")]
        public bool CreateFollowUp { get; set; }

        #endregion Settings

        /// <summary>
        /// True when GroupName converts to a non-empty string; it decides whether the group lookup
        /// runs at all.
        /// </summary>
        [XmlIgnore]
        private bool AddToGroup => !string.IsNullOrEmpty((string)GroupName);

        #region Constructors

        public ImportContacts()
        {
            Name = "Import Contacts";

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Default output names; the input file has no default and must be set.
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_import_contacts_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_import_contacts_fail.xml");
        }

        #endregion Constructors

        #region Implementation

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            _log = log;
            // Stays an empty file value if opening any of the three files throws, since it is only
            // replaced after the outputs are written.
            var rtnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            var company = new Company();
            _successCustomers = new CustomerCollection();
            _failCustomers = new CustomerCollection();

            try
            {
                // All three files are opened before connecting, so a bad path on any of them fails
                // the whole run before ACT! is touched.
                using (var stream = InputFile.OpenRead("Input File"))
                using (var successStream = SuccessFile.OpenWrite("Success File"))
                using (var failStream = FailFile.OpenWrite("Fail File"))
                {
                    if (Connect())
                    {
                        try
                        {
                            company = stream.Deserialize<Company>();
                            // InCount is the number of input customers, whether or not they
                            // import.
                            int iTotalRecords = InCount = company.Customers.Count;
                            int iRecordCount = 0;
                            _groupList = AddToGroup ? GroupHelper.GetGroups((string)GroupName, ActCompany.Framework) : null;

                            foreach (Customer customer in company.Customers)
                            {
                                ProcessCustomerRecord(customer);

                                // Bump up the record count and update our progress
                                iRecordCount++;
                                // Percentage of records done: for 3 of 8 records, 3/8.0*100 =
                                // 37.5, which Convert.ToInt32 rounds to 38. With zero records the
                                // loop body never runs, so there is no division by zero.
                                progress.Update(Convert.ToInt32((iRecordCount / (float)iTotalRecords) * 100));
                            }

                            // Able to get this far means the import was a general success.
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

                    // Reached on success and on both failure branches, so the success and fail
                    // files are written with whatever was collected, possibly nothing.
                    company = new Company();
                    company.Customers = _successCustomers;
                    successStream.Serialize(company);
                    rtnObject = SuccessFile.ToTaskReturnFile();
                    // OutCount and ErrorCount come from the collected lists, so they add up to
                    // InCount only when every record was processed.
                    OutCount = _successCustomers.Count;

                    company = new Company();
                    company.Customers = _failCustomers;
                    failStream.Serialize(company);
                    ErrorCount = _failCustomers.Count;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return rtnObject;
        }

        /// <summary>
        /// Imports one customer and files it into the success or fail list; exceptions are caught
        /// here and turn the record into a failure instead of stopping the run.
        /// </summary>
        private void ProcessCustomerRecord(Customer customer)
        {
            try
            {
                bool isCreated = false;

                // The invoice address becomes the ACT! contact, so customer-level identity,
                // activities, custom fields, groups and notes are copied onto it for the helper to
                // process. A missing invoice address becomes an empty contact.
                if (customer.CustomerInvoiceAddress == null) customer.CustomerInvoiceAddress = new WeltaFen.Objects.Contact();
                customer.CustomerInvoiceAddress.UniqueId = customer.UniqueId;
                customer.CustomerInvoiceAddress.Id = customer.Id;
                customer.CustomerInvoiceAddress.Activities = customer.Activities;
                customer.CustomerInvoiceAddress.CustomFields = customer.CustomFields;
                customer.CustomerInvoiceAddress.Groups = customer.Groups;
                customer.CustomerInvoiceAddress.Notes = customer.Notes;
                // The customer's company name wins; the invoice address's own company is kept only
                // when CompanyName is null.
                customer.CustomerInvoiceAddress.Company = customer.CompanyName ?? customer.CustomerInvoiceAddress.Company;

                Act.Framework.Contacts.Contact contact = null;
                try
                {
                    ContactHelper.ProcessQuaberiaContact(customer.CustomerInvoiceAddress, ActCompany.Framework, ref contact, out isCreated, CreateFollowUp, true);
                }
                catch
                {
                    // Undoes a partial import, passing isCreated so the helper knows whether the
                    // contact was new, then rethrows so the outer catch marks the customer as
                    // failed.
                    ContactHelper.DeleteContact(ActCompany.Framework, contact, isCreated);
                    throw;
                }
                finally
                {
                    // Runs on success and on failure. Ids and errors set by the helper move back
                    // to the customer, and the copied fields are cleared off the invoice address
                    // so they are held only at customer level.
                    customer.UniqueId = customer.CustomerInvoiceAddress.UniqueId;
                    customer.Id = customer.CustomerInvoiceAddress.Id;
                    customer.Errors = customer.CustomerInvoiceAddress.Errors;

                    customer.CustomerInvoiceAddress.Id = null;
                    customer.CustomerInvoiceAddress.UniqueId = null;
                    customer.CustomerInvoiceAddress.Activities = null;
                    customer.CustomerInvoiceAddress.CustomFields = null;
                    customer.CustomerInvoiceAddress.Groups = null;
                    customer.CustomerInvoiceAddress.Notes = null;
                    customer.CustomerInvoiceAddress.Errors = null;
                }

                if (customer.CustomerDeliveryAddress != null)
                {
                    // The delivery address goes into the contact's home address, home phone and
                    // personal email fields.
                    contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_LINE1", customer.CustomerDeliveryAddress.Address1, true);
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_LINE2", customer.CustomerDeliveryAddress.Address2, true);
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_LINE3", customer.CustomerDeliveryAddress.Address3, true);
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_CITY", customer.CustomerDeliveryAddress.Town, true);
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_STATE", customer.CustomerDeliveryAddress.County, true);
					// The country code is converted to a name before it is stored. A null country
					// stays null.
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_COUNTRYNAME", customer.CustomerDeliveryAddress.Country != null ? CountryHelper.CodeToName(customer.CustomerDeliveryAddress.Country) : null, true);
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_POSTALCODE", customer.CustomerDeliveryAddress.Postcode, true);
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.HOME_PHONE", customer.CustomerDeliveryAddress.Telephone, true);
					contact.SetField(ActCompany.Framework, "TBL_CONTACT.PERSONAL_EMAIL", customer.CustomerDeliveryAddress.Email, true);
                }

                // Saves the contact fields set so far before group membership and the company link
                // are changed.
                contact.Update();
                if (_groupList != null && _groupList.Count > 0)
                {
                    // Only the first group returned for the name receives the contact.
                    var group = _groupList[0];
                    group.AppendStaticContacts(ActCompany.Framework.Contacts.GetContactAsContactList(contact));
                    group.Update();
                }

                // Now link the company object record if defined. Do this after the contact so if there is a failure to 
                // link the contact still gets included.
                customer.CompanyName = customer.CustomerInvoiceAddress.Company;
                try
                {
                    // CompanyName has just been reloaded from the invoice address, which the
                    // helper may have changed. A null name, or a contact whose link cannot change,
                    // leaves the link alone.
                    if (customer.CompanyName != null && contact.CanChangeCompanyLink)
                    {
                        Act.Framework.Companies.Company company = null;
                        if (contact.CompanyID != Guid.Empty)
                        {
                            company = CompanyHelper.GetCompany(contact.CompanyID.ToString(), ActCompany.Framework);
                        }

                        Act.Framework.Companies.Company parentCompany = null;
                        // Compared case-insensitively: a link to "Acme Ltd" with CompanyName "ACME
                        // LTD" keeps the existing link and leaves parentCompany null, so nothing
                        // changes. A missing or differently named company clears the link first,
                        // and an empty name then leaves the contact unlinked.
                        if (company == null || (company != null && company.Name.ToLower() != customer.CompanyName.ToLower()))
                        {
                            // Company has changed, clear the existing link.
                            contact.ClearCompanyLink();
                            contact.Update();

                            parentCompany = !string.IsNullOrEmpty(customer.CompanyName) ? CompanyHelper.GetCompanyByName(customer.CompanyName, ActCompany.Framework) : null;
                        }

                        // Null when the names matched or no company of that name was found; in the
                        // second case the contact stays without a company.
                        if (parentCompany != null)
                        {
                            contact.SetCompanyLink(parentCompany);
                            contact.Update();
                        }
                    }
                }
                catch (Exception comEx)
                {
                    // A link failure is only a warning: the contact is already saved, so the
                    // customer still goes to the success list.
                    string msg = $"An error occurred when attempting to link the Contact {customer.CustomerInvoiceAddress.FullName} to the parent Company {customer.CompanyName}, the contact will be present in ACT! but without a linked company: {comEx.Message}";
                    customer.Errors.Add(new Error("Import Warning", msg));
                    if (RunTime.CanLog) RunTime.ActiveWorkflow.Log.Warning(msg);
                }

                _successCustomers.Add(customer);
            }
            catch (Exception ex)
            {
                // The exception is logged against the customer Id, and its message is recorded on
                // the customer before it joins the fail list.
                if (RunTime.CanLog) RunTime.ActiveWorkflow.Log.Error(new Exception($"Unable to import contact with Id {customer.Id}", ex));
                customer.Errors.Add(new Error("Import Error", ex.Message));
                _failCustomers.Add(customer);
            }
        }

        #endregion Implementation
    }
}
