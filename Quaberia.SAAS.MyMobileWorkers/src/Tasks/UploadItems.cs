/*
 * Imports item records, using "items" as both the resource and the root element. Results are read
 * from the Items part of a single MyMobileWorkersResponseData. A record is paired with a response
 * when its name equals the response's item_name. The failed and successful sets replace whatever
 * the result data held before.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [TaskAttribute("Import Items", "Workflow"), Serializable, HelpLink("mymobileworkers/import-items.html")]
    public class UploadItems : MyMobileWorkersUploadBase<Item, ItemResponse, ItemResponses>
    {
        public UploadItems() : base("items")
        {
            Name = "Import Items";
        }

        protected override void AddFailedRecords(List<Item> failed)
        {
            // Assigns the list itself, so only the latest failed set is kept.
            MyMobileWorkersDataFailed.Items = failed;
        }

        protected override void AddSuccesfulRecords(List<Item> successful)
        {
            MyMobileWorkersDataSuccessful.Items = successful;
        }

        /// <summary>
        /// Items that share a name match the same responses, because the name is the only key
        /// compared.
        /// </summary>
        protected override bool Match(Item record, ItemResponse response)
        {
            return record.name == response.item_name;
        }

        protected override List<Item> GetRecords()
        {
            return MyMobileWorkersData.Items;
        }

        protected override ItemResponses GetResponses(object responseData)
        {
            // Casts to the single MyMobileWorkersResponseData that the client's Upload returns for
            // a root, and takes its Items part.
            return ((MyMobileWorkersResponseData)responseData).Items;
        }

        protected override string Resource()
        {
            return "items";
        }

        protected override string Root()
        {
            return Resource();
        }
    }
}
