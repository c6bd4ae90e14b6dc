using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RestSharp;
using System.Net;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.GitHub;
using Quaberia.Core.GitHub.Model;
using Quaberia.SAAS.GitHub.Enums;
using Quaberia.SAAS.GitHub.Model;

namespace Quaberia.SAAS.GitHub.Tasks
{
    /// <summary>
    /// Task for adding/updating files in a GitHub repository.
    /// </summary>
    [Task("Import Repository Files", "Workflow")]
    [HelpLink(Consts.Tasks.ImportRepositoryFiles)]
    public class ImportRepositoryFiles : BaseGitHubImportTask<QuaberiaGitHubRepository>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref='ImportRepositoryFiles'/> class.
        /// </summary>
        public ImportRepositoryFiles() 
            : base(Consts.Files.RepositoryFiles)
        {
            this.Name = Consts.Tasks.ImportRepositoryFiles;
        }

        /// <summary>
        /// Gets the friendly identifier to use when logging details about the record being processed.
        /// </summary>
        /// <param name="record">The current record.</param>
        /// <returns>The friendly identifier.</returns>
        protected override string GetFriendlyIdentifierInternal(QuaberiaGitHubRepository record)
        {
            return record.Name;
        }

        /// <summary>
        /// Processes an individual record.
        /// </summary>
        /// <param name="record">The record to process.</param>
        /// <param name="index">The index of the record in the original list.</param>
        /// <param name="errors">The errors that occured while proccessing the record.</param>
        /// <returns>True if the record was processed successfully, False otherwise.</returns>
        protected override bool ProcessRecord(QuaberiaGitHubRepository record, int index, out List<string> errors)
        {
            errors = new List<string>();

            // validate the record
            if (string.IsNullOrEmpty(record.Name))
            {
                errors.Add("You must provide a name for the repository.");
            }

            // A null Files list passes this check but is enumerated below once the repository is
            // found. Only an empty, non-null list is rejected here.
            if (record.Files != null && !record.Files.Any())
            {
                errors.Add("There were no files provided for the repository.");
            }

            if (!string.IsNullOrEmpty(record.LocalDirectory) && !Directory.Exists(Path.Combine(RunTime.ActiveWorkflow.WorkingDirectory, record.LocalDirectory)))
            {
                errors.Add($"The directory, '{record.LocalDirectory}', does not exist in the local machine.");
            }

            // When no owner is given, the repository is looked up under the login of the connected
            // user.
            var repositoryOwner = !string.IsNullOrEmpty(record.Owner) ? record.Owner : Connection.User.Login;
            if (!errors.Any())
            {
                // check if the repository exists
                var request = new GitHubRestRequest($"/repos/{repositoryOwner}/{record.Name}", Method.Get);
                var response = Client.Execute<Repository>(request);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // An archived repository fails the whole record before any file is attempted,
                    // so no file gets its own error in this case.
                    if (response.Data.Archived.HasValue && response.Data.Archived.Value)
                    {
                        errors.Add("The repository is archived and therefore cannot be updated.");
                        return false;
                    }

                    record.ID = response.Data.ID;

                    var uploadedCount = 0;
                    var errorCount = 0;
                    foreach (var file in record.Files)
                    {
                        var path = file.Name;
                        // A relative name is resolved against LocalDirectory, and a relative
                        // LocalDirectory against the workflow working directory. For example,
                        // LocalDirectory "src" and name "a.txt" give WorkingDirectory\src\a.txt.
                        if (!Path.IsPathRooted(path)) // the name isn't rooted - work out what the path to the file should be.
                        {
                            if (!string.IsNullOrEmpty(record.LocalDirectory) && Path.IsPathRooted(record.LocalDirectory))
                            {
                                path = Path.Combine(record.LocalDirectory, path);
                            }
                            else if (!string.IsNullOrEmpty(record.LocalDirectory)) // local directory isn't empty but isn't rooted
                            {
                                path = Path.Combine(RunTime.ActiveWorkflow.WorkingDirectory, record.LocalDirectory, path);
                            }
                            else // local directory is empty
                            {
                                path = Path.Combine(RunTime.ActiveWorkflow.WorkingDirectory, path);
                            }
                        }

                        // check if file exists
                        if (!File.Exists(path) && string.IsNullOrEmpty(file.Base64Content))
                        {
                            var message = $"The file does not exist on the local machine.";
                            file.Errors.Add(new Error() { Message = message });
                            this.LogError(record, index, message, $"There was a problem uploading the file, '{file.Name}', to the GitHub repository, '{record.Name}'");
                            continue;
                        }

                        // get the path that the file should be in the repository
                        var repositoryPath = GetGitHubRepositoryPath(file.GitHubName, record.LocalDirectory, path, record.Name);
                        var sha = "";

                        // check if the file exists in GitHub
                        var getRequest = new GitHubRestRequest($"repos/{repositoryOwner}/{record.Name}" + $"/contents/{repositoryPath}", Method.Get);
                        var getResponse = Client.Execute<RepositoryContent>(getRequest);
                        // A not-found response is only an error for Update. For Create and Upsert
                        // the file is created with an empty SHA. Other non-success statuses fall
                        // through and are treated like not found.
                        if (getResponse.StatusCode == HttpStatusCode.NotFound && file.Operation == OperationType.Update) // error
                        {
                            var message = $"The operation type is set to 'Update' and the file does not exist in the GitHub repository.";
                            file.Errors.Add(new Error() { Message = message });
                            this.LogError(record, index, message, $"There was a problem uploading the file, '{file.Name}', to the GitHub repository, '{record.Name}'");
                            continue;
                        }
                        else if (getResponse.StatusCode == HttpStatusCode.OK || getResponse.StatusCode == HttpStatusCode.Found) // success
                        {
                            file.ID = getResponse.Data.ID;
                            if (file.Operation == OperationType.Create) // error
                            {
                                // the file already exists
                                var message = $"The operation type is set to 'Create' and the file already exists in the GitHub repository.";
                                file.Errors.Add(new Error() { Message = message });
                                this.LogError(record, index, message, $"There was a problem uploading the file, '{file.Name}', to the GitHub repository, '{record.Name}'");
                                continue;
                            }

                            // The SHA of the existing file must be sent with the PUT, or the API
                            // rejects an update to an existing file.
                            sha = getResponse.Data.SHA;
                        }

                        // import this file
                        var base64 = file.Base64Content;
                        if (string.IsNullOrEmpty(file.Base64Content))
                        {
                            base64 = Convert.ToBase64String(File.ReadAllBytes(path));
                        }

                        var content = new RepositoryContent()
                        {
                            CommitMessage = string.IsNullOrEmpty(file.CommitMessage) ? !string.IsNullOrEmpty(sha) ? $"Updated {Path.GetFileName(path)}" : $"Created {Path.GetFileName(path)}" : file.CommitMessage,
                            Content = base64,
                            SHA = sha // required when updating a file as a safeguard
                        };
                            
                        var request2 = new GitHubRestRequest($"repos/{repositoryOwner}/{record.Name}/contents/{repositoryPath}", Method.Put);
                        request2.AddJsonBody(content);

                        try
                        {
                            // Only an exception counts as a failure here. A non-success status
                            // that does not throw is still counted as uploaded.
                            Client.Execute(request2);
                            uploadedCount += 1;
                        }
                        catch (Exception ex)
                        {
                            var message = ex.Message ?? "";
                            file.Errors.Add(new Error() { Message = message });
                            this.LogError(record, index, message, $"There was a problem uploading the file, '{file.Name}', to the GitHub repository, '{record.Name}'");
                            errorCount += 1;
                        }
                    }

                    // The record succeeds only if uploads outnumber caught upload errors. Skipped
                    // files count toward neither side. For example, 2 uploaded and 2 errors is a
                    // failure, and 0 uploaded with 3 skipped is also a failure.
                    return uploadedCount > errorCount;
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    errors.Add($"The repository, '{record.Name}', could not be found in GitHub.");
                }
                else
                {
                    errors.Add($"There was a problem retrieving the repository, '{record.Name}', from GitHub.");
                }
            }

