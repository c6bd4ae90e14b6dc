/*
 * Serialization shapes for the fileCreate mutation. FileCreateVariables wraps the list of inputs
 * sent under "files", and FileCreateResponse maps the returned data object down to the created
 * File records and any user errors. Wire names are set explicitly with JsonProperty, so renaming a
 * C# property does not change the JSON name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model.GraphQl
{

    public class FileCreateVariables
    {
        [JsonProperty("files")]
        public List<FileCreateInput> Files { get; set; }
    }

    public class FileCreateInput
    {
        [JsonProperty("alt")]
        public string Alt { get; set; }

        [JsonProperty("contentType")]
        public string ContentType { get; set; }

        [JsonProperty("originalSource")]
        public string OriginalSource { get; set; }
    }

    public class FileCreateResponse
    {
        [JsonProperty("fileCreate")]
        public FileCreatePayload FileCreate { get; set; }
    }

    public class FileCreatePayload
    {
        [JsonProperty("files")]
        public List<File> Files { get; set; }

        [JsonProperty("userErrors")]
        public List<FilesUserError> UserErrors { get; set; }
    }

    public class File
    {
        [JsonProperty("alt")]
        public string Alt { get; set; }

        /// <summary>
        /// Nullable, so an absent createdAt stays null instead of DateTime.MinValue.
        /// </summary>
        [JsonProperty("createdAt")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("fileErrors")]
        public List<FileError> FileErrors { get; set; }

        [JsonProperty("fileStatus")]
        public string FileStatus { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class FileError
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("details")]
        public string Details { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
    public class FilesUserError
    {
        /// <summary>
        /// The fileCreate query in FileApi selects only field and message from userErrors, so Code
        /// stays null in responses from that call.
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("field")]
        public string Field { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
