/*
 * Exports ACT! contacts as customers of a single Company and serializes that Company to the
 * configured output file. RunInternal opens the output stream, connects, and chooses the contacts:
 * all of them, those matched by a saved lookup file, or those edited since LastRan. GetContact
 * then maps each contact into a Customer, using the ContactCustomFields setting. Once the stream
 * is open, the Company is serialized even when the connection or the query failed, so a failed run
 * still writes whatever customers were collected. InCount holds the contacts found and OutCount
 * the customers written.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using WeltaFen.Objects;
using WeltaFen.Act2015;
using WeltaFen.Act2015.Helpers;
using WeltaFen.Act2016.Helpers;
using WeltaFen.Act2015.Extensions;

namespace WeltaFen.Act2015
{
	[Serializable]
	[Task("Export Contacts", "Workflow"), HelpLink("act/export-contacts.html")]
	public class ExportContacts : BaseSageActTask
	{
		#region Properties

		// Task Properties

		[Category("Export Settings"), DisplayName("Output File"), Description("Name of the file to export.")]
		public QuaberiaObject OutputFile { get; set; }

		/// <summary>
		/// When false, RunInternal narrows the query by FilterFile or, failing that, to contacts
		/// whose edit date falls between LastRan and now.
		/// </summary>
		[Category("Export Settings"), DisplayName("Export All"), Description("By default only records modified since the last time this task was run will be exported.")]
		public bool ExportAll { get; set; }

		/// <summary>
		/// Used only when ExportAll is false and the path is non-empty and exists on disk.
		/// Otherwise the edit-date window is applied instead.
		/// </summary>
		[Category("Export Settings"), DisplayName("Filter File"), Description("Path to the file containing the ACT! filter to use when exporting data.")]
		public QuaberiaObject FilterFile { get; set; }

		[Category("Export Settings"), DisplayName("Contact Custom Fields"), Description("List of custom fields to export from Contact records.")]
		public QuaberiaObject ContactCustomFields { get; set; }

		// Internal Properties

		[Browsable(false), XmlIgnore]
		private ILog _log;

		#endregion


		// Constructor

		public ExportContacts()
		{
			Name = "Export Contacts";
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_export_contacts.xml");
			FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			// A list value that GetContact converts to string names for every contact it maps.
			ContactCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
		}

		// Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			_log = log;

			// Return Result

			var returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

			// Create Company

			var myCompany = new Company();

			try
			{
				// The stream is opened before Connect, so the output file is written even when the
				// connection fails. The using block disposes it after serialization.
				using (var outputSream = OutputFile.OpenWrite("Output File", false, null, true))
				{
					// A failed connection takes the else branch, which sets Fail but does not
					// increment ErrorCount.
					if ( Connect() )
					{
						try
						{
							// Get Sage ACT! Contacts

							Act.Framework.Contacts.ContactList contacts = null;

							if ( ExportAll )
							{
								contacts = ActCompany.Framework.Contacts.GetContacts(null);
							}
							else
							{
								Act.Framework.Lookups.Criteria[] filters = null;

								// Load Filters

								if ( !String.IsNullOrEmpty(FilterFile) && File.Exists(FilterFile) )
								{
									// Criteria loaded from the lookup file replace the edit-date
									// window entirely.
									filters = FilterFile.CallFileReadFunction((string f) => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
								}
								else
								{
									var editDate = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_CONTACT.EDITDATE", true);

									// Two criteria bound EDITDATE between LastRan and the current
									// time. Both times are converted to UTC and written as
									// sortable text. The first is joined to the next with And, and
									// the second carries None as the last entry.
									filters = new Act.Framework.Lookups.Criteria[]
									{
										new Act.Framework.Lookups.Criteria(
											Act.Framework.Lookups.LogicalOperator.And,
											0,
											0,
											editDate,
											Act.Framework.Lookups.OperatorEnum.GreaterThanOrEquals,
											System.TimeZoneInfo.ConvertTimeToUtc(LastRan).ToString("yyyy-MM-ddTHH:mm:ss")
										), 
										new Act.Framework.Lookups.Criteria(
											Act.Framework.Lookups.LogicalOperator.None,
											0,
											0,
											editDate,
											Act.Framework.Lookups.OperatorEnum.LessThanOrEquals,
											System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss")
										)
									};
								}

								// Runs the criteria as a contact lookup; the matching contacts are
								// read from its result.
								var lookup = ActCompany.Framework.Lookups.LookupContactsReplace(filters, true, true);

								contacts = lookup.GetContacts(null);
							}

							// Counts every matched contact, even if cancellation later stops the
							// loop early.
							InCount = contacts.Count;

							// The float makes the division fractional. For example, 4 contacts
							// report 0, 25, 50 and 75; 100 is reached only through
							// progress.Complete.
							var count = (float)contacts.Count;
							var i = 0;

							foreach (Act.Framework.Contacts.Contact contact in contacts)
							{
								// After a cancel, the contacts collected so far are kept,
								// LastResult still becomes Success, and they are serialized.
								if (progress.Cancelled) break;

								// Create Contact Object
								myCompany.Customers.Add(GetContact(contact));

								// Report Progress
								progress.Update(Convert.ToInt32((i++ / count) * 100));
							}

							// Update Last Result
							LastResult = ResultCode.Success;
						}
						catch (Exception ex)
						{
							// Log Exception
							log.Error(ex);

							// Update Last Result
							LastResult = ResultCode.Fail;
							// Customers added before the exception stay in myCompany and are still
							// serialized below.
							ErrorCount++;
						}
					}
					else
					{
						log.Error("No connection to Sage ACT!");

						// Update Last Result
						LastResult = ResultCode.Fail;
					}

					// Reports the customers actually collected, which can be fewer than InCount
					// after a cancel or an error.
					log.Info(String.Format("{0} Contacts exported to '{1}'", myCompany.Customers.Count, OutputFile));

					// Write To Output Stream

					SerializeStreamHelper.Serialize(outputSream, myCompany);

					// Get Return Value
					returnFile = OutputFile.ToTaskReturnFile();
				}
			}
			catch ( Exception ex )
			{
				// Log Exception
				log.Error(ex);

				// Update Last Result
				LastResult = ResultCode.Fail;
				// Catches failures outside the inner try, such as opening the stream or
				// serializing. In that case returnFile stays the empty FileValue created above.
				ErrorCount++;
			}

			// Runs on every path, including after either catch.
			OutCount = myCompany.Customers.Count;

			progress.Complete();

			return returnFile;
		}

		/// <summary>
		/// Builds a Customer from one ACT! contact. ContactHelper supplies the invoice address, the
		/// identity and the collections, and the home-address columns fill a separate delivery
		/// address.
		/// </summary>
		private Customer GetContact(Act.Framework.Contacts.Contact actContact)
		{
			var myContact = new Customer();

			// Get Custom Fields

			string[] customFields = new string[] { };

			try
			{
				// If converting the setting to a list throws, the empty array stays, and the
				// contact is exported without custom fields.
				List<string> customFieldsList = ContactCustomFields;
				customFields = new string[customFieldsList.Count];
				for ( int i = 0; i < customFieldsList.Count; i++ )
				{
					customFields[i] = customFieldsList[i];
				}
			}
			catch {}

			// Map Shared Contact Properties

			myContact.CustomerInvoiceAddress = ContactHelper.ProcessActContact(actContact, ActCompany.Framework, customFields);

			// Identity and collections are copied up to the Customer here and then nulled on the
			// invoice address below, so each appears once in the serialized output.
			myContact.UniqueId = myContact.CustomerInvoiceAddress.UniqueId;
			myContact.Id = myContact.CustomerInvoiceAddress.Id;
			// A contact with no company (Guid.Empty) gets an empty ParentId rather than a zero
			// GUID string.
			myContact.ParentId = actContact.CompanyID != Guid.Empty ? actContact.CompanyID.ToString() : String.Empty;

			myContact.Activities = myContact.CustomerInvoiceAddress.Activities;
			myContact.CustomFields = myContact.CustomerInvoiceAddress.CustomFields;
			myContact.Groups = myContact.CustomerInvoiceAddress.Groups;
			myContact.Notes = myContact.CustomerInvoiceAddress.Notes;
			myContact.Errors = myContact.CustomerInvoiceAddress.Errors;

			myContact.CompanyName = myContact.CustomerInvoiceAddress.Company;

			// Remove Duplicated Props

			myContact.CustomerInvoiceAddress.Id = null;
			myContact.CustomerInvoiceAddress.UniqueId = null;
			myContact.CustomerInvoiceAddress.Activities = null;
			myContact.CustomerInvoiceAddress.CustomFields = null;
			myContact.CustomerInvoiceAddress.Groups = null;
			myContact.CustomerInvoiceAddress.Notes = null;
			myContact.CustomerInvoiceAddress.Errors = null;

			// Add Delivery Address

			myContact.CustomerDeliveryAddress = new WeltaFen.Objects.Contact();

			// Name fields are not among the cleared properties, so they can still be copied from
			// the invoice address. The address lines come from the HOME_ columns instead.
			myContact.CustomerDeliveryAddress.Title = myContact.CustomerInvoiceAddress.Title;
			myContact.CustomerDeliveryAddress.Forename = myContact.CustomerInvoiceAddress.Forename;
			myContact.CustomerDeliveryAddress.Middlename = myContact.CustomerInvoiceAddress.Middlename;
			myContact.CustomerDeliveryAddress.Surname = myContact.CustomerInvoiceAddress.Surname;
			myContact.CustomerDeliveryAddress.Company = myContact.CustomerInvoiceAddress.Company;
			myContact.CustomerDeliveryAddress.Address1 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE1", true);
			myContact.CustomerDeliveryAddress.Address2 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE2", true);
			myContact.CustomerDeliveryAddress.Address3 = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_LINE3", true);
			myContact.CustomerDeliveryAddress.Town = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_CITY", true);
			myContact.CustomerDeliveryAddress.County = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_STATE", true);
			// The stored country name is converted to a code through CountryHelper before it is
			// assigned.
			myContact.CustomerDeliveryAddress.Country = CountryHelper.NameToCode(actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_COUNTRYNAME", true));
			myContact.CustomerDeliveryAddress.Postcode = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_POSTALCODE", true);
			myContact.CustomerDeliveryAddress.Telephone = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.HOME_PHONE", true);
			myContact.CustomerDeliveryAddress.Email = actContact.GetString(ActCompany.Framework, "TBL_CONTACT.PERSONAL_EMAIL", true);

			return myContact;
		}
	}
}
