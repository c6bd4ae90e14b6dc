/*
 * Export base that walks ShipStation pages one at a time through the subclass's GetPage. It writes
 * each page's records as soon as the page arrives and updates progress after each page.
 */
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    ///     Provides get functionality for ShipStation.
    /// </summary>
    public abstract class BasePaginatedExportTask<T> : BaseExportTask<T>
        where T : Record, new()
    {
        internal abstract ApiPagedResponse<T> GetPage(int page);

        [Category("Export Settings"), DisplayName("Page Size"),
        Description("The number of records to fetch per page. Max 500.")]
        public int PageSize { get; set; }

        public BasePaginatedExportTask(string dataType) : base(dataType)
        {
            PageSize = 100;
        }

        protected override void ExportRecords(IProgress progress, ILog log, QuaberiaObject input)
        {
            int page = 1;
            int pages = 0;

            do
            {
                // Check for cancellation
                if (progress.Cancelled)
                    break;

                if (pages > 0)
                    log.Debug($"Downloading page {page} of {pages}");
                else
                    log.Debug($"Downloading page {page}");

                // Get this page.
                var results = GetPage(page);
                if (pages == 0)
                {
                    // The page count and record total come from the first response, and a zero
                    // page count still runs one page. Example: with Pages 3, progress reports 33,
                    // 66 and 100.
                    pages = results.Pages > 0 ? results.Pages : 1;
                    // The base task overwrites this with OutCount once the export finishes.
                    InCount = results.Total;
                }

                ProcessRecords(results.Results);
                progress.Update((int)(((double)page / (double)pages) * 100));

                page++;
            } while (page <= pages);
        }
    }
}
