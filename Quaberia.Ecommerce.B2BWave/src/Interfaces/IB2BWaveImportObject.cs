namespace Quaberia.Ecommerce.B2BWave.Interfaces
{
    /// <summary>
    /// A record the import tasks send: keeps its external reference and the errors of its processing.
    /// </summary>
    public interface IB2BWaveImportObject
    {
        string external_id { get; set; }

        string[] errors { get; set; }
    }

    /// <summary>
    /// A record whose update the API answers with a generic response.
    /// </summary>
    public interface IB2BWaveGenericResponseObject
    {
        APIClient.B2BWaveGenericAPIResponse response { get; set; }
    }
}
