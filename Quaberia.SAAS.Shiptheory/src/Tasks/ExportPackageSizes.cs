/*
 * Exports package sizes page by page, requesting PageSize records per call until the page count
 * reported by the API is reached.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.Tasks
{
    [Task("Export Package Sizes", "Workflow")]
    [HelpLink("shiptheory/export-package-sizes.html")]
    public class ExportPackageSizes : BaseExportTask<PackageSize>
    {
        private int _pageSize;

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The maximum number of records to fetch in each batch. Increasing this will speed up the export but may result in timeout errors. The maximum is 100.")]
        public int PageSize
        {
            get { return _pageSize; }
            set
            {
                // Values outside 1 to 100 are ignored and the previous value is kept, so setting 0
                // or 150 leaves PageSize unchanged.
                if (value > 0 && value <= 100)
                {
                    _pageSize = value;
                }
            }
        }

        public ExportPackageSizes() : base("package_sizes")
        {
            Name = "Export Package Sizes";

            PageSize = 100;
        }

        protected override void RunExport()
        {
            // pages starts at 1, so the first page is always requested, and each response then
            // replaces it. For example, if the API reports 3 pages, the loop fetches pages 1 to 3
            // and progress goes 33, 66, 100.
            for (int i = 1, pages = 1; i <= pages; i++)
            {
                if (Parent.Progress.Cancelled)
                {
                    break;
                }

                var response = Client.Packages.GetPackageSizes(i, PageSize);
                SerializeRecords(response.PackageSizes);

                InCount = response.Pagination.Results.Value;

                pages = response.Pagination.Pages.Value;
                if (pages > 0)
                {
                    Parent.Progress.Update((int)((double)i / pages * 100));
                }
            }
        }
    }
}
