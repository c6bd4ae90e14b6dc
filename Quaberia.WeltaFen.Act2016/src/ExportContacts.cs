/*
 * Exports Sage ACT! contacts to an XML file as Customer records inside a Company object.
 * RunInternal opens the output stream, connects, and picks the contacts: all of them, those
 * matched by a saved filter file, or those edited since the last run. It converts each one through
 * GetContact and then serializes the collected Company to the stream, even when the connection or
 * the lookup failed. GetContact reads the ContactCustomFields setting and the framework connection
 * held by the base task, so it only works after Connect has succeeded inside RunInternal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using WeltaFen.Act2016.Extensions;
using WeltaFen.Act2016.Helpers;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;

namespace WeltaFen.Act2016
{
    [Serializable]
    [Task("Export Contacts", "Workflow")]
    [HelpLink("act/export-contacts.html")]
    public class ExportContacts : BaseSageActTask
    {
        #region Parameters

        /// <summary>
        /// Holds the log passed to the current run. It is assigned at the start of RunInternal and
        /// kept out of XML and the property grid.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        private ILog _log;

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("Name of the file to export.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// When false, the lookup is limited either by the filter file or by edit dates after the
        /// inherited LastRan value.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("By default only records modified since the last time this task was run will be exported.")]
        public bool ExportAll { get; set; }

        /// <summary>
        /// Only used when ExportAll is false. An empty value, or a path to a file that does not
        /// exist, falls back to the edit-date window.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filter File")]
        [Description("Path to the file containing the ACT! filter to use when exporting data.")]
        public QuaberiaObject FilterFile { get; set; }

        /// <summary>
        /// Display names of custom fields passed to ContactHelper for each contact. The list starts
        /// empty.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Contact Custom Fields")]
        [Description("List of custom fields to export from Contact records.")]
        public QuaberiaObject ContactCustomFields { get; set; }

        #endregion

        #region Constructors

        public ExportContacts()
        {
            Name = "Export Contacts";

            // Defaults to a relative file name. The filter file and the custom-field list start
            // with no value.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"act_export_contacts.xml");
            FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ContactCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }

        #endregion

        #region Task Methods

        /// <summary>
        /// Success or failure is reported through the inherited LastResult, ErrorCount, InCount and
        /// OutCount. The returned object stays an empty file value unless the output file was
        /// opened and written.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            _log = log;

            // Create the task return file
            QuaberiaObject taskReturnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            // Create a new component object to hold the company
            Company company = new Company();

            try
            {
                // The stream is opened before connecting, so the output file is created and
                // receives a serialized Company even when the connection or the lookup fails. In
                // that case it holds no customers, or only those gathered before the error.
                using (Stream stream = OutputFile.OpenWrite("Output File"))
                {
                    if (Connect())
                    {
                        try
                        {
                            Act.Framework.Contacts.ContactList contacts = null;

                            if (ExportAll == true)
                            {
                                // Get all contacts
                                contacts = ActCompany.Framework.Contacts.GetContacts((Act.Shared.Collections.SortCriteria[])null);
                            }
                            else
                            {
                                Act.Framework.Lookups.Criteria[] criteria = null;
                                // A filter file takes precedence over the date window. Its saved
                                // lookup criteria are loaded through the framework when the path
                                // is set and the file exists.
                                if (!string.IsNullOrEmpty(FilterFile) && File.Exists(FilterFile))
                                {
                                    criteria = FilterFile.CallFileReadFunction<Act.Framework.Lookups.Criteria[]>(f => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
                                }
                                else
                                {
                                    // Add date filter
                                    Act.Framework.Lookups.CriteriaColumn criteriaColumnEditDate = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_CONTACT.EDITDATE");

                                    // Edit-date window in UTC: later than LastRan and no later
                                    // than now. For example, with the local clock at UTC+1 and
                                    // LastRan at 10:00 local, the lower bound is sent as
                                    // T09:00:00. A contact edited exactly at LastRan is left out.
                                    criteria = new Act.Framework.Lookups.Criteria[] {
                                        new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.And, 0, 0, criteriaColumnEditDate, Act.Framework.Lookups.OperatorEnum.GreaterThan, TimeZoneInfo.ConvertTimeToUtc(LastRan).ToString(@"yyyy-MM-ddTHH:mm:ss")),
                                        new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.None, 0, 0, criteriaColumnEditDate, Act.Framework.Lookups.OperatorEnum.LessThanOrEqualTo, TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString(@"yyyy-MM-ddTHH:mm:ss"))
                                    };
                                }

                                // Lock results and get all contacts
                                contacts = ActCompany.Framework.Lookups.LookupContactsReplace(criteria, true, true).GetContacts();
                            }
                            // InCount is the number looked up. OutCount, set after the try blocks,
                            // is the number actually added, which is lower when the run is
                            // cancelled.
                            InCount = contacts.Count;
                            // Held as a float so that index / count below is a fractional division
                            // rather than an integer one.
                            float count = contacts.Count;

                            int index = 0;
                            // Iterate through all contacts
                            foreach (Act.Framework.Contacts.Contact actContact in contacts)
                            {
                                // Cancelling stops the loop, but the run is still marked
                                // successful and the contacts gathered so far are written.
                                if (progress.Cancelled)
                                    break;

                                company.Customers.Add(GetContact(actContact));

                                // Progress uses the index before it is incremented: with 4
                                // contacts the updates are 0, 25, 50 and 75, and 100 is only
                                // reached by progress.Complete. An empty list never enters the
                                // loop, so count is never zero here.
                                progress.Update(Convert.ToInt32(index++ / count * 100.0));
                            }

                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            // A failure while loading or converting contacts is logged and
                            // counted, but the stream stays open, so the partial Company is still
                            // serialized below.
                            log.Error(ex);

                            LastResult = ResultCode.Fail;
                            ErrorCount++;
                        }
                    }
                    else
                    {
                        log.Error("No connection to Sage ACT!");
                        LastResult = ResultCode.Fail;
                    }

                    log.Info(string.Format("{0} Contacts exported to '{1}'", company.Customers.Count, OutputFile));

                    // Serialize the company as Xml and write it to the file
                    SerializeStreamHelper.Serialize<Company>(stream, company); ;

                    taskReturnFile = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // Reached when the output file cannot be opened or serialization fails.
                // taskReturnFile then keeps its empty value.
                log.Error(ex);
                LastResult = ResultCode.Fail;
                ErrorCount++;
            }

            // Runs on every path, so OutCount reflects whatever was collected, even after a
            // failure.
            OutCount = company.Customers.Count;

            progress.Complete();

            return taskReturnFile;
        }

        /// <summary>
        /// Builds one Customer from an ACT! contact. ContactHelper fills the invoice address,
        /// record-level data is moved up onto the Customer, and a delivery address is built from
        /// the contact's home fields.
        /// </summary>
        private Customer GetContact(Act.Framework.Contacts.Contact actContact)
        {
            Customer c = new Customer();

            // If reading the custom-field list throws, this empty array stays and the contact is
            // exported without custom fields.
            string[] customFields = new string[0];
            try
            {
                //Custom Fields
                System.Collections.Generic.List<string> customFieldName = ContactCustomFields;
                customFields = new string[customFieldName.Count];
                for (int i = 0; i <= customFieldName.Count - 1; i++)
                {
                    customFields[i] = customFieldName[i];
                }
            }
            catch
            {
            }

            // The invoice address returned here also carries the ids, activities, custom fields,
            // groups, notes and errors that are moved onto the Customer below.
            c.CustomerInvoiceAddress = ContactHelper.ProcessActContact(actContact, ActCompany.Framework, customFields);
            c.UniqueId = c.CustomerInvoiceAddress.UniqueId;
            c.Id = c.CustomerInvoiceAddress.Id;
            // A contact not linked to a company has an empty GUID and gets an empty ParentId
            // rather than a string of zeros.
            c.ParentId = actContact.CompanyID != Guid.Empty ? actContact.CompanyID.ToString() : string.Empty;
            c.Activities = c.CustomerInvoiceAddress.Activities;
            c.CustomFields = c.CustomerInvoiceAddress.CustomFields;
            c.Groups = c.CustomerInvoiceAddress.Groups;
            c.Notes = c.CustomerInvoiceAddress.Notes;
            c.Errors = c.CustomerInvoiceAddress.Errors;

            c.CompanyName = c.CustomerInvoiceAddress.Company;

            // Clearing these after copying leaves the data on the Customer only, so the invoice
            // address keeps just name and address details.
            c.CustomerInvoiceAddress.Id = null;
            c.CustomerInvoiceAddress.UniqueId = null;
            c.CustomerInvoiceAddress.Activities = null;
            c.CustomerInvoiceAddress.CustomFields = null;
            c.CustomerInvoiceAddress.Groups = null;
            c.CustomerInvoiceAddress.Notes = null;
            c.CustomerInvoiceAddress.Errors = null;

            // Get address details
            c.CustomerDeliveryAddress = new Contact();
            // The delivery address reuses the invoice name and company, but takes its address,
            // phone and email from the contact's home and personal fields.
            c.CustomerDeliveryAddress.Title = c.CustomerInvoiceAddress.Title;
            c.CustomerDeliveryAddress.Forename = c.CustomerInvoiceAddress.Forename;
            c.CustomerDeliveryAddress.Middlename = c.CustomerInvoiceAddress.Middlename;
            c.CustomerDeliveryAddress.Surname = c.CustomerInvoiceAddress.Surname;
            c.CustomerDeliveryAddress.Company = c.CustomerInvoiceAddress.Company;

            c.CustomerDeliveryAddress.Address1 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE1");
            c.CustomerDeliveryAddress.Address2 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE2");
            c.CustomerDeliveryAddress.Address3 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE3");
            c.CustomerDeliveryAddress.Town = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_CITY");
            c.CustomerDeliveryAddress.County = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_STATE");
            // The country name is converted to a code through CountryHelper, while the other
            // fields are copied as read.
            c.CustomerDeliveryAddress.Country = CountryHelper.NameToCode(actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_COUNTRYNAME"));
            c.CustomerDeliveryAddress.Postcode = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_POSTALCODE");
            c.CustomerDeliveryAddress.Telephone = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_PHONE");
            c.CustomerDeliveryAddress.Email = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.PERSONAL_EMAIL");

            return c;
        }

        #endregion
    }
}
