/*
 * Exports Sage ACT! opportunities to an XML file as SalesOrder records inside a Company object.
 * RunInternal follows the same path as the contact export: open the output stream, connect, and
 * select opportunities (all of them, those matched by a filter file, or those edited since the
 * last run). It converts each one through GetOpportunity and serializes the Company whatever the
 * outcome. GetOpportunity maps the first linked contact's business address, the chosen custom
 * fields and the opportunity's products onto the sales order. It logs custom-field errors through
 * _log, so it depends on RunInternal having stored the log first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Helpers;
using Quaberia.Core.Extensions;

namespace WeltaFen.Act2016
{
    [Serializable]
    [Task("Export Opportunities", "Workflow")]
    [HelpLink("act/export-opportunities.html")]
    public class ExportOpportunities : BaseSageActTask
    {
        #region Parameters

        /// <summary>
        /// Set at the start of RunInternal so GetOpportunity can log failures on single fields. It
        /// is not serialized or shown.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        private ILog _log;

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("Name of the file to export.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// When false, the lookup is limited by the filter file or by edit dates after the
        /// inherited LastRan value.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("By default only records modified since the last time this task was run will be exported.")]
        public bool ExportAll { get; set; }

        /// <summary>
        /// Only used when ExportAll is false. An empty value or a missing file falls back to the
        /// edit-date window.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filter File")]
        [Description("Path to the file containing the ACT! filter to use when exporting data.")]
        public QuaberiaObject FilterFile { get; set; }

        /// <summary>
        /// Display names matched against the display names of the opportunity field descriptors.
        /// Names with no match add nothing.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Opportunity Custom Fields")]
        [Description("List of custom fields to export from Opportunity records.")]
        public QuaberiaObject OpportunityCustomFields { get; set; }

        #endregion

        #region Constructors

        public ExportOpportunities()
        {
            Name = "Export Opportunities";

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"act_export_opportunities.xml");
            FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OpportunityCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }

        #endregion

        #region Task Methods

        /// <summary>
        /// Results are reported through the inherited LastResult, ErrorCount, InCount and OutCount.
        /// The returned file value is only filled in once the output file has been written.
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
                // Opened before connecting, so the file is always written with a Company, which is
                // empty or partial when the connection, lookup or conversion fails.
                using (Stream stream = OutputFile.OpenWrite("Output File"))
                {
                    if (Connect())
                    {
                        try
                        {
                            Act.Framework.Opportunities.OpportunityList opportunities = null;

                            if (ExportAll == true)
                            {
                                // Get all opportunities
                                opportunities = ActCompany.Framework.Opportunities.GetOpportunities((Act.Shared.Collections.SortCriteria[])null);
                            }
                            else
                            {
                                Act.Framework.Lookups.Criteria[] criteria;
                                // A saved filter file wins over the date window when the path is
                                // set and the file exists.
                                if (!string.IsNullOrEmpty(FilterFile) && File.Exists(FilterFile))
                                {
                                    criteria = FilterFile.CallFileReadFunction<Act.Framework.Lookups.Criteria[]>(f => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
                                }
                                else
                                {
                                    // Add date filter
                                    Act.Framework.Lookups.CriteriaColumn criteriaColumnEditDate = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_OPPORTUNITY.EDITDATE");
                                    // Selects opportunities edited after LastRan and up to now,
                                    // with both times converted to UTC and formatted as text. An
                                    // edit made exactly at LastRan is not included.
                                    criteria = new Act.Framework.Lookups.Criteria[] {
                                        new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.And, 0, 0, criteriaColumnEditDate, Act.Framework.Lookups.OperatorEnum.GreaterThan, TimeZoneInfo.ConvertTimeToUtc(LastRan).ToString(@"yyyy-MM-ddTHH:mm:ss")),
                                        new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.None, 0, 0, criteriaColumnEditDate, Act.Framework.Lookups.OperatorEnum.LessThanOrEqualTo, TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString(@"yyyy-MM-ddTHH:mm:ss"))
                                    };
                                }
                                // Get all matching opportunities
                                opportunities = ActCompany.Framework.Lookups.LookupOpportunitiesReplace(criteria).GetOpportunities();
                            }
                            // InCount is how many were selected. OutCount is how many sales orders
                            // were built, which is lower after cancellation.
                            InCount = opportunities.Count;
                            float count = opportunities.Count;

                            int index = 0;
                            // Iterate through all opportunities
                            foreach (Act.Framework.Opportunities.Opportunity actOpportunity in opportunities)
                            {
                                if (progress.Cancelled)
                                    break;

                                company.SalesOrders.Add(GetOpportunity(actOpportunity));

                                // count is a float, so the division is fractional: with 5
                                // opportunities the updates are 0, 20, 40, 60 and 80, and
                                // progress.Complete supplies the 100.
                                progress.Update(Convert.ToInt32(index++ / count * 100.0));
                            }

                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            // Logged and counted, but the partial Company is still serialized
                            // below.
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

                    log.Info(string.Format("{0} Opportunities exported to '{1}'", company.SalesOrders.Count, OutputFile));

                    // Serialize the company as Xml and write it to the file
                    SerializeStreamHelper.Serialize<Company>(stream, company); ;

                    taskReturnFile = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // Covers failures while opening the file or serializing. taskReturnFile then stays
                // empty.
                log.Error(ex);
                LastResult = ResultCode.Fail;
                ErrorCount++;
            }

            OutCount = company.SalesOrders.Count;

            progress.Complete();

            return taskReturnFile;
        }

        /// <summary>
        /// Maps one ACT! opportunity onto a SalesOrder. The manager becomes TakenBy and the
        /// estimated close date becomes the order date.
        /// </summary>
        private SalesOrder GetOpportunity(Act.Framework.Opportunities.Opportunity opportunity)
        {
            SalesOrder so = new SalesOrder();

            // Basic information
            so.Id = opportunity.ID.ToString();
            so.SalesOrderDate = opportunity.EstimatedCloseDate;
            so.TakenBy = opportunity.Manager;

            Act.Framework.Contacts.ContactList contacts = opportunity.GetContacts();

            so.Process = opportunity.Stage.Process.Name;
            so.Status = opportunity.Status.ToString();
            so.Stage = opportunity.Stage.Name;


            // Only the first linked contact is used. An opportunity with no contacts keeps
            // whatever addresses SalesOrder starts with.
            if (contacts.Count > 0)
            {
                Act.Framework.Contacts.Contact contact = contacts[0];

                Contact address = new Contact();
                address.Company = contact.Company;
                address.Forename = contact.FirstName;
                address.Surname = contact.LastName;
                // Business fields are read by column name and converted with Convert.ToString,
                // which turns a null field value into an empty string.
                address.Address1 = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_LINE1"]);
                address.Address2 = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_LINE2"]);
                address.Address3 = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_LINE3"]);
                address.Town = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_CITY"]);
                address.County = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_STATE"]);
                string countryString = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_COUNTRYNAME"]);
                // The country name is mapped to a code through CountryHelper.
                address.Country = CountryHelper.NameToCode(countryString);
                address.Postcode = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_POSTALCODE"]);
                address.Telephone = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_PHONE"]);
                address.Email = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_EMAIL"]);
                address.Mobile = Convert.ToString(contact.ContactFields["TBL_CONTACT.MOBILE_PHONE"]);
                address.Fax = Convert.ToString(contact.ContactFields["TBL_CONTACT.FAX_PHONE"]);
                address.Website = Convert.ToString(contact.ContactFields["TBL_CONTACT.CONTACTWEBADDRESS"]);

                // The order address and the delivery address refer to the same Contact instance,
                // so a later change to one shows in both.
                so.SalesOrderAddress = address;
                so.SalesOrderDeliveryAddress = address;
            }


            // Export Custom Fields
            string[] customFields = new string[0];
            // If reading the custom-field setting throws, this empty array stays and no custom
            // fields are exported.
            try
            {
                List<string> ocus = OpportunityCustomFields;
                customFields = new string[ocus.Count];
                for (int i = 0; i <= ocus.Count - 1; i++)
                {
                    customFields[i] = ocus[i];
                }
            }
            catch
            {

            }

            foreach (string customField in customFields)
            {
                // The name "Record Manager" adds no custom field entry, and the loop moves on to
                // the next name.
                if (customField == "Record Manager")
                {
                    string actRecordManager = opportunity.Manager;
                    continue;
                }

                // Blank entries in the list are skipped.
                if (string.IsNullOrEmpty(customField))
                    continue;

                try
                {
                    // Each name is compared with every descriptor's display name, stopping at the
                    // first match. A name with no match adds nothing.
                    foreach (DBFieldDescriptor fieldDescriptor in ActCompany.Framework.Opportunities.GetFieldDescriptors())
                    {
                        if (fieldDescriptor.DisplayName.ToString() == customField)
                        {
                            object value = fieldDescriptor.GetValue(opportunity);

                            string strValue = string.Empty;
                            // A null field value is exported as an empty string rather than being
                            // left out.
                            if (value != null)
                                strValue = value.ToString();

                            so.CustomFields.Add(new CustomField(customField, strValue));
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one field is logged with the field name, and the loop continues
                    // with the remaining fields.
                    _log.Error(new Exception(string.Format("Unable to export opportunity custom field: {0}", customField), ex));
                }
            }



            // Export Opportunity Products
            foreach (Act.Framework.Opportunities.OpportunityProduct product in opportunity.GetProducts((Act.Shared.Collections.SortCriteria[])null))
            {
                // Each opportunity product becomes one order line. Quantity, price and discount
                // are cast to double, with the discount placed in the percentage field.
                Item item = new Item();
                item.Name = product.Name;
                item.Sku = product.ItemNumber;
                item.QtyOrdered = (double)product.Quantity;
                item.UnitPrice = (double)product.Price;
                item.UnitDiscountPercentage = (double)product.Discount;
                so.SalesOrderItems.Add(item);
            }

            return so;
        }
        #endregion
    }
}
