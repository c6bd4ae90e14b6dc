namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces
{
    /// <summary>
    /// The API's answer for one record of an import batch.
    /// </summary>
    public interface IImportableResponse
    {
        bool? IsSuccessful { get; set; }

        string Error { get; set; }
    }
}
