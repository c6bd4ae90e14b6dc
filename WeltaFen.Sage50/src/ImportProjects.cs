using System;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using WeltaFen.Sage50.Helpers;
using static Quaberia.Core.RunTime;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;

namespace WeltaFen.Sage50
{
	/// <summary>
	/// Project importer
	/// </summary>
	[Serializable]
	[Task("Import Projects", "Workflow")]
	[HelpLink("sage-50-uk/import-projects.html")]
	public class ImportProjects : BaseImportTask<Project>
	{
		public ImportProjects() : base("projects")
		{
			this.Name = "Import Projects";
		}

		/// <summary>
		/// Handles the import logic.
		/// </summary>
		/// <param name="progress">Progress tracking</param>
		/// <param name="log">Logging interface</param>
		/// <param name="input">Source Zynkobj</param>
		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			// Each project is handled on its own. A failure is logged and the project goes to the
			// fail list, and the loop carries on with the next one.
			for (int i = 0; i < _company.Projects.Count; i++)
			{
				var quaberiaProject = _company.Projects[i];

                // Any exception from processing, including a validation failure, lands the record
                // in the fail list. A project already created in Sage before the failure is not
                // removed.
                try
                {
                    // process the project
                    ProcessQuaberiaProject(quaberiaProject);

                    // move the project to the successfully processed list
                    _successCompany.Projects.Add(quaberiaProject);
                }
                catch (Exception ex)
                {
                    LogError(quaberiaProject, ex);
                    _failCompany.Projects.Add(quaberiaProject);
                }
			}
		}

