/*
 * Exports ACT! companies and their contacts to an XML file. RunInternal opens the output stream,
 * connects, and chooses which companies to read. It takes all of them, those matched by a saved
 * lookup filter file, or those edited since the last run. GetCompany turns each company into a
 * Customer with name, business address, chosen custom fields and qualifying contacts. The
 * collected Company object is serialized even after a connection or lookup failure, so the output
 * file is written with whatever was gathered. InCount and OutCount record companies found versus
 * companies converted.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using WeltaFen.Act2015.Extensions;
using WeltaFen.Act2016.Helpers;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Act2015
{
    [TaskAttribute(Consts.Task.ExportCompanies, "Workflow")]
    [HelpLinkAttribute(Consts.Help.ExportCompanies)]
    [Serializable]
    public class ExportCompanies : BaseSageActTask
    {
        [System.Xml.Serialization.XmlIgnore, Browsable(false)]
        private ILog _log = null;

        [Category(Consts.Category.FileSettings), DisplayName(Consts.Setting.OutputFile), Description(Consts.Setting.OutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        [Category(Consts.Category.ExportSettings), DisplayName(Consts.Setting.ExportAll), Description(Consts.Setting.ExportAllDescription)]
        public bool ExportAll { get; set; }

        [Category(Consts.Category.ExportSettings), DisplayName(Consts.Setting.ExportAllContacts), Description(Consts.Setting.ExportAllContactsDescription)]
        public bool ExportAllContacts { get; set; }

        [Category(Consts.Category.ExportSettings), DisplayName(Consts.Setting.FilterFile), Description(Consts.Setting.FilterFileDescription)]
        public QuaberiaObject FilterFile { get; set; }

        [Category(Consts.Category.ExportSettings), DisplayName(Consts.Setting.CompanyCustomFields), Description(Consts.Setting.CompanyCustomFieldsDescription)]
        public QuaberiaObject CompanyCustomFields { get; set; }

        [Category(Consts.Category.ExportSettings), DisplayName(Consts.Setting.ContactCustomFields), Description(Consts.Setting.ContactCustomFieldsDescription)]
        public QuaberiaObject ContactCustomFields { get; set; }

        /// <summary>
        /// ExportAll and ExportAllContacts keep their default of false, so a new task exports only
        /// changes since the last run. The two custom field lists start as empty list values.
        /// </summary>
        public ExportCompanies()
        {
            Name = Consts.Task.ExportCompanies;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Consts.File.ExportCompaniesFile);
            FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            CompanyCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
            ContactCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }

        /// <summary>
        /// result starts as an empty file value and becomes the output file only when serialization
        /// finishes without throwing; otherwise the empty value is returned.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            _log = log;

            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            WeltaFen.Objects.Company c = new WeltaFen.Objects.Company();

            try
            {
                // The stream is opened before connecting, so a failed connection or lookup still
                // writes a Company holding no customers. Failures to open or write the file reach
                // the outer catch.
                using (Stream s = OutputFile.OpenWrite())
                {
                    if (Connect())
                    {
                        try
                        {
                            CompanyList companyList = null;

                            // ExportAll takes precedence: when it is set, FilterFile is never
                            // consulted.
                            if (ExportAll)
                            {
                                companyList = ActCompany.Framework.Companies.GetCompanies();
                            }
                            else
                            {
                                Criteria[] criteria;

                                // The filter file is used only when its path is non-empty and the
                                // file exists. A missing file falls back to the edit-date range
                                // instead of failing.
                                if (!string.IsNullOrEmpty(FilterFile) && System.IO.File.Exists(FilterFile))
                                {
                                    criteria = FilterFile.CallFileReadFunction<Criteria[]>(f => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
                                }
                                else
                                {
                                    // The default range is TBL_COMPANY.EDITDATE from LastRan
                                    // through now. Both ends are converted to UTC and formatted to
                                    // whole seconds, and the range is inclusive at both ends. A
                                    // company edited at exactly LastRan is therefore exported
                                    // again on this run.
                                    CriteriaColumn criteriaColumn = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_COMPANY.EDITDATE", true);
                                    criteria = new Act.Framework.Lookups.Criteria[]
                                        {
                                            new Act.Framework.Lookups.Criteria(LogicalOperator.Start, 0, 0, criteriaColumn, OperatorEnum.biggerthanequal, TimeZoneInfo.ConvertTimeToUtc(LastRan).ToString("yyyy-MM-ddTHH:mm:ss")),
                                            new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, 0, criteriaColumn, OperatorEnum.smallerthanequal, TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss"))
                                        };
                                }

                                // Runs the criteria as a replace lookup and takes the matching
                                // companies from its result.
                                Act.Framework.Lookups.CompanyLookup lookup = ActCompany.Framework.Lookups.LookupCompaniesReplace(criteria);
                                companyList = lookup.GetCompanies();
                            }

                            // InCount is the full list size. OutCount is set later from what was
                            // actually converted, so a cancelled run ends with OutCount lower than
                            // InCount.
                            InCount = companyList.Count;
                            float count = companyList.Count;
                            int counter = 0;

                            foreach (Act.Framework.Companies.Company company in companyList)
                            {
                                // Cancelling stops the loop but still leaves LastResult as Success
                                // and writes the companies gathered so far.
                                if (progress.Cancelled)
                                {
                                    break;
                                }

                                c.Customers.Add(GetCompany(company));
                                // counter is used before incrementing, so progress reports the share
                                // finished before this company: with 4 companies it reports 0, 25,
                                // 50 and 75, and Complete supplies 100.
                                progress.Update(Convert.ToInt32((counter++ / count) * 100));
                            }

                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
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

                    log.Info(string.Format("{0} Companies exported to '{1}'", c.Customers.Count, OutputFile));
                    // Runs inside the using block so the stream is still open; it is written
                    // whether or not the export succeeded.
                    Quaberia.Common.Serialization.SerializeStreamHelper.Serialize<WeltaFen.Objects.Company>(s, c);
                    result = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
                ErrorCount++;
            }

            // Set after both catch blocks, so it counts customers collected even when the run
            // failed part way.
            OutCount = c.Customers.Count;
            progress.Complete();

            return result;
        }

        /// <summary>
        /// Builds one Customer from an ACT! company. UniqueId is the ACT! ID as a string. Id comes
        /// from RunTime.Truth.GetExternalId, keyed by that UniqueId and the parent workflow's Id.
        /// </summary>
        private Customer GetCompany(Act.Framework.Companies.Company company)
        {
            Customer result = new Customer();
            result.UniqueId = company.ID.ToString();
            result.Id = RunTime.Truth.GetExternalId(result, result.UniqueId, Parent.Id);

            result.CompanyName = company.GetString(ActCompany.Framework, Consts.Company.NAME);

            result.CustomerInvoiceAddress.Address1 = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_LINE1);
            result.CustomerInvoiceAddress.Address2 = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_LINE2);
            result.CustomerInvoiceAddress.Address3 = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_LINE3);
            result.CustomerInvoiceAddress.Town = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_CITY);
            result.CustomerInvoiceAddress.County = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_STATE);
            result.CustomerInvoiceAddress.Postcode = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_POSTALCODE);
            // ACT! stores a country name; the Customer gets a code produced from it by
            // CountryHelper.NameToCode.
            result.CustomerInvoiceAddress.Country = CountryHelper.NameToCode(company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_COUNTRYNAME));

            // The setting is cast to a List<string> and copied. If the cast throws, the empty
            // catch leaves the array empty, so no company custom fields are exported and no error
            // is recorded.
            string[] companyCustomFields = new string[0];
            try
            {
                System.Collections.Generic.List<string> list = (System.Collections.Generic.List<string>)this.CompanyCustomFields;
                companyCustomFields = new string[list.Count];

                for (int i = 0; i < list.Count; i++)
                {
                    companyCustomFields[i] = list[i];
                }
            }
            catch { }

            // Loop through the ACT! Company custom fields
            foreach (string field in companyCustomFields)
            {
                // Each field is tried on its own. A failure adds an Error to this Customer, and is
                // also logged when RunTime.CanLog, and the remaining fields still export. A null
                // value is skipped without any error.
                try
                {
                    object fieldValue = company.GetField(ActCompany.Framework, field);
                    if (fieldValue != null)
                    {
                        result.CustomFields.Add(new CustomField(field, fieldValue.ToString()));
                    }
                }
                catch (Exception ex)
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(new Exception(string.Format("Unable to export company custom field: {0}", company), ex));
                    }
                    result.Errors.Add(new Objects.Error("Export Error", string.Format("Unable to export company custom field: {0} - {1}", field, ex.Message)));
                }
            }

            // Same copy pattern as the company fields, with the same silent fallback to an empty
            // array. The names are passed to ContactHelper.ProcessActContact for every contact.
            string[] contactCustomFields = new string[0];
            try
            {
                System.Collections.Generic.List<string> list = (System.Collections.Generic.List<string>)this.ContactCustomFields;
                contactCustomFields = new string[list.Count];

                for (int i = 0; i < list.Count; i++)
                {
                    contactCustomFields[i] = list[i];
                }
            }
            catch { }

            // Loop through all the company contacts
            foreach (Act.Framework.Contacts.Contact contact in company.GetContacts())
            {
                // Exports every contact when ExportAllContacts is set. Otherwise it keeps only
                // contacts whose LastModified is at or after LastRan, whichever way the company
                // itself was selected.
                if (ExportAllContacts || contact.LastModified >= LastRan)
                {
                    result.Contacts.Add(ContactHelper.ProcessActContact(contact, ActCompany.Framework, contactCustomFields));
                }
            }

            return result;
        }
    }
}
