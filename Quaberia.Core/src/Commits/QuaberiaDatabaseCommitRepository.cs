using Quaberia.Core.Database;
using Quaberia.Core.Database.Tables;
using Quaberia.Core.Log;

namespace Quaberia.Core.Commits
{
    /// <summary>
    /// Stores commits in the Commits table of the Quaberia database; inserts are staged on the
    /// context until SubmitChanges saves it.
    /// </summary>
    public class QuaberiaDatabaseCommitRepository : BaseDatabaseRepository<QuaberiaDatabase>, ICommitRepository
    {
        public QuaberiaDatabaseCommitRepository(QuaberiaDatabase context)
            : base(context)
        {
        }

        public void InsertCommit(SerializedCommit serializedCommit)
        {
            Context.CommitTable.Add(serializedCommit);
        }
    }
}
