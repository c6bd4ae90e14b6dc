/*
 * Exports items, optionally expanding default dimensions, category, picture, unit of measure and
 * variants. When pictures are enabled, ProcessRecord downloads each item's image bytes from its
 * read link into the record. The expand step and the download step both depend on ExportPictures,
 * so turning it off skips both.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Items", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-items.html")]
    public class ExportItems : BaseExportTask<Item>
    {
        [Category("Export Settings")]
        [DisplayName("Export Default Dimensions")]
        [Description("Set to true to include default dimensions in the export")]
        public bool ExportDefaultDimensions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Item Categories")]
        [Description("Set to true to include item categories in the export")]
        public bool ExportItemCategories { get; set; }

        /// <summary>
        /// Besides adding the "picture" expand, this makes ProcessRecord issue one download per
        /// item that has an image.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Pictures")]
        [Description("Set to true to include pictures in the export")]
        public bool ExportPictures { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Units Of Measure")]
        [Description("Set to true to include units of measure in the export")]
        public bool ExportUnitsOfMeasure { get; set; }

        /// <summary>
        /// Maps to the plural "itemVariants" expand.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Item Variants")]
        [Description("Set to true to include variants in the export")]
        public bool ExportItemVariants { get; set; }

        public ExportItems() : base("items")
        {
            Name = "Export Items";
            ExportDefaultDimensions = false;
            ExportItemCategories = false;
            ExportPictures = false;
            ExportUnitsOfMeasure = false;
            ExportItemVariants = false;
        }

        protected override IGettableApi<Item> GetApi()
        {
            return Client.Items;
        }

        /// <summary>
        /// Each enabled switch adds exactly one expand. With all off, items are fetched without
        /// related data.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            if (ExportDefaultDimensions)
                parameters.Expand.Add("defaultDimensions");

            if (ExportItemCategories)
                parameters.Expand.Add("itemCategory");

            if (ExportPictures)
                parameters.Expand.Add("picture");

            if (ExportUnitsOfMeasure)
                parameters.Expand.Add("unitOfMeasure");

            if (ExportItemVariants)
                parameters.Expand.Add("itemVariants");
        }

        /// <summary>
        /// Zero height counts as no image. A null Picture, which is what comes back when the expand
        /// is off, skips the download.
        /// </summary>
        protected override void ProcessRecord(Item record)
        {
            if (ExportPictures && record.Picture != null && record.Picture.Height > 0)
                record.Picture.PictureContent = Client.DownloadFile(record.Picture.PictureContentReadLink);
        }
    }
}
