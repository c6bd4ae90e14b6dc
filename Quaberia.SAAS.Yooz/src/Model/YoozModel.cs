/*
 * JSON data shapes for the Yooz API, mapped through JsonProperty names that match the wire keys.
 * They cover import data blocks whose fields are wrapped in value objects, the task identifier
 * returned by an import, the organisational unit list and the OAuth token reply. Newtonsoft fills
 * these types when deserialising responses; a key that is missing leaves its property at null, or
 * at 0 for non-nullable numbers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.SAAS.Yooz.Model
{
    /// <summary>
    /// Groups an import's field sets under their upper-case block keys.
    /// </summary>
    public class DataBlocks
    {
        [JsonProperty(PropertyName = "YZ_REFERENTIAL_DATA_COMMONS")]
        public YzReferentialDataCommons YzReferentialDataCommons { get; set; }

        [JsonProperty(PropertyName = "YZ_IMPORT_NOTIFICATION_RECIPIENTS")]
        public YzImportNotificationRecipients YzImportNotificationRecipients { get; set; }
    }

    public class YzReferentialDataCommons
    {
        [JsonProperty(PropertyName = "YZ_CODE")]
        public IcsStringValue YzCode { get; set; }

        [JsonProperty(PropertyName = "YZ_NAME")]
        public IcsStringValue YzName { get; set; }

        [JsonProperty(PropertyName = "YZ_DESCRIPTION")]
        public IcsStringValue YzDescription { get; set; }

        [JsonProperty(PropertyName = "YZ_ERP_CODE")]
        public IcsStringValue YzErpCode { get; set; }
    }

    public class YzImportNotificationRecipients
    {
        [JsonProperty(PropertyName = "YZ_USER_RECIPIENT")]
        public IcsArrayValue YzUserRecipient { get; set; }

        [JsonProperty(PropertyName = "YZ_USER_GROUP_RECIPIENT")]
        public IcsArrayValue YzUserGroupRecipient { get; set; }

        [JsonProperty(PropertyName = "YZ_ROLE_RECIPIENT")]
        public IcsArrayValue YzRoleRecipient { get; set; }
    }

    /// <summary>
    /// The API wraps each single field as an object with a "value" key, not as a bare string.
    /// </summary>
    public class IcsStringValue
    {
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// A list field wraps its items under "value", and each item may also carry referential codes.
    /// </summary>
    public class IcsArrayValue
    {
        [JsonProperty(PropertyName = "value")]
        public List<IcsArrayValueItem> Value { get; set; }
    }

    public class IcsArrayValueItem
    {
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "referentialCode")]
        public string ReferentialCode { get; set; }

        [JsonProperty(PropertyName = "referentialTypeCode")]
        public string ReferentialTypeCode { get; set; }
    }

    /// <summary>
    /// Returned by every import call and read through ImportsApi.
    /// </summary>
    public class ImportProcessedResponse
    {
        [JsonProperty(PropertyName = "taskIdentifier")]
        public string TaskIdentifier { get; set; }
    }

    public class ListOrganisationalUnitsResponse
    {
        [JsonProperty(PropertyName = "orgUnits")]
        public List<OrganisationalUnit> OrgUnits { get; set; }

        /// <summary>
        /// Nullable, so a missing key stays null instead of becoming false.
        /// </summary>
        [JsonProperty(PropertyName = "accessAllOrgUnits")]
        public bool? AccessAllOrgUnits { get; set; }
    }

    public class OrganisationalUnit
    {
        [JsonProperty(PropertyName = "organizationalUnitId")]
        public int? OrganizationalUnitId { get; set; }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Returns Code, so a unit displays as its code, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Code;
        }
    }

    /// <summary>
    /// Standard OAuth token reply fields.
    /// </summary>
    public class TokenResponse
    {
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        [JsonProperty(PropertyName = "token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// A lifetime in seconds under the OAuth standard; a missing key leaves it at 0.
        /// </summary>
        [JsonProperty(PropertyName = "expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }
    }
}
