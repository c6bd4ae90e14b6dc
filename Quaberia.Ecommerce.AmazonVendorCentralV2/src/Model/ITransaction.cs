/*
 * Describes a transaction outcome as a status, an identifier and a list of errors.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
    public interface ITransaction
    {
        TransactionStatusEnum Status { get; }
        string TransactionId { get; }
        List<Error> Errors { get; }
    }

    /// <summary>
    /// Serialized by name, not number; numbering starts at 1, so the default 0 matches no member.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TransactionStatusEnum
    {
        Failure = 1,
        Processing = 2,
        Success = 3
    }
}
