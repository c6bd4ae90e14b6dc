/*
 * Exports ACT! opportunities as sales orders of a single Company and serializes that Company to
 * the configured output file. RunInternal has the same shape as the contact export: open the
 * stream, connect, select all opportunities, a saved lookup, or an edit-date window, then map each
 * one. GetOpportunity fills the order's stage details, takes an address from the first linked
 * contact, resolves the names in OpportunityCustomFields against ACT! field descriptors, and turns
 * linked products into order items. Custom-field errors are logged through _log and do not stop
 * the export.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.ComponentModel.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using WeltaFen.Objects;
using WeltaFen.Act2015;
using WeltaFen.Act2015.Helpers;
using WeltaFen.Act2015.Extensions;
using Act.Shared.Collections;

namespace WeltaFen.Act2015
{
	[Serializable]
	[Task("Export Opportunities", "Workflow"), HelpLink("act/export-opportunities.html")]
	public class ExportOpportunities : BaseSageActTask
	{
		#region Properties

		// Task Properties

		[Category("Export Settings"), DisplayName("Output File"), Description("Name of the file to export.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("Export Settings"), DisplayName("Export All"), Description("By default only records modified since the last time this task was run will be exported.")]
		public bool ExportAll { get; set; }

		[Category("Export Settings"), DisplayName("Filter File"), Description("Path to the file containing the ACT! filter to use when exporting data.")]
		public QuaberiaObject FilterFile { get; set; }

		/// <summary>
		/// Each entry is matched against opportunity field display names. The name "Record Manager"
		/// is handled separately.
		/// </summary>
		[Category("Export Settings"), DisplayName("Opportunity Custom Fields"), Description("List of custom fields to export from Opportunity records.")]
		public QuaberiaObject OpportunityCustomFields { get; set; }

		// Internal Properties

		[Browsable(false), XmlIgnore]
		private ILog _log;

		#endregion


		// Constructor

		public ExportOpportunities()
		{
			Name = "Export Opportunities";
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_export_opportunities.xml");
			FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			OpportunityCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
		}

		// Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			// Must be set before the loop, because GetOpportunity logs custom-field failures
			// through _log.
			_log = log;

			// Return Result

			var returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

			// Create Company

			var myCompany = new Company();

			try
			{
				// Opened before Connect, so the file is written even when there is no connection.
				using (var outputSream = OutputFile.OpenWrite("Output File", false, null, true))
				{
					if ( Connect() )
					{
						try
						{
							// Get Sage ACT! Opportunities

							Act.Framework.Opportunities.OpportunityList opportunities = null;

							if ( ExportAll )
							{
								opportunities = ActCompany.Framework.Opportunities.GetOpportunities(null);
							}
							else
							{
								Act.Framework.Lookups.Criteria[] filters = null;

								// Load Filters

								if ( !String.IsNullOrEmpty(FilterFile) && File.Exists(FilterFile) )
								{
									// Criteria from the lookup file replace the EDITDATE window
									// built in the else branch.
									filters = FilterFile.CallFileReadFunction((string f) => ActCompany.Framework.Lookups.LoadLookupCriteria(f));
								}
								else
								{
									var editDate = ActCompany.Framework.Lookups.GetCriteriaColumn("TBL_OPPORTUNITY.EDITDATE", true);

									// Bounds TBL_OPPORTUNITY.EDITDATE between LastRan and now,
									// both in UTC. The And/None pairing matches the contact
									// export.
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

								// Unlike the contact lookup, this call passes only the criteria.
								var lookup = ActCompany.Framework.Lookups.LookupOpportunitiesReplace(filters);

								opportunities = lookup.GetOpportunities(null);
							}

							InCount = opportunities.Count;

							// Float division gives progress such as 0, 50 for two opportunities;
							// progress.Complete supplies 100.
							var count = (float)opportunities.Count;
							var i = 0;

							foreach (Act.Framework.Opportunities.Opportunity opportunity in opportunities)
							{
								// A cancel keeps the sales orders built so far, still reports
								// Success, and serializes them.
								if (progress.Cancelled) break;

								// Create Opportunity Object
								myCompany.SalesOrders.Add(GetOpportunity(opportunity));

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
							// Orders added before the failure remain and are serialized below.
							ErrorCount++;
						}
					}
					else
					{
						log.Error("No connection to Sage ACT!");

						// Update Last Result
						LastResult = ResultCode.Fail;
					}

					log.Info(String.Format("{0} Opportunities exported to '{1}'", myCompany.SalesOrders.Count, OutputFile));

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
				ErrorCount++;
			}

			// Set after both catches, so it always reflects the orders actually collected.
			OutCount = myCompany.SalesOrders.Count;

			progress.Complete();

			return returnFile;
		}

		/// <summary>
		/// Maps one ACT! opportunity into a SalesOrder. Dates, manager and stage come straight from
		/// the opportunity, the address from its first contact, extra values from custom fields,
		/// and lines from its products.
		/// </summary>
		private SalesOrder GetOpportunity(Act.Framework.Opportunities.Opportunity opportunity)
		{
			var myOpportunity = new SalesOrder();

			myOpportunity.Id = opportunity.ID.ToString();

			myOpportunity.SalesOrderDate = opportunity.EstimatedCloseDate;
			myOpportunity.TakenBy = opportunity.Manager;

			// Fetched once per opportunity, but only the first contact is used below.
			var contacts = opportunity.GetContacts(null);

			// PROGRESS

			myOpportunity.Process = opportunity.Stage.Process.Name;
			myOpportunity.Status = opportunity.Status.ToString();
			myOpportunity.Stage = opportunity.Stage.Name;

			// COMPANY & CONTACT

			if ( contacts.Count > 0 )
			{
				// Opportunities with no linked contact leave both addresses unset.
				var actContact = contacts[0];

				var contact = new WeltaFen.Objects.Contact();

				contact.Company = actContact.Company;
				contact.Forename = actContact.FirstName;
				contact.Surname = actContact.LastName;
				// Business-address columns are read through ContactFields. Convert.ToString turns
				// a null field into an empty string.
				contact.Address1 = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE1", true]);
				contact.Address2 = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE2", true]);
				contact.Address3 = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_LINE3", true]);
				contact.Town = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_CITY", true]);
				contact.County = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_STATE", true]);
				var countryName = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_COUNTRYNAME", true]);
				contact.Country = CountryHelper.NameToCode(countryName);
				contact.Postcode = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_POSTALCODE", true]);
				contact.Telephone = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_PHONE", true]);
				contact.Email = Convert.ToString(actContact.ContactFields["TBL_CONTACT.BUSINESS_EMAIL", true]);
				contact.Mobile = Convert.ToString(actContact.ContactFields["TBL_CONTACT.MOBILE_PHONE", true]);
				contact.Fax = Convert.ToString(actContact.ContactFields["TBL_CONTACT.FAX_PHONE", true]);
				contact.Website = Convert.ToString(actContact.ContactFields["TBL_CONTACT.CONTACTWEBADDRESS", true]);

				// The same Contact instance serves as both the order address and the delivery
				// address.
				myOpportunity.SalesOrderAddress = contact;
				myOpportunity.SalesOrderDeliveryAddress = contact;
			}

			// CUSTOM FIELDS

			string[] customFields = new string[] { };

			// If converting the setting throws, the empty array stays and no custom fields are
			// exported.
			try
			{
				List<string> customFieldsList = OpportunityCustomFields;
				customFields = new string[customFieldsList.Count];
				for ( int i = 0; i < customFieldsList.Count; i++ )
				{
					customFields[i] = customFieldsList[i];
				}
			}
			catch {}

			foreach (var customField in customFields)
			{
				string customFieldValue = "";

				// This name is answered from opportunity.Manager instead of a field descriptor.
				// Empty names are skipped entirely.
				if (customField == "Record Manager")
				{
					customFieldValue = opportunity.Manager;
				}
				else if ( !String.IsNullOrEmpty(customField) )
				{
					try
					{
						// The descriptor list is fetched again for every custom field of every
						// opportunity.
						var fieldDescriptors = ActCompany.Framework.Opportunities.GetFieldDescriptors();

						foreach ( Act.Framework.ComponentModel.DBFieldDescriptor field in fieldDescriptors )
						{
							// An exact, case-sensitive match on display name. Only the first match
							// is added, and a name with no match adds nothing.
							if (field.DisplayName.ToString() == customField)
							{
								var val = field.GetValue(opportunity);

								var strVal = String.Empty;

								// A null field value is exported as an empty string.
								if ( val != null )
								{
									strVal = val.ToString();
								}

								myOpportunity.CustomFields.Add(new WeltaFen.Objects.CustomField(customField, strVal));
								break;
							}
						}
					}
					catch (Exception ex)
					{
						// The failure is logged with the field name as a wrapping exception, and
						// the loop moves on to the next field.
						_log.Error(new Exception(string.Format("Unable to export opportunity custom field: {0}", customField), ex));
					}
				}
			}

			// PRODUCTS

			foreach (Act.Framework.Opportunities.OpportunityProduct product in opportunity.GetProducts(null))
			{
				var item = new WeltaFen.Objects.Item();

				item.Name = product.Name;
				item.Sku = product.ItemNumber;
				// Quantity, price and discount are converted to double for the Item fields.
				item.QtyOrdered = Convert.ToDouble(product.Quantity);
				item.UnitPrice = Convert.ToDouble(product.Price);
				item.UnitDiscountPercentage = Convert.ToDouble(product.Discount);
				
				myOpportunity.SalesOrderItems.Add(item);
			}
	
			return myOpportunity;
		}
	}
}
