/*
 * Turns Sage 200 sales ledger customers into WeltaFen Customer objects for export, either
 * selecting customers created since the last run or customers whose own row or enabled child rows
 * carry an OpLock newer than _oplockQuery. Initialise reads the segmented-address setting and
 * registers the tables whose changes count towards a customer, so it must run before ProcessRecord
 * reads _useSegmentedAddress. ProcessRecord maps the customer's core fields and, depending on the
 * ExportContacts, ExportDeliveryAddresses and ExportTurnover flags, re-queries and maps contacts,
 * delivery addresses and period and year values. The customer and each address and period value it
 * maps pass their OpLock to UpdateWorkingOpLock; the customer also passes its creation time to
 * UpdateWorkingCreatedDate.
 */
namespace WeltaFen.Sage200V10
{
	#region Namespaces
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using WeltaFen.Objects;
	using Sage.ObjectStore;
	using Sage.Common.Data;
	using WeltaFen.Sage200V10.Helpers;
	using Quaberia.Database.SqlBuilder.Enums;
	using Quaberia.Database.SqlBuilder.Objects;
	using Join = Sage.ObjectStore.Join;
	#endregion

		#region Runtime Class

		/// <summary>
		/// Extraction Routine for Sage Connect, which is triggered in the Scheduler.
		/// </summary>
		public class ExportCustomersV2Runtime : BaseSdkExportTaskRuntime<Sage.Accounting.PersistentCustomer, WeltaFen.Objects.Customer>
		{
			#region Declarations
				/// <summary>
				/// Whether to include exporting contacts or not.
				/// </summary>
				public bool ExportContacts { get; set; }
				/// <summary>
				/// Whether to include all contacts being exported or only changed contacts
				/// </summary>
				public bool ExportAllContacts { get; set; }
				/// <summary>
				/// Whether to include exporting delivery addresses or not.
				/// </summary>
				public bool ExportDeliveryAddresses { get; set; }
				/// <summary>
				/// Whether to include all delivery addresses being exported or only changed delivery addresses
				/// </summary>
				public bool ExportAllDeliveryAddresses { get; set; }
				/// <summary>
				/// Whether to include exporting turnover or not.
				/// </summary>
				public bool ExportTurnover { get; set; }
				/// <summary>
				/// Set from the system settings in Initialise and false until then; when true,
				/// delivery addresses also carry town, county and country, and the flag is passed
				/// to ProcessDefaultAddress and ProcessContact.
				/// </summary>
				private bool _useSegmentedAddress = false;
				/// <summary>
				/// Null until the first ProcessRecord call, which fills it once from the first
				/// customer processed; every later customer reuses the same mapping in
				/// GetAnalysisCodes.
				/// </summary>
				private Dictionary<int, string> _analysisCodeNames = null;
			#endregion

			#region Methods
			/// <summary>
			/// Register the relevant tables and pick up any infrastructural information requried to support the export
			/// </summary>
			protected override void Initialise()
			{
				// Get the infrastructural information that will always be required to translate a customer into an webapi customer.
				this._useSegmentedAddress = Sage.Accounting.SystemManager.SystemSettingFactory.Factory.Fetch().UseSegmentedAddress;
				// Register the tables in support of the connect object to ensure that any changes to them are considered in the same export
				RegisterConnectObjectCustomFieldTables<Contact>(new string[] { "SLCustomerContact", "SLCustomerContactValue" });
				// Register the tables on the customer object that should be considered in the oplock
				RegisterConnectObjectCustomFieldTables<Customer>(new string[] { "SLCustomerAccount", "PriceBand", "CustomerDiscountGroup", "OrderValueDiscount", "SLCustomerLocation" });
			}

			/// <summary>
			///   The collection to be iterated over when extracting items.
			/// </summary>
			internal override PersistentObjectCollection GetCollection()
			{
				// A new, unfiltered customer collection; GetModifiedFilters adds its outer joins
				// to this collection's Query.
				return new Sage.Accounting.PersistentCustomers();
			}

			/// <summary>
			///  Gets the filter for property Primary Key or Key field
			/// </summary>
			internal override string GetKeyFilterProperty()
			{
				// The same table name prefixes the DateTimeCreated and OpLock field names used in
				// the where clauses below.
				return "SLCustomerAccount";
			}

