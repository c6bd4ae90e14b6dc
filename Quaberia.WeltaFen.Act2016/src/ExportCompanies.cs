/*
 * Exports ACT! companies to an XML file as a WeltaFen.Objects.Company document. RunInternal opens
 * the output stream, connects through the base task, and selects either all companies or those
 * matched by a filter file or by an edit-date window since LastRan. It then maps each company
 * through GetCompany, which copies the name, the business address and the listed custom fields,
 * then adds the company's contacts. Those contacts are filtered by LastRan unless
 * ExportAllContacts is set. Whatever was collected is serialized even after a lookup failure or a
 * cancel, and InCount, OutCount, LastResult and ErrorCount record the outcome.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Shared;
using WeltaFen.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using WeltaFen.Act2016.Extensions;
using WeltaFen.Act2016.Helpers;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Act2016
{
	[Serializable]
    [Task(Consts.Task.ExportCompanies, "Workflow")]
    [HelpLink(Consts.Help.ExportCompanies)]
    public class ExportCompanies : BaseSageActTask
    {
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
        /// Set from RunInternal's log argument at the start of each run. It is hidden from the
        /// property grid and XML settings.
        /// </summary>
        [Browsable(false), XmlIgnore]
        private ILog _log;

        /// <summary>
        /// Seeds the defaults: output goes to the default export file name, the filter file has no
        /// value, and both custom-field lists start as empty list values. With ExportAll left
        /// false, the edit-date window is used.
        /// </summary>
        public ExportCompanies()
            : base()
        {
            Name = Consts.Task.ExportCompanies;

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Consts.File.ExportCompaniesFile);
            FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            CompanyCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
            ContactCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }

        /// <summary>
        /// Returns the output file as a task return file once it has been written. If opening or
        /// serializing throws, it returns the blank FileValue created first. Progress starts at 0
        /// and is completed on every path.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            _log = log;

            QuaberiaObject Result = new QuaberiaObject(QuaberiaObjectType.FileValue);

            WeltaFen.Objects.Company CustomerOrders = new WeltaFen.Objects.Company();

            // The outer try covers opening and writing the output; the inner try covers only the
            // ACT! reads. A lookup failure therefore still writes whatever companies were gathered
            // before it.
            try
            {
                using (System.IO.Stream OutputStream = OutputFile.OpenWrite(Consts.Setting.OutputFile))
                {
                    if (Connect())
                    {
                        try
                        {
                            CompanyList ActCompanies = null;

                            if (ExportAll)
                            {
                                ActCompanies = ActCompany.Framework.Companies.GetCompanies(null);
                            }
                            else
                            {
                                // Detect if we have a filter file set up
                                Criteria[] Filter;

                                // A filter file is used only when it has a value and exists on
                                // disk; otherwise the edit-date window below is built. The
                                // emptiness check relies on QuaberiaObject converting implicitly
                                // to string.
                                if ((!string.IsNullOrEmpty(FilterFile)) && System.IO.File.Exists(FilterFile))
                                {
                                    Filter = FilterFile.CallFileReadFunction(f => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
                                }
                                else
                                {
                                    // The window is EDITDATE greater than LastRan and less than
                                    // now, both converted to UTC and formatted as
                                    // yyyy-MM-ddTHH:mm:ss. For example, a local time of 09:00 in a
                                    // UTC+1 zone is sent as ...T08:00:00.
                                    CriteriaColumn EditDate = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_COMPANY.EDITDATE", true);

                                    Filter = new Criteria[] {
                                        new Criteria(LogicalOperator.And, 0, 0, EditDate, OperatorEnum.Greater, System.TimeZoneInfo.ConvertTimeToUtc(LastRan).ToString("yyyy-MM-ddTHH:mm:ss")),
                                        new Criteria(LogicalOperator.And, 0, 0, EditDate, OperatorEnum.Less, System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss")),
                                    };
                                }

                                // LookupCompaniesReplace applies the criteria, and
                                // GetCompanies(null) then reads the matched set, the same call the
                                // ExportAll branch makes on the full list.
                                ActCompanies = ActCompany.Framework.Lookups.LookupCompaniesReplace(Filter).GetCompanies(null);
                            }

                            // InCount is the number of companies found, set before the loop, so it
                            // does not shrink if the run is cancelled part way through.
                            InCount = ActCompanies.Count;

                            // Floats keep n/count from being integer-divided. With 4 companies the
                            // updates are 0, 25, 50 and 75, since n is incremented after it is
                            // read, and Complete closes the run. With 0 companies the loop never
                            // runs, so no division happens.
                            float count = ActCompanies.Count, n = 0;


                            foreach (Act.Framework.Companies.Company company in ActCompanies)
                            {
                                // A cancel stops adding companies but still reaches Success and
                                // serialization, so the output holds the companies mapped so far.
                                if (progress.Cancelled)
                                {
                                    break;
                                }

                                CustomerOrders.Customers.Add(GetCompany(company));

                                progress.Update(Convert.ToInt32((n++ / count) * 100));
                            }

                            LastResult = ResultCode.Success;
                        }
                        catch (Exception e)
                        {
                            // Any failure while reading or mapping companies marks the run failed
                            // and counts one error; the customers already added are kept.
                            log.Error(e);

                            LastResult = ResultCode.Fail;
                            ErrorCount++;
                        }
                    }
                    else
                    {
                        // Without a connection the run is marked failed, and an empty customer
                        // list is still serialized below.
                        log.Error("No connection to Sage ACT!");

                        LastResult = ResultCode.Fail;
                    }

                    log.Info(string.Format("{0} Companies exported to '{1}'", CustomerOrders.Customers.Count, OutputFile));

                    // Serialization comes after the log line with no change to the list in
                    // between, so the logged count matches what is written.
                    Quaberia.Common.Serialization.SerializeStreamHelper.Serialize(OutputStream, CustomerOrders);

                    Result = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception e)
            {
                log.Error(e);

                LastResult = ResultCode.Fail;
                ErrorCount++;
            }

            // OutCount is set outside the outer try, so it reflects the companies mapped even when
            // opening or writing the file threw.
            OutCount = CustomerOrders.Customers.Count;

            progress.Complete();
            return Result;
        }

        /// <summary>
        /// Builds one Customer. UniqueId is the ACT! record ID as text, and Id is whatever
        /// Truth.GetExternalId returns for that UniqueId under the parent's Id.
        /// </summary>
        private Customer GetCompany(Act.Framework.Companies.Company company)
        {
            Customer Result = new Customer();

            Result.UniqueId = company.ID.ToString();
            Result.Id = Quaberia.Core.RunTime.Truth.GetExternalId(Result, Result.UniqueId, Parent.Id);

            Result.CompanyName = company.GetString(ActCompany.Framework, Consts.Company.NAME, true);
            Result.CustomerInvoiceAddress.Address1 = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_LINE1, true);
            Result.CustomerInvoiceAddress.Address2 = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_LINE2, true);
            Result.CustomerInvoiceAddress.Address3 = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_LINE3, true);
            Result.CustomerInvoiceAddress.Town = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_CITY, true);
            Result.CustomerInvoiceAddress.County = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_STATE, true);
            Result.CustomerInvoiceAddress.Postcode = company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_POSTALCODE, true);
            // The business country is stored as a name and converted by CountryHelper.NameToCode
            // before it is set.
            Result.CustomerInvoiceAddress.Country = CountryHelper.NameToCode(company.GetString(ActCompany.Framework, Consts.Company.BUSINESS_COUNTRYNAME, true));

            // Check for custom fields on the company
            string[] CompanyCustom = new string[0];
            // Copies the configured list into an array. If reading the list throws, the catch
            // leaves the empty array, and no company custom fields are read.
            try
            {
                System.Collections.Generic.List<string> list = CompanyCustomFields;
                CompanyCustom = new string[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    CompanyCustom[i] = list[i];
                }
            }
            catch { }

            foreach (string cf in CompanyCustom)
            {
                // Each field is read on its own, so one bad name is logged and added to the
                // customer's Errors while the rest still export. Fields that return null are
                // skipped without an error.
                try
                {
                    object action = company.GetField(ActCompany.Framework, cf);
                    if (action != null)
                        Result.CustomFields.Add(new CustomField(cf, action.ToString()));
                }
                catch (Exception e)
                {
                    // The runtime log is written only when CanLog is true; the entry in
                    // Result.Errors is added either way.
                    if (Quaberia.Core.RunTime.CanLog)
                    {
                        Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(new Exception(string.Format("Unable to export company custom field: {0}", cf), e));
                    }

                    Result.Errors.Add(new Error("Export Error", string.Format("Unable to export company custom field: {0} - {1}", cf, e.Message)));
                }
            }

            // Check for custom fields on the Contacts
            string[] ContactCustom = new string[0];
            try
            {
                System.Collections.Generic.List<string> list = ContactCustomFields;
                ContactCustom = new string[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    ContactCustom[i] = list[i];
                }
            }
            catch { }

            // Contacts are fetched for every exported company. The LastRan test uses >=, so a
            // contact modified exactly at LastRan is included.
            ContactList ActContacts = company.GetContacts(null);

            foreach (Act.Framework.Contacts.Contact contact in ActContacts)
            {
                if (ExportAllContacts || (contact.LastModified >= LastRan))
                {
                    // The contact custom-field names are passed along with each contact, so the
                    // contact list from the settings applies to every company's contacts.
                    Result.Contacts.Add(WeltaFen.Act2016.Helpers.ContactHelper.ProcessActContact(contact, ActCompany.Framework, ContactCustom));
                }
            }

            return Result;
        }
    }
}