        /// <summary>
        /// Processes the quaberia project in Sage.
        /// </summary>
        /// <param name="quaberiaProject">The quaberia project.</param>
        private void ProcessQuaberiaProject(Project quaberiaProject)
        {
            // handle internalid's that need resolving
            if (!string.IsNullOrEmpty(quaberiaProject.Id) && string.IsNullOrEmpty(quaberiaProject.Reference))
            {
                // An Id without a Reference is resolved through the Truth store, scoped to the
                // parent. If nothing maps it, the check below rejects the record.
                quaberiaProject.Reference = Quaberia.Core.RunTime.Truth.GetInternalId(quaberiaProject, quaberiaProject.Id, Parent.Id);
            }

            // ensure reference is set and wash out as needed. 
            if (string.IsNullOrEmpty(quaberiaProject.Reference))
            {
                // The Reference is the Sage lookup key, so a record without one cannot be created
                // or matched.
                throw new Exception("Project reference cannot be empty");
            }
            
            // wash all string fields
            quaberiaProject.Reference = quaberiaProject.Reference.Trim().ToUpper();

            // Status and account reference are washed before the fill step. Only values supplied
            // by the feed are normalised.
            if (quaberiaProject.Status != null)
                quaberiaProject.Status = quaberiaProject.Status.Trim().ToUpper();

            if (quaberiaProject.AccountReference != null)
                quaberiaProject.AccountReference = quaberiaProject.AccountReference.Trim().ToUpper(); 

            // Null until FindProject runs; it stays null when no project exists, so every read of
            // sageProject below is guarded by projectFound until the new record is created further
            // down.
            var sageProject = (SageDataObject120.Project)null;

            // attempt to load project in the Sage collection
            bool projectFound = ProjectHelper.FindProject(this.Company.Workspace, quaberiaProject.Reference, out sageProject);

            // fill any missing fields from the existing project or defaults
            quaberiaProject.Name = quaberiaProject.Name != null ? quaberiaProject.Name : projectFound ? sageProject.Name : string.Empty;
            quaberiaProject.Description = quaberiaProject.Description != null ? quaberiaProject.Description : projectFound ? sageProject.Description : string.Empty;
            quaberiaProject.StartDate = quaberiaProject.StartDate != null ? quaberiaProject.StartDate : projectFound ? sageProject.StartDate : DateTime.Now;
            // Only the date part is kept, so a time-of-day cannot make the start-after-end check
            // fail. For example, start 10:00 and end 09:00 on the same day become equal and pass.
            quaberiaProject.StartDate = quaberiaProject.StartDate.Value.Date;
            quaberiaProject.EndDate = quaberiaProject.EndDate != null ? quaberiaProject.EndDate : projectFound ? sageProject.EndDate : DateTime.Now;
            quaberiaProject.EndDate = quaberiaProject.EndDate.Value.Date;
            // The status was washed before the fill, so a status copied from the existing Sage
            // project is not trimmed or upper-cased. The comparison with the Sage status later
            // uses this value as it stands.
            quaberiaProject.Status = quaberiaProject.Status != null ? quaberiaProject.Status : projectFound ? sageProject.Status.Reference : string.Empty;
            // The fill value is an empty string, not null, so on a new project the account-change
            // block below is entered and an empty customer is loaded.
            quaberiaProject.AccountReference = quaberiaProject.AccountReference != null ? quaberiaProject.AccountReference : projectFound && sageProject.Customer != null ? sageProject.Customer.Reference : string.Empty;
            quaberiaProject.SecondReference = quaberiaProject.SecondReference != null ? quaberiaProject.SecondReference : projectFound ? sageProject.OrderNumber : string.Empty;
            quaberiaProject.ProjectAddress.Address1 = quaberiaProject.ProjectAddress.Address1 != null ? quaberiaProject.ProjectAddress.Address1 : projectFound ? sageProject.Address1 : string.Empty;
            quaberiaProject.ProjectAddress.Address2 = quaberiaProject.ProjectAddress.Address2 != null ? quaberiaProject.ProjectAddress.Address2 : projectFound ? sageProject.Address2 : string.Empty;
            quaberiaProject.ProjectAddress.Town = quaberiaProject.ProjectAddress.Town != null ? quaberiaProject.ProjectAddress.Town : projectFound ? sageProject.Address3 : string.Empty;
            quaberiaProject.ProjectAddress.County = quaberiaProject.ProjectAddress.County != null ? quaberiaProject.ProjectAddress.County : projectFound ? sageProject.Address4 : string.Empty;
            quaberiaProject.ProjectAddress.Postcode = quaberiaProject.ProjectAddress.Postcode != null ? quaberiaProject.ProjectAddress.Postcode : projectFound ? sageProject.Address5 : string.Empty;
            quaberiaProject.ProjectAddress.ContactName = quaberiaProject.ProjectAddress.ContactName != null ? quaberiaProject.ProjectAddress.ContactName : projectFound ? sageProject.Contact : string.Empty;
            quaberiaProject.ProjectAddress.Telephone = quaberiaProject.ProjectAddress.Telephone != null ? quaberiaProject.ProjectAddress.Telephone : projectFound ? sageProject.Telehpone : string.Empty;
            quaberiaProject.ProjectAddress.Fax = quaberiaProject.ProjectAddress.Fax != null ? quaberiaProject.ProjectAddress.Fax : projectFound ? sageProject.Fax : string.Empty;
            quaberiaProject.ProjectAddress.Email = quaberiaProject.ProjectAddress.Email != null ? quaberiaProject.ProjectAddress.Email : projectFound ? sageProject.EMail : string.Empty;
            // Without an existing project, the company setup value CUSTOMER_COUNTRY_CODE is used.
            // The value then goes through the same name-to-code check as one supplied in the feed.
            quaberiaProject.ProjectAddress.Country = quaberiaProject.ProjectAddress.Country != null ? quaberiaProject.ProjectAddress.Country : projectFound ? sageProject.Country.Code : GeneralHelper.GetSetupValue(this.Company.Workspace, "CUSTOMER_COUNTRY_CODE");

            // if we are missing the price then set it to 0.0
            quaberiaProject.QuotedPrice = quaberiaProject.QuotedPrice != null ? quaberiaProject.QuotedPrice : projectFound ? (decimal)sageProject.PriceQuoted : 0.0M;

            // copy the analysis codes from original object is a sage project has been found
            quaberiaProject.Analysis1 = quaberiaProject.Analysis1 != null ? quaberiaProject.Analysis1 : projectFound ? sageProject.Analysis1 : string.Empty;
            quaberiaProject.Analysis2 = quaberiaProject.Analysis2 != null ? quaberiaProject.Analysis2 : projectFound ? sageProject.Analysis2 : string.Empty;
            quaberiaProject.Analysis3 = quaberiaProject.Analysis3 != null ? quaberiaProject.Analysis3 : projectFound ? sageProject.Analysis3 : string.Empty;

            // VALIDATION START

            if (quaberiaProject.StartDate > quaberiaProject.EndDate)
                throw new Exception("Invalid date range, ensure that the start date is before the end date");

            // attempt to find the customer account
            var sageCustomer = (SageDataObject120.Customer)null;

            // attempt to find the account 
            if (!string.IsNullOrEmpty(quaberiaProject.AccountReference) && !CustomerHelper.FindCustomer(this.Company.Workspace, quaberiaProject.AccountReference, out sageCustomer))
                throw new Exception(string.Format("Invalid customer account specified '{0}', the customer account reference must already exist in Sage", quaberiaProject.AccountReference));

            // attempt to find the project status
            var sageProjectStatus = (SageDataObject120.ProjectStatus)null;

            // Status is never null at this point because the fill step above sets it. An empty
            // status is still looked up and must exist in Sage, or the record fails.
            if (quaberiaProject.Status != null && !ProjectHelper.FindProjectStatus(this.Company.Workspace, quaberiaProject.Status, out sageProjectStatus))
                throw new Exception(string.Format("Invalid project status code specified '{0}', the project status must already exist in Sage", quaberiaProject.Status));

            // attempt to find the country
            var sageProjectCountry = (SageDataObject120.Country)null;

            // attempt to translate any country descriptions
            string countryCode = CountryHelper.NameToCode(quaberiaProject.ProjectAddress.Country);

            // The country may come in as a name or a code. If it cannot be mapped, or the mapped
            // code is not in Sage, the record fails before anything is written.
            if (string.IsNullOrEmpty(countryCode) || !GeneralHelper.FindCountry(this.Company.Workspace, countryCode, out sageProjectCountry))
                throw new Exception(string.Format("Invalid project country code specified '{0}', the country code must match a country that already exists in Sage", quaberiaProject.ProjectAddress.Country));
            
            // set the value back to what we've washed it to
            quaberiaProject.ProjectAddress.Country = countryCode;

            // if we have a price then make sure it's positive
            if (quaberiaProject.QuotedPrice != null && quaberiaProject.QuotedPrice < 0)
                throw new Exception(string.Format("Invalid quoted price specified '{0}', the quoted price must be positive", quaberiaProject.QuotedPrice));

            // if no project is found then we need to make one
            if (!projectFound)
            {
                // The new project is saved once with only its reference. The Truth record is then
                // inserted, and the full field set is written by the second UpdateProject at the
                // end. If a later step throws, a project holding only its reference stays in Sage.
                sageProject = ProjectHelper.CreateProject(this.Company.Engine, this.Company.Workspace, quaberiaProject.Reference);
                ProjectHelper.UpdateProject(this.Company.Engine, this.Company.Workspace, sageProject);

                // create a record
                Quaberia.Core.RunTime.Truth.InsertRecord(quaberiaProject, quaberiaProject.Reference, quaberiaProject.Id, Parent.Id);
            }

            // set the fields to their appropriate values
            sageProject.Name = quaberiaProject.Name;
            sageProject.Description = quaberiaProject.Description;
            sageProject.StartDate = quaberiaProject.StartDate.Value;
            sageProject.EndDate = quaberiaProject.EndDate.Value;

            // A new project always takes the looked-up status. An existing one is only reassigned
            // when the reference differs, and the comparison is case-sensitive.
            if (!projectFound || sageProject.Status.Reference != quaberiaProject.Status)
            {
                // attempt to find the status
                ProjectHelper.FindProjectStatus(this.Company.Workspace, quaberiaProject.Status, out sageProjectStatus);
                sageProject.Status = sageProjectStatus;
            }

            // handle account code that need changing
            if (quaberiaProject.AccountReference != null && (sageProject.Customer == null || sageProject.Customer.Reference != quaberiaProject.AccountReference))
            {
                // load an empty customer is there is no account code
                sageCustomer = (SageDataObject120.Customer)Company.Workspace.CreateCustomer();

                // An empty account reference clears the customer. The project is given a customer
                // object loaded with an empty key, not one found by reference.
                if (string.IsNullOrEmpty(quaberiaProject.AccountReference))
                {
                    // Load takes its key by ref as object, so the key is boxed into a local first.
                    object key = string.Empty;
                    sageCustomer.Load(ref key);
                }
                else
                {
                    // or find the record
                    CustomerHelper.FindCustomer(this.Company.Workspace, quaberiaProject.AccountReference, out sageCustomer);
                }

                // set the customer on the project
                sageProject.Customer = sageCustomer;
            }
            
            sageProject.OrderNumber = quaberiaProject.SecondReference;
            sageProject.Address1 = quaberiaProject.ProjectAddress.Address1;
            sageProject.Address2 = quaberiaProject.ProjectAddress.Address2;
            sageProject.Address3 = quaberiaProject.ProjectAddress.Town;
            sageProject.Address4 = quaberiaProject.ProjectAddress.County;
            sageProject.Address5 = quaberiaProject.ProjectAddress.Postcode;
            sageProject.Contact = quaberiaProject.ProjectAddress.ContactName;
            sageProject.Telehpone = quaberiaProject.ProjectAddress.Telephone;
            sageProject.Fax = quaberiaProject.ProjectAddress.Fax;
            sageProject.EMail = quaberiaProject.ProjectAddress.Email;

            // This is always set here, because the country validation above throws whenever no
            // Sage country was found.
            if (sageProjectCountry != null)
            {
                sageProject.Country = sageProjectCountry;
            }

            // Sage stores the quoted price as a double, so decimal values can lose precision here.
            // The price was validated to be non-negative above.
            sageProject.PriceQuoted = (double)quaberiaProject.QuotedPrice.Value;
            sageProject.Analysis1 = quaberiaProject.Analysis1;
            sageProject.Analysis2 = quaberiaProject.Analysis2;
            sageProject.Analysis3 = quaberiaProject.Analysis3;

            // save the final project
            ProjectHelper.UpdateProject(this.Company.Engine, this.Company.Workspace, sageProject);

            // store the internal id, if one is not already stored
            Quaberia.Core.RunTime.Truth.UpsertWithInternalId(quaberiaProject, quaberiaProject.Reference, quaberiaProject.Id, Parent.Id);
        }

        /// <summary>
        /// Gets a friendly record identifier that can be logged
        /// </summary>
        /// <param name="record">The record being processed</param>
        /// <returns>A unique identifier such as reference or email</returns>
        protected override string GetFriendlyRecordIdentifier(Project record)
        {
            // The washed, upper-cased reference is preferred. It is set before validation, so
            // failures after that point are logged with it.
            if (!string.IsNullOrEmpty(record.Reference))
                return "project with Reference " + record.Reference;

            // fall back to internal id
            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