			/// <summary>
			/// The collection argument is not used; the result is one WhereClause holding a single
			/// condition on the customer's creation time.
			/// </summary>
			internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
			{
				// Restrict the query to customers not created before the last export running started
				var filters = new List<WhereClause>();
				// GreaterOrEquals means a customer created at exactly
				// ExportSettings.DateTimeCreated is selected again rather than missed.
				var whereClause1 = new WhereClause();
				whereClause1.Where.Add(new Where
				{
					FieldName = "SLCustomerAccount.DateTimeCreated",
					Comparison = ComparisonEnum.GreaterOrEquals,
					LiteralValue = false,
					Value = ExportSettings.DateTimeCreated
				});
				filters.Add(whereClause1);
				return filters;
			}

			/// <summary>
			/// Builds one Where whose main test is the customer row's OpLock against _oplockQuery,
			/// and for each enabled option adds outer joins to collection.Query plus OR sub-clauses
			/// on the joined tables' OpLock columns, so a change in any related row selects the
			/// customer.
			/// </summary>
			internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
			{
				// We need to do a catchup where for the oplock
				var filters = new List<WhereClause>();
				var whereClause1 = new WhereClause();
				var where = new Where
				{
					FieldName = "SLCustomerAccount.OpLock",
					Comparison = ComparisonEnum.GreaterThan,
					LiteralValue = true,
					Value = _oplockQuery
				};
				// If the possibility of a related member having changed but not the customer one
				if (ExportContacts)
				{
					// An outer join keeps customers that have no contacts; an inner join would
					// drop them even when their own customer row has changed.
					var relatedJoin = new Join("SLCustomerAccount", "SLCustomerContact", "SLCustomerAccountID", "SLCustomerAccountID");
					relatedJoin.Type = Sage.Common.Data.JoinType.Outer;
					collection.Query.Joins.Add(relatedJoin);
					// Need to include the links to the next level of the relationships because the auto SQL generation doesn't go on to child objects
					var childJoin1 = new Join("SLCustomerContact", "SLCustomerContactRole", "SLCustomerContactID", "SLCustomerContactID");
					childJoin1.Type = Sage.Common.Data.JoinType.Outer;
					collection.Query.Joins.Add(childJoin1);
					var childJoin2 = new Join("SLCustomerContact", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID");
					childJoin2.Type = Sage.Common.Data.JoinType.Outer;
					collection.Query.Joins.Add(childJoin2);
					// Add to where clauses
					where.SubClauses.Add(new SubWhere
					{
						LogicOperator = LogicOperatorEnum.Or,
						FieldName = "SLCustomerContact.OpLock",
						Comparison = ComparisonEnum.GreaterThan,
						LiteralValue = true,
						Value = _oplockQuery
					});
					where.SubClauses.Add(new SubWhere
					{
						LogicOperator = LogicOperatorEnum.Or,
						FieldName = "SLCustomerContactRole.OpLock",
						Comparison = ComparisonEnum.GreaterThan,
						LiteralValue = true,
						Value = _oplockQuery
					});
					where.SubClauses.Add(new SubWhere
					{
						LogicOperator = LogicOperatorEnum.Or,
						FieldName = "SLCustomerContactValue.OpLock",
						Comparison = ComparisonEnum.GreaterThan,
						LiteralValue = true,
						Value = _oplockQuery
					});
				}

				if (ExportDeliveryAddresses)
				{
					// Delivery addresses link through their CustomerID column rather than a column
					// named SLCustomerAccountID.
					var relatedJoin = new Join("SLCustomerAccount", "CustDeliveryAddress", "SLCustomerAccountID", "CustomerID");
					relatedJoin.Type = Sage.Common.Data.JoinType.Outer;
					collection.Query.Joins.Add(relatedJoin);
					// Add to where clause
					where.SubClauses.Add(new SubWhere
					{
						LogicOperator = LogicOperatorEnum.Or,
						FieldName = "CustDeliveryAddress.OpLock",
						Comparison = ComparisonEnum.GreaterThan,
						LiteralValue = true,
						Value = _oplockQuery
					});
				}

				if (ExportTurnover)
				{
					// Only period values are joined for turnover; an outer join again keeps
					// customers without any period rows.
					var relatedJoin = new Join("SLCustomerAccount", "SLCustomerPeriodValue", "SLCustomerAccountID", "SLCustomerAccountID");
					relatedJoin.Type = Sage.Common.Data.JoinType.Outer;
					collection.Query.Joins.Add(relatedJoin);
					// Add to where caluse
					where.SubClauses.Add(new SubWhere
					{
						LogicOperator = LogicOperatorEnum.Or,
						FieldName = "SLCustomerPeriodValue.OpLock",
						Comparison = ComparisonEnum.GreaterThan,
						LiteralValue = true,
						Value = _oplockQuery
					});
				}
				// The sub-clauses hang off this one Where, so with all three flags off the filter
				// is just the customer OpLock condition.
				whereClause1.Where.Add(where);
				filters.Add(whereClause1);
				return filters;
			}

			/// <summary>
			///   The name of the element to appear in the ZXML output, usually the pluralised name of the type being exported.
			/// </summary>
			internal override string GetElementName()
			{
				// Element name used for the collection of exported customers in the ZXML output.
				return "Customers";
			}

			/// <summary>
			///   Method for processing each record and adding the translated records to the members for output.
			/// </summary>
			/// <param name = "customer">
			///   The customer record to be translated.
			/// </param>
			internal override WeltaFen.Objects.Customer ProcessRecord(Sage.Accounting.PersistentCustomer customer)
			{
				// Make a call to initialise the names of the analysis codes
				if (_analysisCodeNames == null)
				{
					// The analysis code names are looked up through the full sales ledger Customer
					// object, fetched by the account number of whichever customer is processed
					// first.
					var salesModule = Sage.Accounting.SalesLedger.SalesModuleFactory.Factory.Fetch();
					var sageCustomer = (Sage.Accounting.SalesLedger.Customer)salesModule.Customers[customer.CustomerAccountNumber];
					_analysisCodeNames = GeneralHelper.GetAnalysisCodeNameMappings(sageCustomer);
				}

				// Construct Sage 200 Z-Object
				var webAPICustomer = new WeltaFen.Objects.Customer
				{
					// Core fields
					UniqueId = customer.PrimaryKey.Value.ToString(),
					AccountReference = (customer.CustomerAccountNumber as String),
					Balance = (double)customer.AccountBalance,
					CompanyName = (customer.CustomerAccountName as String),
					CreditLimit = (double)customer.CreditLimit,
					CreditReference = (customer.CreditReference as String),
					NominalCode = (customer.DefaultNominalAccountNumber as String),
					CostCentre = (customer.DefaultNominalCostCentre as String),
					Department = (customer.DefaultNominalDepartment as String),
					VatNumber = (customer.TaxRegistrationNumber as String),
					KeepTransactionsFor = (int)customer.MonthsToKeepTransactionsFor,
					TaxCode = (int)customer.DefaultSYSTaxRate.Code,
					TaxRate = customer.DefaultSYSTaxRate.TaxRate,
					OverrideTaxCode = customer.UseTaxCodeAsDefault,
					Currency = (customer.SYSCurrency.SYSCurrencyISOCode.Code as String),
					CountryCode = (customer.SYSCountryCode.Code as String),
					ShortName = (customer.CustomerAccountShortName as String),
					TermsAgreed = customer.TermsAgreed,
					Terms = (customer.TradingTerms as String),
					PriceListReference = customer.PriceBand.Name,
					DiscountGroupReference = customer.CustomerDiscountGroup.Name,
					OrderValueDiscountReference = customer.OrderValueDiscount.Name,
					AccountOpened = customer.AccountOpened,
					AccountOnHold = customer.AccountIsOnHold,
					Analysis1 = (customer.AnalysisCode1 as String),
					Analysis2 = (customer.AnalysisCode2 as String),
					Analysis3 = (customer.AnalysisCode3 as String),
					AccountType = (WeltaFen.Objects.AccountTypeEnum)(int)(long)customer.SYSAccountTypeDbKey,
					SettlementDiscount = (double)customer.EarlySettlementDiscountPercent,
					SettlementDays = customer.DaysEarlySettlementDiscApplies,
					LineDiscount = (double)customer.InvoiceLineDiscountPercent,
					PaymentDays = customer.PaymentTermsInDays,
					Memo = (customer.SLAccountMemos.Count > 0 ? customer.SLAccountMemos.First.MemoText : String.Empty),
					StatementProduction = GetStatementProduction(customer),
					InvoiceLayout = GetDocumentLayout(customer, 1),
					CreditNoteLayout = GetDocumentLayout(customer, 5),
					LastCreditReview = customer.LastCreditReview,
					NextCreditReview = customer.NextCreditReview,
					ApplicationDate = customer.ApplicationDate,
					DateReceived = customer.DateReceived,
					OrderPriority = customer.DefaultOrderPriority
				};

				// The external Id is keyed on the account reference and the parent's Id, whereas
				// delivery address contacts are keyed on their UniqueId.
				webAPICustomer.Id = Quaberia.Core.RunTime.Truth.GetExternalId(webAPICustomer, webAPICustomer.AccountReference, this.Parent.Id);

				// Contacts and DeliveryAddresses start as empty collections so they are non-null
				// even when the related export flags are off.
				webAPICustomer.DUNSNumber = customer.DUNSCode as String;
				webAPICustomer.Contacts = new WeltaFen.Objects.ContactCollection();
				webAPICustomer.DeliveryAddresses = new WeltaFen.Objects.ContactCollection();

				webAPICustomer.AnalysisCodes = GetAnalysisCodes(customer);

				// Limited Price lists
				webAPICustomer.LimitedPriceListReferences = GetLimitedPriceLists(customer);

				// Custom Fields
				this.AddCustomFieldCollectionToConnectObject(customer, webAPICustomer);

				// The delivery address falls back to the invoice address when none with a UniqueId
				// is present; a delivery address flagged as default in the loop further down
				// replaces it.
				webAPICustomer.CustomerInvoiceAddress = ProcessDefaultAddress(customer, this._useSegmentedAddress);
				if (webAPICustomer.CustomerDeliveryAddress == null || String.IsNullOrEmpty(webAPICustomer.CustomerDeliveryAddress.UniqueId))
				{
					webAPICustomer.CustomerDeliveryAddress = webAPICustomer.CustomerInvoiceAddress;
				}

				// Skipped entirely when the customer has no contacts, so no re-query is made for
				// them.
				if (ExportContacts && customer.SLCustomerContacts.Count > 0)
				{
					// When only changed contacts are wanted, the contact collection is refetched
					// with this customer's key AND (contact, role or value OpLock greater than
					// _oplockBytes).
					if (!ExportAllContacts)
					{
						// Ensure that only customer contacts with a member having a changed version are retrieved from the database
						var query = new Query();
						// Need to include the links to the next level of the relationships because the auto sql generation doesn't go on to child objects
						var childJoin1 = new Join("SLCustomerContact", "SLCustomerContactRole", "SLCustomerContactID", "SLCustomerContactID");
						childJoin1.Type = Sage.Common.Data.JoinType.Outer;
						query.Joins.Add(childJoin1);
						var childJoin2 = new Join("SLCustomerContact", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID");
						childJoin2.Type = Sage.Common.Data.JoinType.Outer;
						query.Joins.Add(childJoin2);
						// add to filter
						var filterCollection = new Filters();
						filterCollection.LogicalOperator = LogicalOperator.Or;
						filterCollection.Add(new Filter("[SLCustomerContact].[OpLock]", FilterOperator.GreaterThan, _oplockBytes));
						filterCollection.Add(new Filter("[SLCustomerContactRole].[OpLock]", FilterOperator.GreaterThan, _oplockBytes));
						filterCollection.Add(new Filter("[SLCustomerContactValue].[OpLock]", FilterOperator.GreaterThan, _oplockBytes));
						query.Filters.Add(new Filter("SLCustomerAccountDbKey", FilterOperator.Equal, customer.PrimaryKey.GetDbKey()));
						query.Filters.Add(filterCollection);
						query.Filters.LogicalOperator = LogicalOperator.And;
						// Sorting by contact ID puts repeated rows for one contact next to each
						// other, which the de-duplication loop below relies on.
						query.Sorts.Add(new Sort("[SLCustomerContact].[SLCustomerContactID]"));
						customer.SLCustomerContacts.Find(query);
					}

					// Skips a contact whose identity matches the previous one; for example a
					// contact with two changed roles arrives twice in a row and is added only
					// once.
					String currentContact = null;
					foreach (Sage.Accounting.PersistentSLCustomerContact rawContact in customer.SLCustomerContacts)
					{
						var contact = rawContact.SLCustomerContact.ToString();
						if (currentContact != null && currentContact == contact) { continue; };
						webAPICustomer.Contacts.Add(ProcessContact(customer, rawContact, this._useSegmentedAddress));
						currentContact = contact;
					}
				}

				if (ExportDeliveryAddresses && customer.CustDeliveryAddresss.Count > 0)
				{
					// Adds an OpLock filter, runs Find, then removes the last filter so the
					// collection's query is left as before; this relies on the added filter being
					// the last one.
					if (!ExportAllDeliveryAddresses)
					{
						// Ensure that only customer delivery addresses with a changed version are retrieved from the database
						customer.CustDeliveryAddresss.Query.Filters.Add(new Filter("OpLock", FilterOperator.GreaterThan, _oplockBytes));
						customer.CustDeliveryAddresss.Query.Find();
						customer.CustDeliveryAddresss.Query.Filters.RemoveAt(customer.CustDeliveryAddresss.Query.Filters.Count - 1);
					}
					// Every address is added; any address flagged as default becomes
					// CustomerDeliveryAddress, so with several flagged the last one wins.
					foreach (Sage.Accounting.PersistentCustDeliveryAddress rawAddress in customer.CustDeliveryAddresss)
					{
						var address = ProcessDeliveryAddress(customer, rawAddress);
						webAPICustomer.DeliveryAddresses.Add(address);
						if (rawAddress.ThisIsDefaultAddress) webAPICustomer.CustomerDeliveryAddress = address;
					}
				}

				if (ExportTurnover)
				{
					// All period values are gathered first so that each year value can pick out
					// the periods falling inside it.
					var periods = new List<Period>();
					var turnovers = new List<Turnover>();
					foreach (Sage.Accounting.PersistentSLCustomerPeriodValue periodvalue in customer.SLCustomerPeriodValues)
					{
						periods.Add(ProcessPeriod(periodvalue));
					}
					foreach (Sage.Accounting.PersistentSLCustomerYearValue yearvalue in customer.SLCustomerYearValues)
					{
						turnovers.Add(ProcessTurnover(yearvalue, periods));
					}
					// Years are added in order of YearRelativeToCurrentYear, whatever order the
					// year values came back in.
					webAPICustomer.Turnovers.AddRange(turnovers.OrderBy(t => t.YearRelativeToCurrentYear));
				}

				// Records the customer's own OpLock and creation time after the child rows have
				// already reported theirs.
				this.UpdateWorkingOpLock(customer.OpLock);
				this.UpdateWorkingCreatedDate(customer.DateTimeCreated);
				return webAPICustomer;
			}

			/// <summary>
			/// Passes all twenty analysis code slots with their slot numbers and the cached name
			/// mapping; what is added for an empty code is decided by AddAnalysisCode.
			/// </summary>
			private AnalysisCodeCollection GetAnalysisCodes(Sage.Accounting.PersistentCustomer customer)
			{
				var analysisCodes = new WeltaFen.Objects.AnalysisCodeCollection();
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 1, customer.AnalysisCode1);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 2, customer.AnalysisCode2);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 3, customer.AnalysisCode3);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 4, customer.AnalysisCode4);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 5, customer.AnalysisCode5);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 6, customer.AnalysisCode6);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 7, customer.AnalysisCode7);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 8, customer.AnalysisCode8);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 9, customer.AnalysisCode9);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 10, customer.AnalysisCode10);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 11, customer.AnalysisCode11);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 12, customer.AnalysisCode12);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 13, customer.AnalysisCode13);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 14, customer.AnalysisCode14);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 15, customer.AnalysisCode15);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 16, customer.AnalysisCode16);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 17, customer.AnalysisCode17);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 18, customer.AnalysisCode18);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 19, customer.AnalysisCode19);
				GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 20, customer.AnalysisCode20);
				return analysisCodes;
			}

			/// <summary>
			/// Maps one delivery address to a Contact whose UniqueId is the address key's database
			/// value, and reports the address's OpLock.
			/// </summary>
			private Contact ProcessDeliveryAddress(Sage.Accounting.PersistentCustomer customer, Sage.Accounting.PersistentCustDeliveryAddress address)
			{
				var contact = new Contact
				{
					UniqueId = address.PrimaryKey.DbValue.ToString(),
					Description = address.Description as String,
					Company = address.PostalName as String,
					ContactName = address.Contact as String,
					Address1 = address.AddressLine1 as String,
					Address2 = address.AddressLine2 as String,
					Address3 = address.AddressLine3 as String,
					Address4 = address.AddressLine4 as String,
					Postcode = address.PostCode as String,
					Telephone = address.TelephoneNo as String,
					Fax = address.FaxNo as String,
					Email = address.EmailAddress as String,
					VatNumber = address.TaxNo as String,
					TaxCode = (Int32?)address.TaxCode.Code
				};
				// SplitName runs before SetCompany, which is then passed the contact's FullName
				// alongside the postal name.
				contact.SplitName(contact.ContactName);
				if (this._useSegmentedAddress)
				{
					contact.Town = address.City as String;
					contact.County = address.County as String;
					// Country fields are set only when a country code object exists and its key is
					// not DbKey.Null; otherwise they stay unset.
					if (address?.AddressCountryCode != null &&
						address.AddressCountryCode.SYSCountryCode != Sage.Common.Data.DbKey.Null)
					{
						contact.CountryName = address.AddressCountryCode.Name as String;
						contact.Country = address.AddressCountryCode.Code as String;
					}
				}
				contact.SetCompany(contact.Company, contact.FullName);
				contact.Id = Quaberia.Core.RunTime.Truth.GetExternalId(contact, contact.UniqueId, this.Parent.Id);
				this.UpdateWorkingOpLock(address.OpLock);
				return contact;
			}

			/// <summary>
			/// Takes the first customer document of type key 4 and maps its transmission method and
			/// layout version: Post or E-mail combined with Standard or Alternative gives one of
			/// four values, e.g. E-mail with Alternative gives EmailAlternative.
			/// </summary>
			private WeltaFen.Objects.StatementProductionEnum? GetStatementProduction(Sage.Accounting.PersistentCustomer customer)
			{
				var documents = GeneralHelper.ApplyFilters(() => new Sage.Accounting.PersistentSLCustomerDocuments(), customer.SLCustomerDocuments, new List<Sage.ObjectStore.Filter>
				{
					new Sage.ObjectStore.Filter("SYSDocumentTypeDbKey", 4)
				});
				var document = documents.First;
				documents = null;
				WeltaFen.Objects.StatementProductionEnum? result = null;
				// No matching document, or any other method or version name, leaves the result
				// null.
				if (document != null)
				{
					var method = document.SYSDocTransmissionMethod.Name;
					var version = document.SYSDocumentLayoutVersion.Name;
					if (method == "Post")
					{
						if (version == "Standard")
						{
							result = WeltaFen.Objects.StatementProductionEnum.PaperStandard;
						}
						else if (version == "Alternative")
						{
							result = WeltaFen.Objects.StatementProductionEnum.PaperAlternative;
						}
					}
					else if (method == "E-mail")
					{
						if (version == "Standard")
						{
							result = WeltaFen.Objects.StatementProductionEnum.EmailStandard;
						}
						else if (version == "Alternative")
						{
							result = WeltaFen.Objects.StatementProductionEnum.EmailAlternative;
						}
					}
					document = null;
				}
				return result;
			}

			/// <summary>
			/// Returns the layout version name of the first customer document of the given type, or
			/// an empty string when there is none; ProcessRecord asks for type 1 for invoices and
			/// type 5 for credit notes.
			/// </summary>
			private string GetDocumentLayout(Sage.Accounting.PersistentCustomer customer, int documentType)
			{
				var documents = GeneralHelper.ApplyFilters(() => new Sage.Accounting.PersistentSLCustomerDocuments(), customer.SLCustomerDocuments, new List<Sage.ObjectStore.Filter>
				{
					new Sage.ObjectStore.Filter("SYSDocumentTypeDbKey", documentType)
				});
				var document = documents.First;
				documents = null;
				string layout = String.Empty;
				if (document != null)
				{
					layout = document.SYSDocumentLayoutVersion.Name;
					document = null;
				}
				return layout;
			}

			private List<String> GetLimitedPriceLists(Sage.Accounting.PersistentCustomer customer)
			{
				var references = new List<string>();
				return references;
			}

			/// <summary>
			/// Maps one period value and reports its OpLock; PeriodNo is parsed from the period
			/// reference, so "3" gives 3 while a non-numeric reference gives 0.
			/// </summary>
			private Period ProcessPeriod(Sage.Accounting.PersistentSLCustomerPeriodValue periodValue)
			{
				int periodNumber;
				var period = new Period
				{
					PeriodNo = (Int32.TryParse(periodValue.SLAnalysisPeriod.PeriodReference, out periodNumber) ? periodNumber : 0),
					StartDate = periodValue.SLAnalysisPeriod.StartDate,
					EndDate = periodValue.SLAnalysisPeriod.EndDate,
					Invoices = periodValue.TotalInvoiceValueToDate,
					InvoicesBase = periodValue.TotalInvoiceValueToDateInBase,
					Credits = periodValue.TotalCreditNoteValueToDate,
					CreditsBase = periodValue.TotalCredNoteValueToDateInBase,
					ReceiptsPayments = periodValue.TotalCashValueToDate,
					ReceiptsPaymentsBase = periodValue.TotalCashValueToDateInBase,
					Profit = periodValue.TotalProfitValueToDate,
					ProfitBase = periodValue.TotalProfitValueToDateInBase,
					ExchangeRateGainOrLoss = periodValue.ExchangeRateGainOrLoss
				};
				this.UpdateWorkingOpLock(periodValue.OpLock);
				return period;
			}

			/// <summary>
			/// Builds one year's totals and attaches the gathered periods that lie wholly inside
			/// that year, ordered by PeriodNo.
			/// </summary>
			private Turnover ProcessTurnover(Sage.Accounting.PersistentSLCustomerYearValue yearValue, List<Period> periods)
			{
				var turnover = new Turnover
				{
					YearRelativeToCurrentYear = yearValue.SYSFinancialYear.YearRelativeToCurrentYear,
					StartDate = yearValue.SYSFinancialYear.FinancialYearStartDate,
					Invoices = yearValue.TotalInvoiceValueToDate,
					InvoicesBase = yearValue.TotalInvoiceValueToDateInBase,
					Credits = yearValue.TotalCreditNoteValueToDate,
					CreditsBase = yearValue.TotalCredNoteValueToDateInBase,
					ReceiptsPayments = yearValue.TotalCashValueToDate,
					ReceiptsPaymentsBase = yearValue.TotalCashValueToDateInBase,
					Profit = yearValue.TotalProfitValueToDate,
					ProfitBase = yearValue.TotalProfitValueToDateInBase,
					ExchangeRateGainOrLoss = yearValue.ExchangeRateGainOrLoss,
					Periods = new PeriodCollection()
				};
				// StartDate.Value throws when the financial year has no start date; the end is one
				// year on less a day, so a year starting on day 1 of month 4 ends on day 31 of
				// month 3 the next year.
				var endDate = turnover.StartDate.Value.AddYears(1).AddDays(-1);
				// A period must start on or after the year start and end on or before the year
				// end, so a period crossing either boundary is attached to neither year.
				turnover.Periods.AddRange(periods.Where(p => p.StartDate >= turnover.StartDate && p.EndDate <= endDate).OrderBy(p => p.PeriodNo));
				return turnover;
			}
			/// <summary>
			/// Write details of failed customers to the event log 
			/// </summary>
			/// <param name="record">The customer that's failed to serialise</param>
			/// <param name="exception">The error that occurred</param>
			protected override void CustomProcessSerializeError(WeltaFen.Objects.Customer record, Exception exception)
			{
				// The message blames an invalid character for any serialisation error and
				// identifies the customer only by its account reference.
				string message = string.Format("Customer with A/C Ref {0} could not be exported because it contains an invalid character", record.AccountReference);
				Parent.Log.Error(message);
			}
			#endregion
		}
		#endregion
}
