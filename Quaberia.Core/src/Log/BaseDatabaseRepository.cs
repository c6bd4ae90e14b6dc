/*
 * Base for repositories over a database context. It holds the context, saves its pending changes
 * on request, and turns any IQueryable into a page, a page count or a row count, so subclasses
 * only build the filtered, ordered queries.
 */
using System;
using System.Linq;

namespace Quaberia.Core.Log
{
    public abstract class BaseDatabaseRepository<D> where D : Quaberia.Core.Database.BaseDatabase
    {
        #region Properties

        /// <summary>
        /// This is usually a <code>LogDatabase</code>
        /// </summary>
        protected D Context { get; set; }

        #endregion

        #region Constructor

        public BaseDatabaseRepository(D context)
        {
            this.Context = context;
        }
        
        /// <summary>
        /// Call this to do a commit on all changes since the database connection was created
        /// </summary>
        public void SubmitChanges()
        {
            Context.SaveChanges();
        }
        
        /// <summary>
        /// A recordsPerPage of -1 returns the query unpaged, and pageNo 1 or lower gives the first
        /// page. With 20 per page, page 3 skips 40 rows and takes 20.
        /// </summary>
        protected IQueryable<T> PaginateResults<T>(IQueryable<T> query, int recordsPerPage, int pageNo)
        {
            if (recordsPerPage != -1)
            {
                if (pageNo > 1)
                {
                    query = query.Skip((pageNo - 1) * recordsPerPage);
                }

                query = query.Take(recordsPerPage);
            }
            
            return query;
        }
        
        protected int GetPageCount<T>(IQueryable<T> query, int recordsPerPage)
        {
            if (recordsPerPage == -1)
            {
                return 1;
            }
            
            var count = GetCount(query);
            
            // Rounds up. 45 rows at 20 per page is 2 full pages plus 5 left over, so 3 pages. 40
            // rows gives exactly 2, and no rows gives 0.
            if (count % recordsPerPage == 0)
            {
                return (count / recordsPerPage);
            }
            else
            {
                return (count / recordsPerPage) + 1;
            }
        }
        
        protected int GetCount<T>(IQueryable<T> query)
        {
            return query.Count();
        }
        
        #endregion
    }
}
