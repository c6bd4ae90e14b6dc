/*
 * Imports files into Shopify from either a remote URL or a local file. PreValidateRecord insists
 * on exactly one of the two, checks that a URL is absolute, or resolves a path, confirms the file
 * exists and guesses a MIME type. ProcessRecord then, for a local file, asks Shopify for a staged
 * upload target, posts the file there and uses the returned resource URL as the source. For both
 * kinds it sends a file-create request and copies the created file's id, alt text, status and
 * creation time back onto the record, which is returned either way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Web;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Model;
using Quaberia.Ecommerce.Shopify.Model.GraphQl;

namespace Quaberia.Ecommerce.Shopify.Tasks
{
    [Serializable]
    [Task("Import Files", "Workflow")]
    [HelpLink("shopify/import-files.html")]
    public class UploadFiles : BaseUploadTask<Model.File>
    {
        public UploadFiles() : base("files")
        {
            Name = "Import Files";
            PreventReprocessing = false;
        }

        protected override bool PreValidateRecord(Model.File record)
        {
            var validated = true;

            // Exactly one source is required: both empty and both set are rejected, each with its
            // own message.
            if (string.IsNullOrEmpty(record.FileUrl) && string.IsNullOrEmpty(record.FilePath))
            {
                LogError(record, "You must provide either a file-url or a file-path");
                validated = false;
            }
            else if (!string.IsNullOrEmpty(record.FileUrl) && !string.IsNullOrEmpty(record.FilePath))
            {
                LogError(record, "You must provide either a file-url or a file-path, but not both");
                validated = false;
            }
            else if (!string.IsNullOrEmpty(record.FileUrl))
            {
                if (!Uri.TryCreate(record.FileUrl, UriKind.Absolute, out _))
                {
                    LogError(record, $"The file-url value '{record.FileUrl}' is not a valid URL");
                    validated = false;
                }
            }
            else
            {
                // The path is resolved through a QuaberiaObject of type FileValue, and the
                // resulting string replaces the record's value, so the existence check, the upload
                // and the friendly identifier all use the resolved path.
                record.FilePath = (string)new QuaberiaObject(QuaberiaObjectType.FileValue, record.FilePath);
                if (!System.IO.File.Exists(record.FilePath))
                {
                    LogError(record, $"The file-path value '{record.FilePath}' isn't valid, the file does not exist");
                    validated = false;
                }
                else if (string.IsNullOrEmpty(record.MimeType))
                {
                    // A MIME type is guessed from the extension only when the file exists and none
                    // was given, for example "image/png" for a ".png" file.
                    record.MimeType = MimeMapping.GetMimeMapping(record.FilePath);
                }
            }

            return validated;
        }

        protected override IEnumerable<Model.File> ProcessRecord(Model.File record)
        {
            // A local file is uploaded first so that FileUrl holds the staged resource URL, which
            // the create request then uses as its source.
            if (!string.IsNullOrEmpty(record.FilePath))
            {
                record.FileUrl = UploadFile(record);
            }

            var result = new FileCreateVariables()
            {
                Files = new List<FileCreateInput>
                {
                    new FileCreateInput
                    {
                        // The content type falls back to "FILE" when none was given; otherwise the
                        // enum member's name is sent.
                        Alt = record.AltText,
                        ContentType = record.ContentType?.ToString() ?? "FILE",
                        OriginalSource = record.FileUrl
                    }
                }
            };

            // Only the first created file is read; if none comes back, Success stays unset but the
            // record is still returned.
            var file = Client.Files.FileCreate(result)
                .Data?.FileCreate?.Files?.FirstOrDefault();

            if (file != null)
            {
                record.Gid = file.Id;
                record.AltText = file.Alt;
                record.FileStatus = file.FileStatus;
                record.CreatedAt = file.CreatedAt;

                record.Success = true;
            }

            return new List<Model.File>()
            {
                record
            };
        }

        private string UploadFile(Model.File record)
        {
            var result = new StagedUploadsCreateVariables()
            {
                Input = new List<StagedUploadInput>
                {
                    new StagedUploadInput()
                    {
                        Filename = Path.GetFileName(record.FilePath),
                        Resource = record.ContentType?.ToString() ?? "FILE",
                        HttpMethod = "POST",
                        MimeType = record.MimeType
                    }
                }
            };

            var staged = Client.Files.StagedUploadsCreate(result)
                .Data?.StagedUploadsCreate?.StagedTargets?.FirstOrDefault();

            // Without both a target URL and a resource URL the upload cannot go ahead, so the
            // exception ends processing of this record.
            if (staged == null || string.IsNullOrEmpty(staged.Url) || string.IsNullOrEmpty(staged.ResourceUrl))
            {
                throw new Exception($"Shopify did not provide a URL to upload the file to");
            }

            using (var client = new HttpClient())
            using (var form = new MultipartFormDataContent())
            {
                // The staged target's form fields are added ahead of the file part, which goes
                // last under the name "file".
                if (staged.Parameters != null)
                {
                    foreach (var param in staged.Parameters)
                    {
                        form.Add(new StringContent(param.Value), param.Name);
                    }
                }

                using (var fs = System.IO.File.OpenRead(record.FilePath))
                {
                    form.Add(new StreamContent(fs), "file");
                    // The post is waited on synchronously, and a non-success status throws, so
                    // ResourceUrl is returned only after the upload has succeeded.
                    client.PostAsync(staged.Url, form).Result.EnsureSuccessStatusCode();
                    return staged.ResourceUrl;
                }
            }
        }

        protected override string GetFriendlyRecordIdentifier(Model.File record)
        {
            // The local path is preferred over the URL when naming the record in messages.
            if (!string.IsNullOrEmpty(record.FilePath))
            {
                return $"file '{record.FilePath}'";
            }
            if (!string.IsNullOrEmpty(record.FileUrl))
            {
                return $"file '{record.FileUrl}'";
            }
            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
