namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces
{
    /// <summary>
    /// The API's answers for an import batch, one a record in the order sent.
    /// </summary>
    public interface IImportBatchResponse<TImportableResponse> where TImportableResponse : IImportableResponse
    {
        TImportableResponse this[int index] { get; }

        int Count { get; }
    }
}
