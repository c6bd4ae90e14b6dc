/*
 * Persistence contract for serialized commits: insert each, then call SubmitChanges.
 */
namespace Quaberia.Core.Commits
{
    using Quaberia.Core.Database.Tables;

    public interface ICommitRepository
    {
        void InsertCommit(SerializedCommit serializedCommit);
        void SubmitChanges();
    }
}
