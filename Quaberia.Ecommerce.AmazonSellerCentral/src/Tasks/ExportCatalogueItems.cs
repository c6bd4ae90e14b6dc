/*
 * Looks up Amazon catalogue items one ASIN at a time, taking the ASINs from an XML input file and
 * writing the returned items through the shared paged export. The run override loads the input and
 * builds the list of data sets to request, then hands over to the base run. The base run calls
 * GetNextPage once per input item for each region, and RegionChanged rewinds the position so every
 * region walks the whole list. A failed lookup or a missing ASIN is logged and counted as an
 * error, and the position still moves on, so the export continues past the bad item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Extensions;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [Serializable]
    [Task("Export Catalogue Items", "Workflow")]
    [HelpLink("amazon-seller-central/export-catalogue-items.html")]
    public class ExportCatalogueItems : BaseExportTask<Item>
    {
        #region Fields

        /// <summary>
        /// Loaded at the start of each run and cleared after it; GetNextPage and MorePages read it
        /// in between.
        /// </summary>
        private List<Item> _inputItems;
        /// <summary>
        /// Position of the next item to look up, shared by GetNextPage and MorePages.
        /// </summary>
        private int _index;
        private List<string> _includedData;

        #endregion Fields

        #region Properties

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Input File")]
        [System.ComponentModel.Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export Variations")]
        [System.ComponentModel.Description("Export variation relationships for catalogue items.")]
        public bool ExportVariations { get; set; }

        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export Vendor Details")]
        [System.ComponentModel.Description("Export the vendor details associated with catalogue items. This info is only available to vendors.")]
        public bool ExportVendorDetails { get; set; }

        #endregion Properties

        #region Constructors

        public ExportCatalogueItems() : base("catalogue_items")
        {
            Name = "Export Catalogue Items";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ExportVariations = false;
            ExportVendorDetails = false;
        }

        #endregion Constructors

        #region Methods

        protected override QuaberiaObject RunAmazonSellerCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _index = 0;
            // These three data sets are requested on every run; the two settings below can add
            // variations and vendor details.
            _includedData = new List<string> { "identifiers", "productTypes", "summaries" };

            if (ExportVariations)
            {
                _includedData.Add("variations");
            }

            if (ExportVendorDetails)
            {
                _includedData.Add("vendorDetails");
            }

            using (var stream = InputFile.OpenRead("Input File"))
            {
                // The whole input file is read, with Items as the expected root element.
                _inputItems = SerializeStreamHelper.Deserialize<List<Item>>(stream, "Items");
            }

            var result = base.RunAmazonSellerCentralInternal(progress, log, input);

            // Drops the loaded items once the export has finished.
            _inputItems = null;

            return result;
        }

        protected override void RegionChanged()
        {
            _index = 0;
        }

        protected override IEnumerable<Item> GetNextPage(RegionEnum region)
        {
            var result = new List<Item>();

            // Each call yields at most one item, so a page here is a single ASIN. Once the input
            // is used up, an empty list is returned.
            if (_index < _inputItems.Count)
            {
                var asin = _inputItems[_index].Asin;

                if (!String.IsNullOrEmpty(asin))
                {
                    try
                    {
                        if (Connection.UseSandbox)
                        {
                            // Sandbox requests use a fixed ASIN and marketplace ID and no extra
                            // data sets, whatever the input holds.
                            result.Add(Client.CatalogItems.GetCatalogItem("B07N4M94X4", new List<string> { "ATVPDKIKX0DER" }, null));
                        }
                        else
                        {
                            // Looks the ASIN up in every enabled marketplace of the current
                            // region.
                            result.Add(Client.CatalogItems.GetCatalogItem(asin, Marketplaces.GetEnabledMarketplaceIds(region), _includedData));
                        }
                    }
                    catch (Exception ex)
                    {
                        Parent.Log.Error($"Failed to get the catalogue item with ASIN '{asin}'", ex);
                        ErrorCount++;
                    }
                }
                else
                {
                    Parent.Log.Error($"Failed to get the catalogue item at position {_index + 1}: No ASIN was specified");
                    ErrorCount++;
                }

                _index++;

                // The share of input items done in the current region, e.g. item 5 of 20 gives 25.
                // It restarts from zero for each region.
                Parent.Progress.Update((int)(((double)_index / (double)_inputItems.Count) * 100));
            }

            return result;
        }

        protected override bool MorePages()
        {
            // With an empty input, the one forced call to GetNextPage returns nothing and this
            // ends the region at once.
            return _index < _inputItems.Count;
        }

        #endregion Methods
    }
}
