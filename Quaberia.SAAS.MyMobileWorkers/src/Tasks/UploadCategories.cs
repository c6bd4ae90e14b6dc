/*
 * Imports category records and names "categories" as both the resource and the root element.
 * Results are read from the Categories part of a single MyMobileWorkersResponseData. Records are
 * paired with responses by name, and the failed and successful sets replace whatever the result
 * data held before.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [TaskAttribute("Import Categories", "Workflow"), Serializable, HelpLink("mymobileworkers/import-categories.html")]
    public class UploadCategories : MyMobileWorkersUploadBase<Category, CategoryResponse, CategoryResponses>
    {
        public UploadCategories() : base("categories")
        {
            Name = "Import Categories";
        }

        protected override void AddFailedRecords(List<Category> failed)
        {
            // Assigns the list itself, so only the latest failed set is kept and later changes to
            // that list show up in the result.
            MyMobileWorkersDataFailed.Categories = failed;
        }

        protected override void AddSuccesfulRecords(List<Category> successful)
        {
            MyMobileWorkersDataSuccessful.Categories = successful;
        }

        /// <summary>
        /// Records pair with responses by category name, so two categories that share a name match
        /// the same responses.
        /// </summary>
        protected override bool Match(Category record, CategoryResponse response)
        {
            return record.name == response.name;
        }

        protected override List<Category> GetRecords()
        {
            return MyMobileWorkersData.Categories;
        }

        /// <summary>
        /// Casts to the single MyMobileWorkersResponseData that the client's Upload returns for a
        /// root, and takes its Categories part.
        /// </summary>
        protected override CategoryResponses GetResponses(object responseData)
        {
            return ((MyMobileWorkersResponseData)responseData).Categories;
        }

        protected override string Resource()
        {
            return "categories";
        }

        protected override string Root()
        {
            return Resource();
        }
    }
}
