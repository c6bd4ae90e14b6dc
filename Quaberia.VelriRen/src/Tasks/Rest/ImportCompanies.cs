/*
 * Upserts companies from an input file, then brings each saved company's teams, type assignments
 * and finance record into line with the input. MatchRecord tries the base-class match first and
 * falls back to a search on the configured match fields. ProcessRelatedRecords runs against the
 * saved company, using outputRecord.id as the parent for every related call. Team roles and
 * company types are each fetched once and cached in fields across records. Per-item failures are
 * logged and skipped, but a ConnectionException from team or type processing is rethrown and stops
 * the company.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

#endregion

namespace Quaberia.VelriRen.Tasks.Rest
{
    /// <summary>
    ///     This task upserts records from an input file into the VelriRen Manage.
    /// </summary>
    [Task("Import Companies", "Workflow")]
    [HelpLink("velriren/import-companies.html")]
    public class ImportCompanies : BaseVelriRenRestUpsert<Company>
    {
        /// <summary>
        /// All team roles, loaded on the first team that gives only a role name and reused for
        /// later companies; Deinitialise resets it so the next run reloads.
        /// </summary>
        private List<TeamRole> _teamRoleCache;
        /// <summary>
        /// All company types, loaded on the first company whose input lists types and reused for
        /// every later company.
        /// </summary>
        private List<CompanyType> _companyTypeCache;

        [Category("Import Settings")]
        [DisplayName("Match Companies On")]
        [Description(
            "Select the fields to use when searching for matching companies in VelriRen. This is used when an id or externalId is not supplied in the XML.")]
        [TypeConverter(typeof(ListConverter<MatchFieldsEnum>))]
        public List<MatchFieldsEnum> MatchFields { get; set; }

        public ImportCompanies()
        {
            Name = "Import Companies";
            // Starts empty, so MatchRecord returns false whenever the base match fails until
            // fields are chosen.
            MatchFields = new List<MatchFieldsEnum>();
        }

        /// <summary>
        /// A base-class match short-circuits; the configured fields are used only when it fails,
        /// and an empty list returns false.
        /// </summary>
        protected override bool MatchRecord(Company record)
        {
            if (BaseMatchRecord(record))
            {
                return true;
            }
            // Each selected field adds one Equals condition on that field; for example, choosing
            // name and zip for a record with name Acme and zip 1234 gives two conditions carrying
            // the formatted values of Acme and 1234.
            if (MatchFields.Count > 0)
            {
                var parameters = new RequestParameters();

                foreach (var matchField in MatchFields)
                {
                    parameters.Conditions.Add(new Condition()
                    {
                        Field = matchField.ToString(),
                        Comparison = ComparisonEnum.Equals,
                        Value = GetMatchValue(record, matchField)
                    });
                }

                // The flag asks the search to treat more than one matching company as an error
                // rather than picking one.
                return SearchRecords(record, parameters, errorOnMultipleMatches: true);
            }
            return false;
        }

        /// <summary>
        /// Get Match Value
        /// </summary>
        /// <param name="record">Input Record</param>
        /// <param name="matchField">Match Field</param>
        /// <returns>the match value for a given field in the record</returns>
        private string GetMatchValue(Company record, MatchFieldsEnum matchField)
        {
            // Stays null for any enum value without a case below, so such a field reaches the
            // exception.
            string matchValue = null;
            switch (matchField)
            {
                case MatchFieldsEnum.accountNumber:
                    // The value is wrapped in double quotes so the query treats it as a string. A
                    // blank field produces two bare quote characters, which the check below treats
                    // as no value, so the exception fires for it.
                    matchValue = FormatValue("accountNumber", ValueTypeEnum.String, record.accountNumber);
                    break;
                case MatchFieldsEnum.identifier:
                    matchValue = FormatValue("identifier", ValueTypeEnum.String, record.identifier);
                    break;
                case MatchFieldsEnum.name:
                    matchValue = FormatValue("name", ValueTypeEnum.String, record.name);
                    break;
                case MatchFieldsEnum.vendorIdentifier:
                    matchValue = FormatValue("vendorIdentifier", ValueTypeEnum.String, record.vendorIdentifier);
                    break;
                case MatchFieldsEnum.zip:
                    matchValue = FormatValue("zip", ValueTypeEnum.String, record.zip);
                    break;
            }
            // Rejects both a missing value and the bare pair of quotes that a blank string formats
            // to; a configured field with no value fails the whole match rather than being dropped
            // from the conditions.
            if (!string.IsNullOrEmpty(matchValue) && matchValue != "\"\"")
            {
                return matchValue;
            }
            throw new Exception($"{matchField} is configured as a match field, but no value was specified in the input file.");
        }

        /// <summary>
        /// Called with the record saved for this company; outputRecord.id must already be set,
        /// because every team, type and finance call below is scoped by it.
        /// </summary>
        protected override void ProcessRelatedRecords(Company inputRecord, Company outputRecord)
        {
            // import team records
            if (inputRecord.teams != null && inputRecord.teams.Count > 0)
            {
                // Reset so the output lists only the teams handled in this run; teams that fail
                // are left out.
                outputRecord.teams = new List<CompanyTeam>();
                foreach (var team in inputRecord.teams)
                {
                    try
                    {
                        // make sure the company reference matches the company on the company
                        team.company = new CompanyReference {id = outputRecord.id};
                        // check to see if this team record exists
                        var updateTeam = BaseMatchRecord(team);
                        if (updateTeam == false)
                        {
                            // With no team match from the base class, a role id or name is
                            // required to find an existing team for this company, and the id is
                            // preferred when both are given.
                            if (team.teamRole != null && (team.teamRole.id != null || !string.IsNullOrEmpty(team.teamRole.name)))
                            {
                                var searchParameters = new RequestParameters();
                                searchParameters.Conditions.Add(new Condition()
                                {
                                    Field = team.teamRole.id != null ? "teamRole/id" : "teamRole/name",
                                    Comparison = ComparisonEnum.Equals,
                                    Value = team.teamRole.id == null ? FormatValue("teamRole/name", ValueTypeEnum.String, team.teamRole.name) : $"{team.teamRole.id}"
                                });
                                // Searches the teams under the company id, so the same role on
                                // another company is not matched.
                                updateTeam = SearchRecords(team, team.company.id.Value, searchParameters, errorOnMultipleMatches: true);
                            }
                            else
                            {
                                throw new Exception("team/teamRole/id or team/teamRole/name is required when team/id is not provided");
                            }
                        }
                        // Runs whether the team is updated or inserted, so a role given by name is
                        // always resolved to an id before saving.
                        if (team.teamRole != null && team.teamRole.id == null && !string.IsNullOrEmpty(team.teamRole.name))
                        {
                            if (_teamRoleCache == null)
                            {
                                _teamRoleCache = Client.Get<TeamRole>(null).Data;
                            }
                            // Exact, case-sensitive name comparison, unlike the case-insensitive
                            // lookup used for company types.
                            var matchedTeamRole = _teamRoleCache.FirstOrDefault(tr => tr.name == team.teamRole.name);

                            if (matchedTeamRole != null)
                            {
                                team.teamRole.id = matchedTeamRole.id;
                            }
                            else
                            {
                                throw new Exception("no team role was found with the name " + team.teamRole.name);
                            }
                        }
                        // Both calls pass the company id as parent, and the saved team returned by
                        // each is what is added to the output.
                        if (updateTeam)
                        {
                            outputRecord.teams.Add(UpdateRecord(team, outputRecord.id));
                        }
                        else
                        {
                            outputRecord.teams.Add(InsertRecord(team, outputRecord.id));
                        }
                    }
                    catch (ConnectionException)
                    {
                        // Connection failures abort the company; any other team error is logged
                        // and the loop moves to the next team.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Parent.Log.Error($"Failed to import team for {GetFriendlyIdentifierFromRecord(outputRecord)}", ex);
                    }
                }
            }

            // import types
            if (inputRecord.types != null && inputRecord.types.Count > 0)
            {
                // get the current types attached to this company first
                var companyTypeSearchParameters = new RequestParameters();
                companyTypeSearchParameters.Conditions.Add(new Condition
                {
                    Field = "company/id",
                    Comparison = ComparisonEnum.Equals,
                    Value = outputRecord.id
                });
                // The company's current type associations, fetched once before the loop; they
                // decide below which types are reused and which are removed.
                var currentCompanyTypeAssociations = Client.Get<CompanyTypeAssociation>(companyTypeSearchParameters).Data;

                if (_companyTypeCache == null)
                {
                    _companyTypeCache = Client.Get<CompanyType>().Data;
                }

                outputRecord.types = new List<CompanyTypeReference>();
                foreach (var type in inputRecord.types)
                {
                    try
                    {
                        // An entry with neither id nor name is logged and skipped.
                        if (type.id == null && type.name == null)
                        {
                            LogError(outputRecord, "An id or a name must be provided for the type", "Company Type Assignment");
                            continue;
                        }

                        CompanyType currentType = null;
                        // An id takes priority over a name; the name lookup ignores case under the
                        // current culture.
                        if (type.id != null)
                        {
                            currentType = _companyTypeCache.FirstOrDefault(t => t.id == type.id);
                            if (currentType == null)
                            {
                                LogError(outputRecord, $"Failed to find a company type with id {type.id}", "Company Type Assignment");
                                continue;
                            }
                        }
                        else
                        {
                            currentType = _companyTypeCache.FirstOrDefault(t => t.name.Equals(type.name, StringComparison.CurrentCultureIgnoreCase));
                            if (currentType == null)
                            {
                                LogError(outputRecord, "Failed to find a company type with the name  " + type.name, "Company Type Assignment");
                                continue;
                            }
                        }

                        // An existing association for the resolved type is reused as is, so
                        // repeating an assignment does not insert a duplicate.
                        var association = currentCompanyTypeAssociations.FirstOrDefault(t => t.type.id == currentType.id);

                        // add if we didn't already find the record
                        if (association != null)
                        {
                            outputRecord.types.Add(association.type);
                        }
                        else
                        {
                            var companyTypeAssociation = new CompanyTypeAssociation
                            {
                                company = new CompanyReference()
                                {
                                    id = outputRecord.id
                                },
                                type = new CompanyTypeReference()
                                {
                                    id = currentType.id,
                                    name = currentType.name
                                }
                            };

                            // Only the type reference from the inserted association is kept in the
                            // output.
                            outputRecord.types.Add(InsertRecord(companyTypeAssociation).type);
                        }
                    }
                    catch (ConnectionException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        var typeIdentifier = type.name != null ? "with name " + type.name : "with id " + type.id.Value.ToString();
                        LogError(outputRecord, $"Failed to import type {typeIdentifier} on {GetFriendlyIdentifierFromRecord(outputRecord)}: {ex.Message}", "Company Type Assignment");
                    }
                }

                // now delete the types
                foreach (var typeAssociation in currentCompanyTypeAssociations.Where(t => !outputRecord.types.Any(ct => ct.id == t.type.id)))
                {
                    try
                    {
                        // Every exception here, including a ConnectionException, is logged and the
                        // next association is tried.
                        DeleteRecord(typeAssociation);
                    }
                    catch (Exception ex)
                    {
                        var typeIdentifier = typeAssociation.type.name != null ? "with name " + typeAssociation.type.name : "with id " + typeAssociation.type.id.Value.ToString();
                        LogError(outputRecord, $"Failed to remove the type {typeIdentifier} from {GetFriendlyIdentifierFromRecord(outputRecord)}: {ex.Message}", "Company Type Assignment");
                    }
                }
            }

            // handle company finance
            if (inputRecord.companyFinance != null)
            {
                // The finance record takes the company's id and is always sent as an update, never
                // inserted.
                inputRecord.companyFinance.id = outputRecord.id;
                try
                {
                    outputRecord.companyFinance = UpdateRecord(inputRecord.companyFinance);
                }
                catch (Exception ex)
                {
                    LogError(outputRecord, $"Failed to update the company finance record for {GetFriendlyIdentifierFromRecord(outputRecord)}: {ex.Message}", "Company Finance Update");
                }
            }
        }

        /// <summary>
        /// Picks the first non-empty of identifier, accountNumber, vendorIdentifier and name, in
        /// that order, and falls back to the base description.
        /// </summary>
        protected override string GetFriendlyIdentifierFromRecord(Company record)
        {
            if (!string.IsNullOrEmpty(record.identifier))
            {
                return $"company with identifier '{record.identifier}'";
            }
            if (!string.IsNullOrEmpty(record.accountNumber))
            {
                return $"company with accountNumber '{record.accountNumber}'";
            }
            if (!string.IsNullOrEmpty(record.vendorIdentifier))
            {
                return $"company with vendorIdentifier '{record.vendorIdentifier}'";
            }
            if (!string.IsNullOrEmpty(record.name))
            {
                return $"company with name '{record.name}'";
            }
            return base.GetFriendlyIdentifierFromRecord(record);
        }

        /// <summary>
        /// Only the team role cache is cleared here; the company type cache is not reset.
        /// </summary>
        protected override void Deinitialise()
        {
            _teamRoleCache = null;
            base.Deinitialise();
        }
    }
}