            return false;
        }

        /// <summary>
        /// Works out the path inside the repository. An explicit GitHub name wins. Otherwise the
        /// path is taken relative to the local directory, then after a path segment equal to the
        /// repository name, and failing both, just the file name.
        /// </summary>
        private string GetGitHubRepositoryPath(string gitHubName, string localDirectory, string file, string repository)
        {
            if (!string.IsNullOrEmpty(gitHubName)) // a GitHub path was provided as part of the file
            {
                return gitHubName;
            }

            if (!string.IsNullOrEmpty(localDirectory)) // use the substring after the local directory except local repository name
            {
                // The file path starts with localDirectory (a relative one under the workflow working
                // directory), with or without its closing separator. For example, "C:\src" and
                // "C:\src\a\b.txt" give "a\b.txt", which keeps backslashes.
                return file.Substring(Path.Combine(RunTime.ActiveWorkflow.WorkingDirectory, localDirectory).TrimEnd('\\', '/').Length + 1);
            }

            // use everything after the repository name if the repository has been provided
            var paths = file.Split('\\');
            if (paths.Length == 0)
            {
                return file;
            }

            // When no segment equals the repository name, only the file name is used, so the file
            // lands in the repository root.
            if (!paths.Any((p) => p == repository))
            {
                return Path.GetFileName(file);
            }

            var trimmedPaths = paths.ToList();
            var index = 0;
            for (var i = 0; i < trimmedPaths.Count; i++)
            {
                // The first matching segment is used. For example, "C:\x\repo\a\b.txt" with repo
                // "repo" gives "a/b.txt".
                if (trimmedPaths[i] == repository)
                {
                    index = i + 1;
                    break;
                }
            }

            return string.Join("/", trimmedPaths.GetRange(index, trimmedPaths.Count - index));
        }
    }
}
