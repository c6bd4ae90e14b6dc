/*
 * Import base for tasks that only update records that already exist, requiring a match for each
 * record during validation.
 */
using RestSharp;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Bluepark.Model;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
    /// <summary>
    /// The base class used to represent a task that imports updates to existing records in the Bluepark API.
    /// </summary>
    public abstract class BaseBlueparkImportUpdatesTask<TBlueparkModel> : BaseBlueparkImportTask<TBlueparkModel>
        where TBlueparkModel : BaseQuaberiaBlueparkImportModel, new()
    {
        public BaseBlueparkImportUpdatesTask(string fileName) : base(fileName)
        {
        }

        /// <summary>
        /// No create endpoint; an unmatched record fails PreValidateRecord, so it never reaches
        /// GetRequest and Resource always resolves to UpdateResource.
        /// </summary>
        protected override string CreateResource => null;

        /// <summary>
        /// Replaces the base ID-or-search-value check with a lookup. An unmatched record fails with
        /// the search message, and a matched one gets its ID filled in here, so the import loop
        /// takes its "ID present" branch and does not search again.
        /// </summary>
        protected override (bool valid, List<string> validationErrors) PreValidateRecord()
        {
            var valid = true;

            var validationErrors = new List<string>();

            var searchResult = FindRecord();

            CurrentRecord.Exists = searchResult.exists;

            if(!CurrentRecord.Exists)
            {
                valid = false;

                validationErrors.Add(searchResult.searchFailMessage);
            }
            else
            {
                CurrentRecord.ID = searchResult.id;
            }

            return (valid, validationErrors);
        }
    }
}
