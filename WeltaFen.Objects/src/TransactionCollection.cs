/*
 * Splits the collection, in order, into batches. A transaction joins its predecessor's batch when
 * IsSplit(next, true) returned true for that predecessor, and no batch exceeds 500 items. An empty
 * collection gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace WeltaFen.Objects
{
    public class TransactionCollection : BaseCollection<Transaction>
    {
        public List<List<Transaction>> Groups
        {
            get
            {
                List<List<Transaction>> groups = new List<List<Transaction>>();
                bool complete = true;
                int count = 0;
                int groupSize = 500;
                for (int i = 0; i < this.Count; ++i)
                {
                    if (complete)
                    {
                        count = 0;
                        groups.Add(new List<Transaction>());
                    }
                    count++;
                    Transaction transaction = this[i];
                    groups.Last().Add(transaction);
                    // The last item always closes its batch. With IsSplit always true, 1200
                    // transactions give batches of 500, 500 and 200; with it always false, each
                    // transaction stands alone.
                    complete = (i < Count - 1) ? transaction.IsSplit(this[i + 1], true) == false : true;
                    if (count >= groupSize)
                    {
                        complete = true;
                    }
                }
                return groups;
            }
        }
    }
}
