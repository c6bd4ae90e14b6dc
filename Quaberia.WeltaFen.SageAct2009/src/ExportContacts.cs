/*
 * Reads contact records from a Sage ACT! database and writes them out as a serialized Company,
 * with one Customer in its Customers list per contact. RunInternal opens the output stream first
 * and connects through the base task. It then picks either every contact or a lookup, built from a
 * saved filter file or from an edit-date window since LastRan, and converts each match with
 * GetContact. GetContact takes the invoice address from ContactHelper, lifts its ids and child
 * lists onto the Customer, and builds a separate delivery address from the home fields. Once the
 * stream is open, the Company is serialized even after a failed connection or lookup, so the file
 * holds whatever was gathered.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Shared.Collections;

using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using WeltaFen.SageAct2009.Extensions;
using WeltaFen.SageAct2009.Helpers;
using WeltaFen.Act2016.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.SageAct2009
{
    /// <summary>
    /// Workflow task whose public properties are the settings a user edits; LastRan, InCount,
    /// OutCount, ErrorCount and LastResult are set here but declared outside this class.
    /// </summary>
    [Serializable]
    [Task("Export Contacts", "Workflow")]
    [HelpLink("act/export-contacts.html")]
    public class ExportContacts: BaseSageActTask
    {
        #region Properties
        
        [Browsable(false)]
        [XmlIgnore]
        private ILog _log;
        
        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("Name of the file to export.")]
        public QuaberiaObject OutputFile { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("By default only records modified since the last time this task was run will be exported.")]
        public bool ExportAll { get; set; }
        
        /// <summary>
        /// Read only when ExportAll is false; when it is blank or names a file that does not exist,
        /// RunInternal falls back to contacts edited since LastRan.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filter File")]
        [Description("Path to the file containing the ACT! filter to use when exporting data.")]
        public QuaberiaObject FilterFile { get; set; }

        /// <summary>
        /// Names of custom fields passed to ContactHelper.ProcessActContact; GetContact reads this
        /// as a List&lt;string&gt; and uses an empty array if that cast fails.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Contact Custom Fields")]
        [Description("List of custom fields to export from Contact records.")]
        public QuaberiaObject ContactCustomFields { get; set; }
        
        #endregion

        #region Constructor
        
        /// <summary>
        /// Defaults are an output file of act_export_contacts.xml, no filter file and an empty
        /// custom field list, so with ExportAll left false a new task exports contacts edited since
        /// its last run.
        /// </summary>
        public ExportContacts()
        {
            Name = "Export Contacts";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_export_contacts.xml");
            FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ContactCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }

        #endregion

        #region Methods
        
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Progress starts at zero and is marked complete only at the very end, after OutCount
            // is recorded.
            progress.Update(0);

            _log = log;

            // Stays an empty file value unless the stream opened and serialization finished, so a
            // following task receives no file name when opening or writing throws.
            QuaberiaObject returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            // Created outside the try blocks so OutCount can still be read from it after any
            // exception.
            Company company = new Company();

            try
            {
                // The stream is opened before connecting, so the output file is created even when
                // the connection then fails.
                using (Stream outstream = OutputFile.OpenWrite("Output File"))
                {
                    // connect to Act
                    if (Connect())
                    {
                        try
                        {
                            ContactList contacts = null;
                            
                            // ExportAll takes every contact and ignores FilterFile entirely.
                            if (ExportAll)
                            {
                                contacts = ActCompany.Framework.Contacts.GetContacts();                                
                            }
                            else // export filtered data
                            {
                                Criteria[] filter = null;
                                // FilterFile is tested as a string, so a blank setting and a path
                                // to a missing file both fall through to the edit-date window.
                                if (!string.IsNullOrEmpty(FilterFile) && File.Exists(FilterFile))
                                {
                                    // load filter file
                                    filter = FilterFile.CallFileReadFunction(f => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
                                }
                                else
                                {
                                    // no filter file, create temporary filter to use records edited since last run
                                    CriteriaColumn col1 = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_CONTACT.EDITDATE", true);
                                    
                                    // The two criteria form a window on EDITDATE: strictly after
                                    // LastRan and at or before now, both converted to UTC and
                                    // written as yyyy-MM-ddTHH:mm:ss with no zone suffix. For
                                    // example, local times of 09:00 and 10:30 in a UTC+1 zone
                                    // become 08:00:00 and 09:30:00.
                                    filter = new Criteria[] {
                                        new Criteria(LogicalOperator.And, 0, 0, col1, OperatorEnum.GreaterThan, TimeZoneInfo.ConvertTimeToUtc(LastRan).ToString("yyyy-MM-ddTHH:mm:ss")),
                                        new Criteria(LogicalOperator.None, 0, 0, col1, OperatorEnum.LessThanEquals, TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss"))
                                    };
                                }

                                // The loaded or generated criteria drive the contact lookup, and
                                // its contacts are what the loop below converts.
                                contacts = ActCompany.Framework.Lookups.LookupContactsReplace(filter, true, true).GetContacts();
                            }
                            
                            // InCount is the number of contacts matched, which can exceed OutCount
                            // when the loop is cancelled part way.
                            InCount = contacts.Count;

                            // Held as a float so the division below yields a fraction rather than
                            // integer zero. With 4 contacts the post-increment reports 0, 25, 50
                            // and 75, and 100 comes only from progress.Complete. An empty list
                            // skips the loop, so no division by zero occurs.
                            float totalContactsToProcess = contacts.Count;
                            int processedContacts = 0;
                            foreach (Act.Framework.Contacts.Contact contact in (DataList)contacts)
                            {
                                // Cancelling stops adding customers but keeps those already
                                // converted, and control still goes on to set LastResult and
                                // serialize that partial Company.
                                if (progress.Cancelled)
                                    break;
                                
                                // convert all the Act data into Quaberia data
                                company.Customers.Add(GetContact(contact));

                                // update progress
                                progress.Update(Convert.ToInt32((processedContacts++ / totalContactsToProcess) * 100));
                            }

                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            // A failure during lookup or conversion is logged and counted, but
                            // control still reaches the serialization below, so customers
                            // converted before the error are written out.
                            log.Error(ex);
                            LastResult = ResultCode.Fail;
                            ErrorCount++;
                        }
                    }
                    else
                    {
                        // ErrorCount is not increased here, unlike in the two catch blocks; an
                        // empty Company is still serialized.
                        log.Error("No connection to Sage ACT!");
                        LastResult = ResultCode.Fail;
                    }
                    
                    // output summary information
                    log.Info($"{company.Customers.Count} Contacts exported to '{OutputFile}'");

                    // save in-memory to disk
                    SerializeStreamHelper.Serialize<Company>(outstream, company);

                    // pass the filename along to the next process
                    returnFile = OutputFile.ToTaskReturnFile();
                }                
            }
            catch (Exception ex)
            {
                // Reached when opening the stream, serializing or building the return file throws;
                // returnFile then stays empty.
                log.Error(ex);
                LastResult = ResultCode.Fail;
                ErrorCount++;
            }
            
            // Counts the customers actually converted and is set even after a failure.
            OutCount = company.Customers.Count;

            progress.Complete();

            return returnFile;
        }

        /// <summary>
        /// Builds one Customer from an ACT! contact by taking the invoice address from
        /// ContactHelper.ProcessActContact, moving its ids and child collections onto the Customer,
        /// and assembling a delivery address from the contact's home fields.
        /// </summary>
        private Customer GetContact(Act.Framework.Contacts.Contact actContact)
        {
            Customer quaberiaContact = new Customer();

            // A fresh array is built on each call; if ContactCustomFields does not convert to a
            // List<string>, the catch leaves it empty.
            string[] customFields = new string[0];
            try
            {
                var custFieldsList = (System.Collections.Generic.List<string>)ContactCustomFields;
                customFields = new string[custFieldsList.Count];
                for (int i = 0; i < custFieldsList.Count; i++)
                {
                    customFields[i] = custFieldsList[i];
                }
            }
            catch
            {
                // Ignore and use empty array
            }

            // Every value copied below comes from this returned address, so it must be assigned
            // first.
            quaberiaContact.CustomerInvoiceAddress = ContactHelper.ProcessActContact(actContact, ActCompany.Framework, customFields);
            quaberiaContact.UniqueId = quaberiaContact.CustomerInvoiceAddress.UniqueId;
            quaberiaContact.Id = quaberiaContact.CustomerInvoiceAddress.Id;
            // Contacts with no linked ACT! company get an empty ParentId instead of the text of
            // Guid.Empty.
            quaberiaContact.ParentId = actContact.CompanyID != Guid.Empty ? actContact.CompanyID.ToString() : string.Empty;
            quaberiaContact.Activities = quaberiaContact.CustomerInvoiceAddress.Activities;
            quaberiaContact.CustomFields = quaberiaContact.CustomerInvoiceAddress.CustomFields;
            quaberiaContact.Groups = quaberiaContact.CustomerInvoiceAddress.Groups;
            quaberiaContact.Notes = quaberiaContact.CustomerInvoiceAddress.Notes;
            quaberiaContact.Errors = quaberiaContact.CustomerInvoiceAddress.Errors;
            quaberiaContact.CompanyName = quaberiaContact.CustomerInvoiceAddress.Company;

            // remove properties which are not part of the account record
            quaberiaContact.CustomerInvoiceAddress.Id = null;
            // These clears must follow the copies above. The Customer keeps its own references to
            // the same values, and only the address's properties become null, so each value is
            // serialized once, on the customer.
            quaberiaContact.CustomerInvoiceAddress.UniqueId = null;
            quaberiaContact.CustomerInvoiceAddress.Activities = null;
            quaberiaContact.CustomerInvoiceAddress.CustomFields = null;
            quaberiaContact.CustomerInvoiceAddress.Groups = null;
            quaberiaContact.CustomerInvoiceAddress.Notes = null;
            quaberiaContact.CustomerInvoiceAddress.Errors = null;
            
            // The delivery address reuses the invoice name and company, but takes street, phone
            // and email from the contact's HOME and PERSONAL fields.
            var deliveryAddress = new WeltaFen.Objects.Contact();
            deliveryAddress.Title = quaberiaContact.CustomerInvoiceAddress.Title;
            deliveryAddress.Forename = quaberiaContact.CustomerInvoiceAddress.Forename;
            deliveryAddress.Middlename = quaberiaContact.CustomerInvoiceAddress.Middlename;
            deliveryAddress.Surname = quaberiaContact.CustomerInvoiceAddress.Surname;
            deliveryAddress.Company = quaberiaContact.CustomerInvoiceAddress.Company;
            deliveryAddress.Address1 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE1", true);
            deliveryAddress.Address2 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE2", true);
            deliveryAddress.Address3 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE3", true);
            deliveryAddress.Town = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_CITY", true);
            deliveryAddress.County = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_STATE", true);
            // The stored country name is turned into a code by CountryHelper.NameToCode before it
            // is saved.
            deliveryAddress.Country = CountryHelper.NameToCode(actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_COUNTRYNAME", true));
            deliveryAddress.Postcode = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_POSTALCODE", true);
            deliveryAddress.Telephone = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_PHONE", true);
            deliveryAddress.Email = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.PERSONAL_EMAIL", true);

            quaberiaContact.CustomerDeliveryAddress = deliveryAddress;

            return quaberiaContact;
        }
        #endregion
    }
}
