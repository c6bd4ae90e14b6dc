/*
 * Converts accounting SDK customer records into Customer objects for export, optionally with their
 * contacts, delivery addresses and turnover figures. The base export runtime is given the
 * collection to read, the key property, the element name and two sets of where clauses: one picks
 * customers created on or after a stored date, the other picks customers whose own OpLock, or the
 * OpLock of any child table enabled by the export flags, exceeds a stored value. ProcessRecord
 * then maps each customer and builds its child collections, passing every row's OpLock and the
 * customer's creation time to the working-value updaters. It relies on the segmented-address flag
 * read in Initialise and on analysis code names fetched once, on the first record, and kept for
 * the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Database.SqlBuilder.Enums;
using Core = Quaberia.Core;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V12 {
    /// <summary>
    /// Reads PersistentCustomer rows from the SDK and emits one Customer per row.
    /// </summary>
    public class ExportCustomersV2Runtime : BaseSdkExportTaskRuntime<
        Sage.Accounting.PersistentCustomer, Customer> {

        /// <summary>
        /// Read once in Initialise; it is passed to ProcessDefaultAddress and ProcessContact, and
        /// in ProcessDeliveryAddress it decides whether town, county and country are copied.
        /// </summary>
        private bool _useSegmentedAddress;
        /// <summary>
        /// Null until the first ProcessRecord call fills it from that customer's sales ledger
        /// record; every later customer reuses the same map in GetAnalysisCodes.
        /// </summary>
        private Dictionary<int, string> _analysisCodeNames;


        /// <summary>
        /// Turns on the contact joins and OpLock conditions in GetModifiedFilters and fills
        /// Customer.Contacts in ProcessRecord.
        /// </summary>
        public bool ExportContacts { get; set; }
        /// <summary>
        /// Read only when ExportContacts is true: true exports every contact of the customer, false
        /// re-queries for contacts whose contact, role or value OpLock has moved past the stored
        /// value.
        /// </summary>
        public bool ExportAllContacts { get; set; }
        /// <summary>
        /// Turns on the delivery-address join in GetModifiedFilters and fills
        /// Customer.DeliveryAddresses; ExportAllDeliveryAddresses then chooses between every
        /// address and only those with a newer OpLock.
        /// </summary>
        public bool ExportDeliveryAddresses { get; set; }
        public bool ExportAllDeliveryAddresses { get; set; }
        /// <summary>
        /// Adds the period-value join to the modified filter and builds yearly Turnover entries
        /// with their periods.
        /// </summary>
        public bool ExportTurnover { get; set; }


        protected override void Initialise() {
            // Get segmented address setting up front
            _useSegmentedAddress = Sage.Accounting.SystemManager.SystemSettingFactory.Factory.Fetch()
                .UseSegmentedAddress;

            // Register table(s) to monitor oplocks for custom fields
            RegisterConnectObjectCustomFieldTables<Contact>(
                "SLCustomerContact", "SLCustomerContactValue");
            // Changes in any of these tables are to be watched for Customer custom fields,
            // alongside the contact tables registered for Contact above.
            RegisterConnectObjectCustomFieldTables<Customer>(
                "SLCustomerAccount", "PriceBand", "CustomerDiscountGroup", "OrderValueDiscount",
                "SLCustomerLocation");
        }

        /// <summary>
        /// A fresh, unfiltered collection is returned on each call, so joins added in
        /// GetModifiedFilters apply only to the instance passed there.
        /// </summary>
        internal override Sage.ObjectStore.PersistentObjectCollection GetCollection() {
            return new Sage.Accounting.PersistentCustomers();
        }

        internal override string GetKeyFilterProperty() {
            return "SLCustomerAccount";
        }

        /// <summary>
        /// Returns one clause with a single condition: the customer's DateTimeCreated on or after
        /// ExportSettings.DateTimeCreated, so a customer created exactly at the stored time is
        /// picked up again.
        /// </summary>
        internal override List<WhereClause> GetNewFilters(
            Sage.ObjectStore.PersistentObjectCollection collection) {
            // ** Find all where created after date provided..
            return new List<WhereClause> {
                new WhereClause {
                    Where = {
                        new Where { 
                            // Unlike the OpLock conditions in GetModifiedFilters, this condition
                            // sets LiteralValue to false and carries a date value.
                            FieldName = "SLCustomerAccount.DateTimeCreated",
                            Comparison = ComparisonEnum.GreaterThanOrEquals,
                            LiteralValue = false,
                            Value = ExportSettings.DateTimeCreated
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Builds one WhereClause holding one Where on the account OpLock, with each enabled child
        /// table's OpLock condition added as an OR sub-clause; with ExportContacts and
        /// ExportTurnover on, the test becomes account, contact, role, contact value or period
        /// value OpLock greater than _oplockQuery. The joins are added straight onto the passed
        /// collection's query so that these table-qualified field names can be resolved.
        /// </summary>
        internal override List<WhereClause> GetModifiedFilters(
            Sage.ObjectStore.PersistentObjectCollection collection) {

            List<WhereClause> newWhereClauses = new List<WhereClause>();

            var mainClause = new WhereClause();

            // The base condition on the customer's own OpLock, which every enabled sub-clause
            // below is ORed with.
            var subClause = new Where {
                FieldName = "SLCustomerAccount.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = _oplockQuery
            };

            // All joins are left outer so a customer with no contacts still yields a row and can
            // match on its own OpLock.
            if (ExportContacts) {

                // Join tables
                collection.Query.Joins.Add(new Sage.ObjectStore.Join(
                    "SLCustomerAccount", "SLCustomerContact", "SLCustomerAccountID", "SLCustomerAccountID") {
                    Type = Sage.Common.Data.JoinType.LeftOuter
                });
                // Role and value tables join to the contact table, not to the account, so a
                // contact with several roles produces several rows.
                collection.Query.Joins.Add(new Sage.ObjectStore.Join(
                    "SLCustomerContact", "SLCustomerContactRole", "SLCustomerContactID", "SLCustomerContactID") {
                    Type = Sage.Common.Data.JoinType.LeftOuter
                });
                collection.Query.Joins.Add(new Sage.ObjectStore.Join(
                    "SLCustomerContact", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID") {
                    Type = Sage.Common.Data.JoinType.LeftOuter
                });

                // Each sub-clause is ORed, so a change in any single joined table is enough to
                // select the customer.
                subClause.SubClauses.Add(new SubWhere {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "SLCustomerContact.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = _oplockQuery
                });

                subClause.SubClauses.Add(new SubWhere {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "SLCustomerContactRole.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = _oplockQuery
                });

                subClause.SubClauses.Add(new SubWhere {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "SLCustomerContactValue.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = _oplockQuery
                });
            }

            // The address side of this join uses CustomerID, not SLCustomerAccountID.
            if (ExportDeliveryAddresses) {

                // Join tables
                collection.Query.Joins.Add(new Sage.ObjectStore.Join(
                    "SLCustomerAccount", "CustDeliveryAddress", "SLCustomerAccountID", "CustomerID") {
                    Type = Sage.Common.Data.JoinType.LeftOuter
                });

                subClause.SubClauses.Add(new SubWhere {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "CustDeliveryAddress.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = _oplockQuery
                });
            }

            // Only the period-value table is joined; changes to year values are picked up here
            // only through this period OpLock or the account OpLock.
            if (ExportTurnover) {
                // Join tables
                collection.Query.Joins.Add(new Sage.ObjectStore.Join(
                    "SLCustomerAccount", "SLCustomerPeriodValue", "SLCustomerAccountID", "SLCustomerAccountID") {
                    Type = Sage.Common.Data.JoinType.LeftOuter
                });

                subClause.SubClauses.Add(new SubWhere {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "SLCustomerPeriodValue.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = _oplockQuery
                });
            }

            // Attaching the sub-clauses to the single account condition is what groups them into
            // one OR expression inside the clause.
            mainClause.Where.Add(subClause);

            newWhereClauses.Add(mainClause);

            return newWhereClauses;
        }

        internal override string GetElementName() {
            return "Customers";
        }

        /// <summary>
        /// Maps one customer and, depending on the flags, its contacts, delivery addresses and
        /// turnover; the customer's OpLock and creation time are passed on only after all child
        /// rows have been handled.
        /// </summary>
        internal override Customer ProcessRecord(Sage.Accounting.PersistentCustomer customer) {

            // The sales-ledger fetch happens only on the first record and uses that customer's
            // account number to look up the analysis code names.
            if (_analysisCodeNames == null) {
                // Get analysis code names
                var salesCustomer = (Sage.Accounting.SalesLedger.Customer)Sage.Accounting.SalesLedger
                    .SalesModuleFactory.Factory.Fetch().Customers[customer.CustomerAccountNumber];

                _analysisCodeNames = GeneralHelper.GetAnalysisCodeNameMappings(salesCustomer);
            }

            // Decimal SDK amounts are cast to double; the account type key goes through long and
            // int before the enum cast; Memo is the first memo's text or empty; document layouts
            // use type keys 1 and 5 for the invoice and credit note layouts.
            var connectCustomer = new Customer {
                UniqueId = customer.PrimaryKey.Value.ToString(),
                AccountReference = customer.CustomerAccountNumber,
                Balance = (double)customer.AccountBalance,
                CompanyName = customer.CustomerAccountName,
                CreditLimit = (double)customer.CreditLimit,
                CreditReference = customer.CreditReference,
                NominalCode = customer.DefaultNominalAccountNumber,
                CostCentre = customer.DefaultNominalCostCentre,
                Department = customer.DefaultNominalDepartment,
                VatNumber = customer.TaxRegistrationNumber,
                KeepTransactionsFor = customer.MonthsToKeepTransactionsFor,
                TaxCode = customer.DefaultSYSTaxRate.Code,
                TaxRate = customer.DefaultSYSTaxRate.TaxRate,
                OverrideTaxCode = customer.UseTaxCodeAsDefault,
                Currency = customer.SYSCurrency.SYSCurrencyISOCode.Code,
                CountryCode = customer.SYSCountryCode.Code,
                ShortName = customer.CustomerAccountShortName,
                TermsAgreed = customer.TermsAgreed,
                Terms = customer.TradingTerms,
                PriceListReference = customer.PriceBand.Name,
                DiscountGroupReference = customer.CustomerDiscountGroup.Name,
                OrderValueDiscountReference = customer.OrderValueDiscount.Name,
                AccountOpened = customer.AccountOpened,
                AccountOnHold = customer.AccountIsOnHold,
                Analysis1 = customer.AnalysisCode1,
                Analysis2 = customer.AnalysisCode2,
                Analysis3 = customer.AnalysisCode3,
                AccountType = (AccountTypeEnum)(int)(long)customer.SYSAccountTypeDbKey,
                SettlementDiscount = (double)customer.EarlySettlementDiscountPercent,
                SettlementDays = customer.DaysEarlySettlementDiscApplies,
                LineDiscount = (double)customer.InvoiceLineDiscountPercent,
                PaymentDays = customer.PaymentTermsInDays,
                Memo = (customer.SLAccountMemos.Count > 0 ? customer.SLAccountMemos.First.MemoText : string.Empty),
                StatementProduction = GetStatementProduction(customer),
                InvoiceLayout = GetDocumentLayout(customer, 1),
                CreditNoteLayout = GetDocumentLayout(customer, 5),
                LastCreditReview = customer.LastCreditReview,
                NextCreditReview = customer.NextCreditReview,
                ApplicationDate = customer.ApplicationDate,
                DateReceived = customer.DateReceived,
                OrderPriority = customer.DefaultOrderPriority
            };

            // Set the record's persistent ID (external id)
            connectCustomer.Id = Core.RunTime.Truth.GetExternalId(connectCustomer,
                connectCustomer.AccountReference, Parent.Id);

            // Add optional details

            // Sales ledger account fields
            connectCustomer.DUNSNumber = customer.DUNSCode;

            // Init collections
            connectCustomer.Contacts = new ContactCollection();
            // Both collections are created even when their flags are off, so the output always has
            // them; CustomerDeliveryAddress is still unset here, so the check below falls back to
            // the invoice address until the delivery-address loop finds one flagged as default.
            connectCustomer.DeliveryAddresses = new ContactCollection();

            // Relies on _analysisCodeNames having been filled at the top of this method.
            connectCustomer.AnalysisCodes = GetAnalysisCodes(customer);
            connectCustomer.LimitedPriceListReferences = GetLimitedPriceLists(customer);

            // Add Custom Field values
            AddCustomFieldCollectionToConnectObject(customer, connectCustomer);

            // Process default invoice address (for v12, this is all addresses)
            connectCustomer.CustomerInvoiceAddress = ProcessDefaultAddress(customer, _useSegmentedAddress);
            // Default delivery address
            if (connectCustomer.CustomerDeliveryAddress == null ||
                string.IsNullOrEmpty(connectCustomer.CustomerDeliveryAddress.UniqueId)) {
                // If no delivery address was specified, set it to the invoice address
                connectCustomer.CustomerDeliveryAddress = connectCustomer.CustomerInvoiceAddress;
            }

            // Process contacts
            if (ExportContacts && customer.SLCustomerContacts.Count > 0) {
                // Rebuilds the customer's contact collection with a query: customer key AND
                // (contact OR role OR value OpLock greater than the stored bytes).
                if (!ExportAllContacts) {
                    // Only export modified contacts since last sync

                    // Construct filter for modified records
                    Sage.ObjectStore.Query query = new Sage.ObjectStore.Query();

                    // Role and value joins are needed because the OpLock filters below name
                    // columns in those tables.
                    query.Joins.Add(new Sage.ObjectStore.Join(
                        "SLCustomerContact", "SLCustomerContactRole", "SLCustomerContactID", "SLCustomerContactID") {
                        Type = Sage.Common.Data.JoinType.LeftOuter
                    });
                    query.Joins.Add(new Sage.ObjectStore.Join(
                        "SLCustomerContact", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID") {
                        Type = Sage.Common.Data.JoinType.LeftOuter
                    });

                    // This inner group is ORed so that a change in any one of the three tables
                    // selects the contact row.
                    Sage.ObjectStore.Filters opLockFilter = new Sage.ObjectStore.Filters();
                    opLockFilter.LogicalOperator = Sage.Common.Data.LogicalOperator.Or;
                    opLockFilter.Add(new Sage.ObjectStore.Filter(
                        "[SLCustomerContact].[OpLock]", Sage.Common.Data.FilterOperator.GreaterThan,
                        _oplockBytes));
                    opLockFilter.Add(new Sage.ObjectStore.Filter(
                        "[SLCustomerContactRole].[OpLock]", Sage.Common.Data.FilterOperator.GreaterThan,
                        _oplockBytes));
                    opLockFilter.Add(new Sage.ObjectStore.Filter(
                        "[SLCustomerContactValue].[OpLock]", Sage.Common.Data.FilterOperator.GreaterThan,
                        _oplockBytes));

                    // Filter by current customer account, but pick up any modified contacts regardless of customer
                    query.Filters.Add(new Sage.ObjectStore.Filter(
                        "SLCustomerAccountDbKey",
                        Sage.Common.Data.FilterOperator.Equal,
                        customer.PrimaryKey.GetDbKey()));
                    query.Filters.Add(opLockFilter);
                    // The top level is AND, combining the customer key filter with the OR group
                    // above.
                    query.Filters.LogicalOperator = Sage.Common.Data.LogicalOperator.And;

                    // Sorting by contact ID keeps the per-role duplicate rows next to each other,
                    // which the loop below needs to skip them.
                    query.Sorts.Add(new Sage.ObjectStore.Sort("[SLCustomerContact].[SLCustomerContactID]"));

                    // Execute query
                    customer.SLCustomerContacts.Find(query);
                }

                // Save id of last processed contact in group (there can be duplicates because of the role'ing,
                // e.g. one row for each role)
                string lastContactId = null;

                // The collection holds either every contact or, when ExportAllContacts is false,
                // only the rows found by the query above.
                foreach (Sage.Accounting.PersistentSLCustomerContact customerContact in customer.SLCustomerContacts) {
                    string currentContactId = customerContact.SLCustomerContact.ToString();
                    // Only the previous row's ID is compared, so a duplicate is skipped only when
                    // it is adjacent: rows A, A, B give one contact for A and one for B.
                    if (lastContactId == null || lastContactId != currentContactId) {
                        var connectContact = ProcessContact(customer, customerContact, _useSegmentedAddress);
                        connectCustomer.Contacts.Add(connectContact);

                        lastContactId = currentContactId;
                    }
                }
            }

            // Process delivery addresses
            if (ExportDeliveryAddresses && customer.CustDeliveryAddresss.Count > 0) {
                // Adds an OpLock filter, runs the query, then removes the last filter, which
                // relies on the added filter still being last.
                if (!ExportAllDeliveryAddresses) {
                    // Only export modified addresses since last sync

                    customer.CustDeliveryAddresss.Query.Filters.Add(
                        new Sage.ObjectStore.Filter("OpLock", Sage.Common.Data.FilterOperator.GreaterThan,
                        _oplockBytes));
                    // Find reloads the collection under the temporary filter, so the loop below
                    // sees only addresses with a newer OpLock.
                    customer.CustDeliveryAddresss.Query.Find();
                    // Remove the added filter so this doesn't affect group processing
                    customer.CustDeliveryAddresss.Query.Filters.RemoveAt(customer.CustDeliveryAddresss.Query.Filters.Count - 1);
                }

                // Every address found is exported, and each one updates the working OpLock through
                // ProcessDeliveryAddress.
                foreach (Sage.Accounting.PersistentCustDeliveryAddress deliveryAddress in customer.CustDeliveryAddresss) {
                    var connectDeliveryAddress = ProcessDeliveryAddress(customer, deliveryAddress);
                    connectCustomer.DeliveryAddresses.Add(connectDeliveryAddress);

                    // Set as default if applicable
                    if (deliveryAddress.ThisIsDefaultAddress) {
                        // If several addresses are flagged as default, the last one in the loop
                        // wins; if none is found, the invoice-address fallback set above stays.
                        connectCustomer.CustomerDeliveryAddress = connectDeliveryAddress;
                    }
                }
            }

            // Process turnover
            if (ExportTurnover) {
                // Periods are collected first because ProcessTurnover needs the full list to pick
                // out the periods that fall inside each year.
                var periods = new List<Period>();
                var turnover = new List<Turnover>();

                foreach (Sage.Accounting.PersistentSLCustomerPeriodValue periodValue in
                    customer.SLCustomerPeriodValues) {
                    periods.Add(ProcessPeriod(periodValue));
                }

                // One Turnover is built per year value, each taking its matching periods from the
                // shared list.
                foreach (Sage.Accounting.PersistentSLCustomerYearValue yearValue in
                    customer.SLCustomerYearValues) {
                    turnover.Add(ProcessTurnover(yearValue, periods));
                }

                // Years are added in ascending order of YearRelativeToCurrentYear.
                connectCustomer.Turnovers.AddRange(turnover.OrderBy(t => t.YearRelativeToCurrentYear));
            }

            // Update OpLock Query
            UpdateWorkingOpLock(customer.OpLock);
            // Update DateTimeCreated Query
            UpdateWorkingCreatedDate(customer.DateTimeCreated);

            return connectCustomer;
        }

        /// <summary>
        /// Adds analysis codes 1 to 20 in order, each paired with its index so GeneralHelper can
        /// look up its name in the cached map.
        /// </summary>
        private AnalysisCodeCollection GetAnalysisCodes(Sage.Accounting.PersistentCustomer customer) {
            var analysisCodes = new AnalysisCodeCollection();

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
        /// Maps one delivery address to a Contact, gives it an external ID from its key, and passes
        /// the address OpLock on to the working value.
        /// </summary>
        private Contact ProcessDeliveryAddress(
            Sage.Accounting.PersistentCustomer customer,
            Sage.Accounting.PersistentCustDeliveryAddress address) {

            // The key's DbValue is used as the UniqueId and again as the key for GetExternalId
            // further down.
            var connectDeliveryAddress = new Contact {
                UniqueId = address.PrimaryKey.DbValue.ToString(),

                Description = address.Description,
                Company = address.PostalName,
                ContactName = address.Contact,
                Address1 = address.AddressLine1,
                Address2 = address.AddressLine2,
                Address3 = address.AddressLine3,
                Address4 = address.AddressLine4,
                Postcode = address.PostCode,
                Telephone = address.TelephoneNo,
                Fax = address.FaxNo,
                Email = address.EmailAddress,
                VatNumber = address.TaxNo,
                TaxCode = (int)address.TaxCode.Code
            };

            // Splits out the first name and last name
            connectDeliveryAddress.SplitName(connectDeliveryAddress.ContactName);

            // Town, county and country are copied only when the system uses segmented addresses;
            // otherwise they stay unset.
            if (_useSegmentedAddress) {
                connectDeliveryAddress.Town = address.City;
                connectDeliveryAddress.County = address.County;

                // The country is copied only when a country code object exists and its key is not
                // DbKey.Null.
                if (address?.AddressCountryCode != null &&
                    address.AddressCountryCode.SYSCountryCode != Sage.Common.Data.DbKey.Null) {
                    connectDeliveryAddress.CountryName = address.AddressCountryCode.Name;
                    connectDeliveryAddress.Country = address.AddressCountryCode.Code;
                }
            }

            // Used for BaseDoc's delivery address - the below method handles empty values
            connectDeliveryAddress.SetCompany(connectDeliveryAddress.Company, connectDeliveryAddress.FullName);

            // Set the record's persistent ID (external id)
            connectDeliveryAddress.Id = Core.RunTime.Truth.GetExternalId(connectDeliveryAddress,
                connectDeliveryAddress.UniqueId, Parent.Id);

            // Update OpLock Query
            UpdateWorkingOpLock(address.OpLock);

            return connectDeliveryAddress;
        }

        /// <summary>
        /// Takes the first customer document with type key 4 and maps its transmission method and
        /// layout names; for example "E-mail" with "Alternative" gives EmailAlternative.
        /// </summary>
        private StatementProductionEnum? GetStatementProduction(Sage.Accounting.PersistentCustomer customer) {
            var processRecord = GeneralHelper.ApplyFilters(() => new Sage.Accounting.PersistentSLCustomerDocuments(),
                customer.SLCustomerDocuments, new List<Sage.ObjectStore.Filter> {
                    new Sage.ObjectStore.Filter("SYSDocumentTypeDbKey", 4)
                }).First;

            StatementProductionEnum? connectValue = null;

            // With no matching document, or any method and layout pair other than the four handled
            // (the string comparisons are exact and case-sensitive), the result stays null.
            if (processRecord != null) {
                // See if we have a valid statement production configuration
                string method = processRecord.SYSDocTransmissionMethod.Name;
                string layout = processRecord.SYSDocumentLayoutVersion.Name;

                if (method == "Post") {
                    if (layout == "Standard") {
                        // Post + standard layout
                        connectValue = StatementProductionEnum.PaperStandard;
                    } else if (layout == "Alternative") {
                        // Post + alternative layout
                        connectValue = StatementProductionEnum.PaperAlternative;
                    }
                } else if (method == "E-mail") {
                    if (layout == "Standard") {
                        // E-mail + standard layout
                        connectValue = StatementProductionEnum.EmailStandard;
                    } else if (layout == "Alternative") {
                        // E-mail + alternative layout
                        connectValue = StatementProductionEnum.EmailAlternative;
                    }
                }
            }

            return connectValue;
        }

        /// <summary>
        /// Returns the layout name of the first customer document with the given type key, or an
        /// empty string when there is none.
        /// </summary>
        private string GetDocumentLayout(Sage.Accounting.PersistentCustomer customer, int documentType) {
            var processRecord = GeneralHelper.ApplyFilters(() => new Sage.Accounting.PersistentSLCustomerDocuments(),
                customer.SLCustomerDocuments, new List<Sage.ObjectStore.Filter> {
                    new Sage.ObjectStore.Filter("SYSDocumentTypeDbKey", documentType)
                }).First;

            string connectValue = string.Empty;

            if (processRecord != null) {
                connectValue = processRecord.SYSDocumentLayoutVersion.Name;
            }

            return connectValue;
        }

        private List<string> GetLimitedPriceLists(Sage.Accounting.PersistentCustomer customer) {
            var limitedPriceLists = new List<string>();

            foreach (Sage.Accounting.PersistentSLCustomerPriceMapping priceMapping in customer.SLCustomerPriceMappings) {
                // Only price bands whose type key equals 1 are added, by name; all other mappings
                // are skipped.
                if (priceMapping.PriceBand.PriceBandTypeDbKey == (Sage.Common.Data.DbKey)1L) {
                    limitedPriceLists.Add(priceMapping.PriceBand.Name);
                }
            }

            return limitedPriceLists;
        }

        private Period ProcessPeriod(Sage.Accounting.PersistentSLCustomerPeriodValue periodValue) {

            // When the period reference is not a whole number, TryParse fails and PeriodNo is 0;
            // "3" gives 3.
            Int32.TryParse(periodValue.SLAnalysisPeriod.PeriodReference, out int periodRef);

            var connectPeriod = new Period {
                PeriodNo = periodRef,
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

            // Update OpLock Query
            UpdateWorkingOpLock(periodValue.OpLock);

            return connectPeriod;
        }

        /// <summary>
        /// Builds one financial year's totals and links to it the periods that lie wholly inside
        /// that year.
        /// </summary>
        private Turnover ProcessTurnover(Sage.Accounting.PersistentSLCustomerYearValue yearValue, List<Period> periods) {
            var turnover = new Turnover {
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

            // Work out date range which each turnover period should fit between
            DateTime startDate = turnover.StartDate.Value;
            // StartDate must be set, because .Value throws on null; one year on minus one day
            // gives the last day of the financial year, and both ends are inclusive.
            DateTime endDate = startDate.AddYears(1).AddDays(-1);

            // Link periods which fall in date range to this turnover
            turnover.Periods.AddRange(periods.Where(p => p.StartDate >= turnover.StartDate &&
                p.EndDate <= endDate).OrderBy(p => p.PeriodNo));

            return turnover;
        }

        protected override void CustomProcessSerializeError(Customer record, Exception exception) {
            // The message names the customer by account reference so the failing record can be
            // found in the log.
            string errorMessage = $"Customer with A/C Ref {record.AccountReference} could not be exported because it contains " +
                "an invalid character";

            Parent.Log.Error(errorMessage);
        }
    }
}
