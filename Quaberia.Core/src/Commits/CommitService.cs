/*
 * Turns a LibGit2Sharp Commit into a SerializedCommit and stores it through an ICommitRepository.
 * The parameterless constructor builds its own QuaberiaDatabase and a repository over it, and the
 * other constructor takes a repository from the caller. Each save inserts one record and submits
 * it at once.
 */
using LibGit2Sharp;
using System;
using Quaberia.Core.Database;
using Quaberia.Core.Database.Tables;

namespace Quaberia.Core.Commits
{
    public class CommitService : ICommitService
    {
        private QuaberiaDatabase _zdb;
        private ICommitRepository _commitRepository;

        public CommitService()
        {
            _zdb = new QuaberiaDatabase();
            _commitRepository = new QuaberiaDatabaseCommitRepository(_zdb);
        }
        public CommitService(ICommitRepository commitRepository)
        {
            _commitRepository = commitRepository;
        }

        public void SaveCommit(Commit commit, DateTime date)
        {
            // Passes a null workflow id, so WorkflowId is left unset.
            SaveCommit(commit, null, date);
        }
        public void SaveCommit(Commit commit, string workflowId, DateTime date)
        {
            var serializedCommit = new SerializedCommit();

            serializedCommit.CommitId = commit.Id.ToString();

            // Only the signature names are kept. The stored Date is the date argument, not the
            // commit's own signature time.
            serializedCommit.Author = commit.Author.Name;
            serializedCommit.Committer = commit.Committer.Name;
            serializedCommit.Message = commit.Message;

            // Null and empty workflow ids both leave WorkflowId at its default.
            if(!string.IsNullOrEmpty(workflowId))
            {
                serializedCommit.WorkflowId = workflowId;
            }
            serializedCommit.Date = date;

            _commitRepository.InsertCommit(serializedCommit);
            _commitRepository.SubmitChanges();
        }
    }
}
