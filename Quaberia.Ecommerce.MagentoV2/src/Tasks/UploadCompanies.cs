/*
 * Creates or updates Magento companies through the shared upsert base by supplying the resources,
 * HTTP method, search filter and two sets of pre-validation rules. Before a create or an update, a
 * missing customer_group_id or super_user_id is resolved by searching customer groups by code or
 * customers by email. An update can also borrow street, group, sales representative and super user
 * values from the existing Magento record. Once the company is saved, ProcessRecord sends any
 * credit information in a separate PUT to companyCredits. Validation failures are logged through
 * LogError and reported by returning false.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [HelpLink("Import Companies")]
    [Task("Import Companies", "Workflow")]
    public class UploadCompanies : BaseMagentoV2UpsertTask<Company>
    {
        public UploadCompanies()
            : base("magento_import_companies_success.xml", "magento_import_companies_fail.xml")
        {
            Name = "Import Companies";
        }

        protected override string RecordTypeName => "company";

        protected override string GetCreateResource(Company record)
        {
            return "company";
        }

        protected override string GetFindResource(Company record)
        {
            // The id is used as a path segment. A nullable int with no value prints as empty, so a
            // record without an id gives just "company/".
            return "company/" + record.id.ToString();
        }

        protected internal override SearchCriteria GetSearchCriteria(Company record)
        {
            // The filter matches on company_name when one is given and falls back to company_email
            // otherwise. A record that has both fields is therefore matched by name only, and its
            // email is ignored for the search.
            return new SearchCriteria
            {
                filter_groups = new List<FilterGroup>
                {
                    new FilterGroup
                    {
                        filters = new List<Filter>
                        {
                            new Filter
                            {
                                // Field and Value are chosen by the same test, so the filter
                                // always pairs the name field with the name and the email field
                                // with the email.
                                Field = !string.IsNullOrEmpty(record.company_name)? "company_name" : "company_email",
                                Value = !string.IsNullOrEmpty(record.company_name) ? record.company_name : record.company_email ,
                                condition_type_enum = ConditionTypeEnum.Equal
                            }
                        }
                    }
                }
            };
        }

        protected override string GetSearchResource()
        {
            return "company";
        }

        /// <summary>
        /// Updates use PUT to "company/{id}", while creates go to the plain "company" resource.
        /// </summary>
        protected override Method GetUpdateMethod()
        {
            return Method.Put;
        }

        protected override string GetUpdateResource(Company record)
        {
            return string.Format("company/{0}", record.id);
        }

        protected override bool? HasId(Company record)
        {
            // Returns null for a null record, and otherwise whether the record's id is set.
            return record?.id.HasValue;
        }

        protected override bool PreValidateUpdateRecord(Company record, Company existingRecord)
        {
            // Every check runs and logs before the method returns, so one update reports all of
            // its missing values at once. Values borrowed from existingRecord are written into the
            // outgoing record, which means the update sends them back unchanged.
            bool isValid = true;

            // A street counts as given only when its first line is non-empty. Further lines are
            // not looked at here or when the existing street is copied.
            if (record.street == null || string.IsNullOrEmpty(record.street[0]))
            {
                if (existingRecord.street != null && !string.IsNullOrEmpty(existingRecord.street[0]))
                {
                    Parent.Log.Debug("A street value is required when updating a company. The import routine will assign the value from the existing Magento record to '" + GetFriendlyRecordIdentifier(record) + "'.");
                    record.street = existingRecord.street;
                }
                else
                {
                    LogError(record, "street must be specified when updating a company", "Pre-Validation");
                    isValid = false;
                }
            }

            if (record.customer_group_id == null)
            {
                // A supplied customer_group_code is looked up first. The existing record's group
                // id is copied only when no code is given.
                if (!string.IsNullOrEmpty(record.customer_group_code))
                {
                    (bool success, int? id, string message) = GetCustomerGroupIdByCode(record.customer_group_code);

                    // A failed group lookup is logged and sets isValid to false. The email lookup
                    // below for an update is only logged, so that record goes on with a null
                    // super_user_id.
                    if (success)
                        record.customer_group_id = id;
                    else
                    {
                        LogError(record, message, "Pre-Validation");
                        isValid = false;
                    }
                }
                else if (existingRecord.customer_group_id != null)
                {
                    Parent.Log.Debug($@"A customer_group_id value is required when updating a company. The import routine assign the value from the existing Magento record ({existingRecord.customer_group_id}) to '{GetFriendlyRecordIdentifier(record)}'.");
                    record.customer_group_id = existingRecord.customer_group_id;
                }
                else
                {
                    LogError(record, "customer_group_id must be specified when updating a company", "Pre-Validation");
                    isValid = false;
                }
            }

            // Unlike the group and the super user, the sales representative has no lookup. It can
            // only come from the incoming record or from the existing company.
            if (record.sales_representative_id == null)
            {
                if (existingRecord.sales_representative_id != null)
                {
                    Parent.Log.Debug($@"A sales_representative_id value is required when updating a company. The import routine will assign the value from the existing Magento record ({existingRecord.sales_representative_id}) to '{GetFriendlyRecordIdentifier(record)}'.");
                    record.sales_representative_id = existingRecord.sales_representative_id;
                }
                else
                {
                    LogError(record, "sales_representative_id must be specified when updating a company", "Pre-Validation");
                    isValid = false;
                }
            }

            // When super_user_id is missing, it is first resolved from customer_email by a
            // customer search, in the same way as the create path.
            if (record.super_user_id == null)
            {
                if (!string.IsNullOrEmpty(record.customer_email))
                {
                    (bool success, int? id, string message) = GetCustomerIdByEmail(record.customer_email);

                    if (success)
                        record.super_user_id = id;
                    else
                        LogError(record, message, "Pre-Validation");
                }
                else if (existingRecord.customer_group_id != null)
                {
                    Parent.Log.Debug($@"A super_user_id value is required when updating a company. The import routine assign the value from the existing Magento record ({existingRecord.super_user_id}) to '{GetFriendlyRecordIdentifier(record)}'.");
                    record.super_user_id = existingRecord.super_user_id;
                }
                else
                {
                    LogError(record, "super_user_id must be specified when updating a company", "Pre-Validation");
                    isValid = false;
                }
            }

            return isValid;
        }

        protected override bool PreValidateCreateRecord(Company record)
        {
            // Each required field is checked in turn and each miss gets its own log entry, so a
            // record missing city and telephone logs two errors and returns false once.
            bool isValid = true;

            if (string.IsNullOrEmpty(record.company_name))
            {
                LogError(record, "company_name must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            if (string.IsNullOrEmpty(record.company_email))
            {
                LogError(record, "company_email must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            // The same first-line rule applies as for updates: a street of { "" } fails even if
            // later lines are filled.
            if (record.street == null || string.IsNullOrEmpty(record.street[0]))
            {
                LogError(record, "street must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            if (string.IsNullOrEmpty(record.city))
            {
                LogError(record, "city must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            if (string.IsNullOrEmpty(record.postcode))
            {
                LogError(record, "postcode must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            if (string.IsNullOrEmpty(record.country_id))
            {
                LogError(record, "country_id must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            if (string.IsNullOrEmpty(record.telephone))
            {
                LogError(record, "telephone must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            // A new company has no existing record to borrow from, so without either an id or a
            // code the group is an error.
            if (record.customer_group_id == null)
            {
                if (!string.IsNullOrEmpty(record.customer_group_code))
                {
                    (bool success, int? id, string message) = GetCustomerGroupIdByCode(record.customer_group_code);

                    if (success)
                        record.customer_group_id = id;
                    else
                    {
                        LogError(record, message, "Pre-Validation");
                        isValid = false;
                    }
                }
                else
                {
                    LogError(record, "customer_group_id must be specified for a new company", "Pre-Validation");
                    isValid = false;
                }
            }

            // A sales_representative_id must come from the incoming record, because nothing is
            // looked up or borrowed for a create.
            if (record.sales_representative_id == null)
            {
                LogError(record, "sales_representative_id must be specified for a new company", "Pre-Validation");
                isValid = false;
            }

            // On this create path a failed email lookup does make the record invalid, because
            // there is no existing super user to fall back on.
            if (record.super_user_id == null)
            {
                if (!string.IsNullOrEmpty(record.customer_email))
                {
                    (bool success, int? id, string message) = GetCustomerIdByEmail(record.customer_email);

                    if (success)
                        record.super_user_id = id;
                    else
                    {
                        LogError(record, message, "Pre-Validation");
                        isValid = false;
                    }
                }
                else
                {
                    LogError(record, "super_user_id must be specified for a new company", "Pre-Validation");
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Overrides default behaviour so that, if credit information is provided, it's also uploaded.
        /// </summary>
        protected override bool ProcessRecord(ref Company record)
        {
            // Take a copy of the credit information for later.
            CompanyCredit credit = record.credit.Clone();

            // Create or update the company.
            bool success = base.ProcessRecord(ref record);

            // Only upload if posting the company entity succeeded and credit information was supplied.
            if (success && credit != null && (credit.credit_limit != null || credit.exceed_limit != null))
            {
                // When exceed_limit is set, a positive balance is cleared before sending. A
                // balance of 50 becomes null, while 0 or a negative balance is sent as given.
                if (credit.exceed_limit != null && credit.balance != null && credit.balance > 0)
                    credit.balance = null;

                // The same rule applies to available_limit: only a positive value is cleared, and
                // only when exceed_limit is set.
                if (credit.exceed_limit != null && credit.available_limit != null && credit.available_limit > 0)
                    credit.available_limit = null;

                // The id and company_id properties must match the parent id.
                if (credit.exceed_limit != null)
                {
                    // record.id is read after base.ProcessRecord, from the record that call handed
                    // back by ref, so the credit is tied to whatever id the saved company now
                    // carries.
                    credit.id = credit.company_id = record.id;

                    var request = new MagentoRestRequest
                    {
                        Method = Method.Put,
                        Resource = string.Format("companyCredits/{0}", record.id)
                    };

                    // The body is the edited clone, not record.credit. The clearing done above
                    // therefore never touches the record itself.
                    request.AddJsonBody(credit);

                    // A failure in this block only logs a warning. The returned value is still the
                    // company's success, so a failed credit upload does not fail the record.
                    try
                    {
                        var response = ApiClient.Execute<CompanyCredit>(request);

                        if (response != null && response.Data != null)
                        {
                            // On success the record carries the credit values that Magento sent
                            // back, in place of the ones that were supplied.
                            record.credit = response.Data;
                        }
                        else
                        {
                            // A response without data is treated as a parse problem and logged as
                            // a warning, and record.credit keeps its incoming values.
                            Parent.Log.Warning("There was an issue parsing the response from Magento when uploading the credit information for company, '" + record.company_name + "'.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Parent.Log.Warning("There was a problem uploading the credit information for company, '" + record.company_name + "': " + ex.Message, ex);
                    }
                }
                else
                {
                    // Credit that is given without exceed_limit is logged as an error against the
                    // record. The method still returns the company's success value unchanged.
                    LogError(record, "You must provide a value for exceed_limit when importing credit information.", "Credit");
                }
            }

            // The result reflects only the company create or update and never the credit upload.
            return success;
        }

        /// <summary>
        /// This retrieves a customer id by search criteria based on the provided customerEmail value.
        /// </summary>
        /// <param name="customerEmail"></param>
        /// <returns>success, id and message</returns>
        private (bool success, int? id, string message) GetCustomerIdByEmail(string customerEmail)
        {
            bool success = false;

            int? id = null;

            string message = "";

            // Searches the customers/search resource with a single filter group that holds one
            // equal-match filter on email.
            var request = new MagentoRestRequest
            {
                Resource = "customers/search"
            };

            var searchCriteria = new SearchCriteria
            {
                filter_groups = new List<FilterGroup>
                {
                    new FilterGroup
                    {
                        filters = new List<Filter>
                        {
                            new Filter
                            {
                                Field = "email",
                                Value = customerEmail,
                                condition_type_enum = ConditionTypeEnum.Equal
                            }
                        }
                    }
                }
            };
            request.AddSearchCriteria(searchCriteria);

            // Exceptions from the request are caught and turned into the message, so callers see
            // every outcome only through the returned tuple.
            try
            {
                var response = ApiClient.Execute<ListResponse<Customer>>(request);
                if (response != null && response.Data != null && response.Data.items != null)
                {
                    // Only exactly one match counts as success. Two or more matches are treated as
                    // ambiguous and zero as not found, and both leave id null and success false
                    // with a message.
                    if (response.Data.items.Count == 1)
                    {
                        id = response.Data.items[0].id;
                        success = true;
                    }
                    else if (response.Data.items.Count > 1)
                    {
                        message = string.Format("There was more than one customer found with the given search criteria, '{0}'.", searchCriteria);
                    }
                    else
                    {
                        message = string.Format("Unable to find customer with the given search criteria, '{0}'.", searchCriteria);
                    }
                }
                else
                {
                    // A null response, null data or null item list is reported with the same
                    // not-found message as zero matches.
                    message = string.Format("Unable to find customer with the given search criteria, '{0}'.", searchCriteria);
                }
            }
            catch (Exception ex)
            {
                message = string.Format("There was a problem retrieving the customer with the given search criteria, '{0}'. {1}", searchCriteria, ex.Message);
            }

            return (success, id, message);
        }

        /// <summary>
        /// This retrieves a customer group id by search criteria based on the provided customerGroupCode value.
        /// </summary>
        /// <param name="customerGroupCode"></param>
        /// <returns>success, id and message</returns>
        private (bool success, int? id, string message) GetCustomerGroupIdByCode(string customerGroupCode)
        {
            bool success = false;

            int? id = null;

            string message = "";

            // Follows the same pattern as GetCustomerIdByEmail but searches the
            // customerGroups/search resource with an equal-match filter on code.
            var request = new MagentoRestRequest
            {
                Resource = "customerGroups/search"
            };

            var searchCriteria = new SearchCriteria
            {
                filter_groups = new List<FilterGroup>
                {
                    new FilterGroup
                    {
                        filters = new List<Filter>
                        {
                            new Filter
                            {
                                Field = "code",
                                Value = customerGroupCode,
                                condition_type_enum = ConditionTypeEnum.Equal
                            }
                        }
                    }
                }
            };
            request.AddSearchCriteria(searchCriteria);

            // Any exception is caught and turned into the message, so a failing request gives
            // success false and a null id instead of throwing.
            try
            {
                var response = ApiClient.Execute<ListResponse<CustomerGroup>>(request);
                if (response != null && response.Data != null && response.Data.items != null)
                {
                    // Success needs exactly one group. Duplicate codes and no match both return
                    // success false, a null id and a message explaining which case occurred.
                    if (response.Data.items.Count == 1)
                    {
                        id = response.Data.items[0].id;
                        success = true;
                    }
                    else if (response.Data.items.Count > 1)
                    {
                        message = string.Format("There was more than one customer group found with the given search criteria, '{0}'.", searchCriteria);
                    }
                    else
                    {
                        message = string.Format("Unable to find customer group with the given search criteria, '{0}'.", searchCriteria);
                    }
                }
                else
                {
                    // A missing response, missing data or missing item list is reported with the
                    // same not-found message as zero matches.
                    message = string.Format("Unable to find customer group with the given search criteria, '{0}'.", searchCriteria);
                }
            }
            catch (Exception ex)
            {
                message = string.Format("There was a problem retrieving the customer group with the given search criteria, '{0}'. {1}", searchCriteria, ex.Message);
            }

            return (success, id, message);
        }
    }
}
