/*
 * Saves a LibGit2Sharp commit with a date, optionally linked to a workflow id.
 */
namespace Quaberia.Core.Commits
{
    using System;
    using LibGit2Sharp;

    public interface ICommitService
    {
        void SaveCommit(Commit commit, DateTime date);
        void SaveCommit(Commit commit, string workflowId, DateTime date);
    }
}
