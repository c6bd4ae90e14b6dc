/*
 * Two shapes for the result of a batch import, both implementing the same interface. The first
 * carries counts of processed, successful and failed items plus a list of per-item responses. The
 * second is itself the list of responses.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Objects
{
    public class ImportBatchCollectionResponse<TImportableResponse> : IImportBatchResponse<TImportableResponse>
        where TImportableResponse : IImportableResponse
    {
        public int? TotalItemsProcessed { get; set; }

        public int? Successful { get; set; }

        public int? Failed { get; set; }

        public List<TImportableResponse> Responses { get; set; } = new List<TImportableResponse>();

        public ImportBatchCollectionResponse()
        {
            // Responses begins as an empty list, so Count is 0 and the indexer throws for every
            // index until items are added.
            this.Responses = new List<TImportableResponse>();
        }

        public TImportableResponse this[int index] => this.Responses[index];
        public int Count => this.Responses.Count;
    }


    public class ImportBatchListResponse<TImportableResponse> : List<TImportableResponse>, IImportBatchResponse<TImportableResponse> where TImportableResponse : IImportableResponse
    {

    }
}
