/*
 * Reads opportunities from a Sage ACT! database and writes them out as a serialized Company, with
 * one SalesOrder in its SalesOrders list per opportunity. RunInternal opens the output stream and
 * connects through the base task. It then picks either every opportunity or a lookup, driven by a
 * saved filter file or by an edit-date window since LastRan, and GetOpportunity maps each match. A
 * sales order takes its address from the first linked contact's business fields, its custom fields
 * from the opportunity's user fields, and one item per product line. Once the stream is open, the
 * Company is serialized even after a failed connection or lookup.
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
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.SageAct2009
{
    /// <summary>
    /// Workflow task whose public properties are the settings a user edits; the run counters,
    /// LastRan and LastResult are set here but declared outside this class.
    /// </summary>
    [Serializable]
    [Task("Export Opportunities", "Workflow")]
    [HelpLink("act/export-opportunities.html")]
    public class ExportOpportunities : BaseSageActTask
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
        /// Read only when ExportAll is false; a blank value or a path to a missing file falls back
        /// to opportunities edited since LastRan.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Filter File")]
        [Description("Path to the file containing the ACT! filter to use when exporting data.")]
        public QuaberiaObject FilterFile { get; set; }
        
        /// <summary>
        /// Labels of opportunity user fields to export. An empty list, the default, exports every
        /// user field that has a value, and GetOpportunity treats a failed cast to
        /// List&lt;string&gt; the same as an empty list.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Opportunity Custom Fields")]
        [Description("List of custom fields to export from Opportunity records.")]
        public QuaberiaObject OpportunityCustomFields { get; set; }
        #endregion

        #region Constructor
        
        /// <summary>
        /// Defaults are act_export_opportunities.xml, no filter file and no custom field list, so a
        /// new task exports recently edited opportunities with all their filled user fields.
        /// </summary>
        public ExportOpportunities()
        {
            Name = "Export Opportunities";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_export_opportunities.xml");
            FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OpportunityCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// Runs in order: open the stream, connect, choose the records, convert them, then
        /// serialize regardless of how the inner block ended.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            _log = log;
            // Stays an empty file value unless the stream opened and serialization finished, so a
            // following task receives no file name when opening or writing throws.
            QuaberiaObject returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Company company = new Company();

            try
            {
                // The stream is opened before connecting, so the output file exists even when the
                // connection fails.
                using (Stream outstream = OutputFile.OpenWrite("Output File"))
                {
                    // connect to Act
                    if (Connect())
                    {
                        try
                        {
                            Act.Framework.Opportunities.OpportunityList opportunities = null;
                            
                            // ExportAll takes every opportunity and ignores FilterFile.
                            if (ExportAll)
                            {
                                opportunities = ActCompany.Framework.Opportunities.GetOpportunities();                                                           
                            }                            
                            else // export filtered data
                            {
                                Criteria[] filter = null;
                                
                                // FilterFile is compared as a string, so a blank setting and a
                                // missing file both lead to the edit-date window.
                                if (!string.IsNullOrEmpty(FilterFile) && File.Exists(FilterFile))
                                {
                                    // load filter file
                                    filter = FilterFile.CallFileReadFunction(f => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
                                }
                                else
                                {
                                    // no filter file, create temporary filter to use records edited since last run
                                    CriteriaColumn col1 = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_OPPORTUNITY.EDITDATE", true);
                                    
                                    // The window is EDITDATE strictly after LastRan and at or
                                    // before now, both converted to UTC and formatted as
                                    // yyyy-MM-ddTHH:mm:ss without a zone suffix.
                                    filter = new Criteria[] {
                                        new Criteria(LogicalOperator.And, 0, 0, col1, OperatorEnum.GreaterThan, TimeZoneInfo.ConvertTimeToUtc(LastRan).ToString("yyyy-MM-ddTHH:mm:ss")),
                                        new Criteria(LogicalOperator.None, 0, 0, col1, OperatorEnum.LessThanEquals, TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss"))
                                    };
                                }

                                // This lookup takes only the criteria, and its opportunities feed
                                // the loop below.
                                opportunities = ActCompany.Framework.Lookups.LookupOpportunitiesReplace(filter).GetOpportunities();
                            }

                            // InCount is the number matched, which can exceed OutCount when the
                            // loop is cancelled.
                            InCount = opportunities.Count;

                            // Cast to float so the division yields a fraction. With 5
                            // opportunities the post-increment reports 0, 20, 40, 60 and 80, and
                            // an empty list never enters the loop, so no division by zero occurs.
                            var totalOppsToProcess = (float)opportunities.Count;
                            int processedOpps = 0;
                            
                            foreach (Act.Framework.Opportunities.Opportunity opp in (DataList)opportunities)
                            {
                                // Cancelling keeps the orders already converted, and control still
                                // goes on to set LastResult and serialize them.
                                if (progress.Cancelled)
                                    break;
                                
                                company.SalesOrders.Add(GetOpportunity(opp));

                                // update progress
                                progress.Update(Convert.ToInt32((processedOpps++ / totalOppsToProcess) * 100));
                            }

                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            // A lookup or mapping failure is logged and counted, and the orders
                            // built before it are still serialized below.
                            log.Error(ex);
                            LastResult = ResultCode.Fail;
                            ErrorCount++;
                        }
                    }
                    else
                    {
                        // ErrorCount is not increased here; an empty Company is still written.
                        log.Error("No connection to Sage ACT!");
                        LastResult = ResultCode.Fail;
                    }
                    // output summary information
                    log.Info($"{company.SalesOrders.Count} Opportunities exported to '{OutputFile}'");

                    // save in-memory to disk
                    SerializeStreamHelper.Serialize<Company>(outstream, company);

                    // pass the filename along to the next process
                    returnFile = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // Covers failures to open the stream, serialize or build the return file;
                // returnFile then stays empty.
                log.Error(ex);
                LastResult = ResultCode.Fail;
                ErrorCount++;
            }
            
            // Counts the orders actually converted and is set even after a failure.
            OutCount = company.SalesOrders.Count;

            progress.Complete();

            return returnFile;
        }

        /// <summary>
        /// Maps one ACT! opportunity to a SalesOrder, using the estimated close date as the order
        /// date and the creator's name as TakenBy.
        /// </summary>
        private SalesOrder GetOpportunity(Act.Framework.Opportunities.Opportunity opportunity)
        {
            var result = new SalesOrder();

            result.Id = opportunity.ID.ToString();

            result.SalesOrderDate = opportunity.EstimatedCloseDate;
            result.TakenBy = opportunity.CreatorName;

            var contacts = opportunity.Contacts;

            result.Process = opportunity.ProcessName;
            result.Status = opportunity.Status.ToString();
            result.Stage = opportunity.Stage.Name;

            // Only the first linked contact supplies an address and any others are ignored; with
            // no contacts neither address is assigned here.
            if (contacts.Count > 0)
            {
                var contact = contacts[0];

                var customer = new WeltaFen.Objects.Contact();

                customer.Company = contact.Company;
                customer.Forename = contact.FirstName;
                customer.Surname = contact.LastName;

                // Convert.ToString turns a null field value into an empty string rather than
                // throwing.
                customer.Address1 = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_LINE1", true]);
                customer.Address2 = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_LINE2", true]);
                customer.Address3 = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_LINE3", true]);
                customer.Town = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_CITY", true]);
                customer.County = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_STATE", true]);
                string countryName = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_COUNTRYNAME", true]);
                // The business country name is converted to a code by CountryHelper.NameToCode.
                customer.Country = Quaberia.Core.Helpers.CountryHelper.NameToCode(countryName);
                customer.Postcode = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_POSTALCODE", true]);
                customer.Telephone = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_PHONE", true]);
                customer.Email = Convert.ToString(contact.ContactFields["TBL_CONTACT.BUSINESS_EMAIL", true]);
                customer.Mobile = Convert.ToString(contact.ContactFields["TBL_CONTACT.MOBILE_PHONE", true]);
                customer.Fax = Convert.ToString(contact.ContactFields["TBL_CONTACT.FAX_PHONE", true]);
                customer.Website = Convert.ToString(contact.ContactFields["TBL_CONTACT.CONTACTWEBADDRESS", true]);

                // Both properties refer to the same Contact object, so a later change through one
                // is seen through the other.
                result.SalesOrderAddress = customer;
                result.SalesOrderDeliveryAddress = customer;
            }

            // If OpportunityCustomFields does not convert to a List<string>, the catch leaves this
            // empty, which the loop below treats as exporting every filled field.
            string[] customFields = new string[0];
            try
            {
                var custFieldsList = (System.Collections.Generic.List<string>)OpportunityCustomFields;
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

            // The labels are indexed in step with OpportunityFields, so the label at position i
            // names the value at position i.
            string[] userFields = ActCompany.Framework.Opportunities.GetUserFieldLabels();

            // A value is kept only when its text is non-empty and either no list was given or its
            // label appears in the list by exact, case-sensitive match. For example, with labels
            // Budget and Region and a list holding only Region, just Region is exported; an empty
            // list exports both if they are filled.
            for (int i = 0; i < opportunity.OpportunityFields.Length; i++)
            {
                if (!string.IsNullOrEmpty(opportunity.OpportunityFields[i].ToString()) &&
                    (customFields.Length == 0 || Array.IndexOf(customFields, userFields[i]) >= 0))
                {
                    result.CustomFields.Add(new CustomField(userFields[i], opportunity.OpportunityFields[i].ToString()));
                }
            }

            // Each product line becomes an Item, with quantity, price and discount cast to double
            // and the discount stored as given in UnitDiscountPercentage.
            for (int i = 0; i < opportunity.Products.Length; i++)
            {
                var product = opportunity.Products[i];
                var item = new Item();

                item.Name = product.Name;
                item.Sku = product.ItemNumber;
                item.QtyOrdered = (double)product.Quantity;
                item.UnitPrice = (double)product.Price;
                item.UnitDiscountPercentage = (double)product.Discount;

                result.SalesOrderItems.Add(item);
            }

            return result;
        }
        #endregion
    }
}
