/*
 * Builds the filters used to find a vendor. The first is an exact number match. The second is a
 * single filter that joins with "and" every configured match field that has a value on the record.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using System.Collections.Generic;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public class VendorLookup : BaseLookup<Vendor, VendorApi>
    {
        private List<TraderMatchFieldsEnum> _matchFields;

        public VendorLookup(VendorApi api, List<TraderMatchFieldsEnum> matchFields) : base(api) 
        {
            _matchFields = matchFields;
        }

        protected override List<string> GetSearchFilters(Vendor record)
        {
            List<string> filters = new List<string>();
            if (!string.IsNullOrEmpty(record.Number))
            {
                // Doubling single quotes keeps a value like A'B a valid OData string literal:
                // 'A''B'.
                filters.Add("number eq '" + record.Number.Replace("'", "''") + "'");
            }
            // A null or empty match-field list leaves the number as the only possible filter.
            if (_matchFields != null && _matchFields.Count > 0)
            {
                List<string> searchFields = new List<string>();
                // Match fields with empty values on the record are skipped, so they never force a
                // match on an empty string, and enum values the switch does not list are ignored.
                foreach (TraderMatchFieldsEnum field in _matchFields)
                {
                    switch (field)
                    {
                        case TraderMatchFieldsEnum.DisplayName:
                            if (!string.IsNullOrEmpty(record.DisplayName))
                            {
                                searchFields.Add("displayName eq '" + record.DisplayName.Replace("'", "''") + "'");
                            }
                            break;
                        case TraderMatchFieldsEnum.Email:
                            if (!string.IsNullOrEmpty(record.Email))
                            {
                                searchFields.Add("email eq '" + record.Email.Replace("'", "''") + "'");
                            }
                            break;
                        case TraderMatchFieldsEnum.PhoneNumber:
                            if (!string.IsNullOrEmpty(record.PhoneNumber))
                            {
                                searchFields.Add("phoneNumber eq '" + record.PhoneNumber.Replace("'", "''") + "'");
                            }
                            break;
                    }
                }
                // Email v1 and PhoneNumber 555, for example, give email eq 'v1' and phoneNumber eq
                // '555'. With no values, no second filter is added.
                if (searchFields.Count > 0)
                    filters.Add(string.Join(" and ", searchFields));
            }
            return filters;
        }
    }
}
