/*
 * Reads every product from a Sage ACT! database and writes them out as a serialized Company, with
 * one Product in its Products list per exported record. There is no lookup: all products are
 * fetched, and unless ExportAll is set, only those with an EditDate at or after LastRan are kept.
 * Once the output stream is open, the Company is serialized even after a failed connection or
 * read.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

using Act.Framework;
using Act.Shared.Collections;

using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.SageAct2009
{
    [Serializable]
    [Task("Export Products", "Workflow")]
    [HelpLink("act/export-products.html")]
    public class ExportProducts : BaseSageActTask
    {
        #region Properties
        
        [Browsable(false)]
        [XmlIgnore]
        private ILog _log;
        
        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("Name of the file to export.")]
        public QuaberiaObject OutputFile { get; set; }
        
        /// <summary>
        /// Applied in the loop as an in-memory test on each product rather than as an ACT! lookup.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("By default only records modified since the last time this task was run will be exported.")]
        public bool ExportAll { get; set; }

        #endregion

        #region Constructor
        
        /// <summary>
        /// Only the output file name has a default; products have no filter file or custom field
        /// setting.
        /// </summary>
        public ExportProducts()
        {
            Name = "Export Products";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_export_products.xml");
        }
        #endregion

        #region Methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            _log = log;

            // Stays an empty file value unless the stream opened and serialization finished, so a
            // following task gets no file name when those steps throw.
            QuaberiaObject returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            Company company = new Company();

            try
            {
                using (Stream outstream = OutputFile.OpenWrite("Output File"))
                {
                    // connect to Act
                    if (Connect())
                    {
                        try
                        {
                            Act.Framework.Opportunities.ProductList actProducts = ActCompany.Framework.Products.GetProducts();

                            // InCount counts every product fetched, while OutCount counts only
                            // those passing the edit-date test, so the two differ on incremental
                            // runs.
                            InCount = actProducts.Count;

                            // The int total is cast to float at the division; with 2 products
                            // progress reports 0 then 50, and 100 comes from progress.Complete.
                            int totalProductsToProcess = actProducts.Count;
                            int processedProducts = 0;
                            foreach (Act.Framework.Opportunities.Product product in (DataList)actProducts)
                            {
                                // Compares EditDate with LastRan as it stands using at-or-after,
                                // without the UTC conversion used for the other exports' criteria.
                                if (ExportAll || product.EditDate >= LastRan)
                                {
                                    company.Products.Add(GetProduct(product));
                                }

                                // update progress
                                progress.Update(Convert.ToInt32((processedProducts++ / (float)totalProductsToProcess) * 100));
                            }

                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex);
                            LastResult = ResultCode.Fail;
                            ErrorCount++;
                        }
                    }
                    else
                    {
                        // ErrorCount is not increased here; an empty Company is still serialized.
                        log.Error("No connection to Sage ACT!");
                        LastResult = ResultCode.Fail;
                    }

                    // output summary information
                    log.Info($"{company.Products.Count} Products exported to '{OutputFile}'");

                    // save in-memory to disk
                    SerializeStreamHelper.Serialize<Company>(outstream, company);

                    // pass the filename along to the next process
                    returnFile = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // Covers failures to open the stream, serialize or build the return file;
                // returnFile then stays empty.
                log.Error(ex);
                LastResult = ResultCode.Fail;
                ErrorCount++;
            }

            OutCount = company.Products.Count;

            progress.Complete();

            return returnFile;
        }

        private Product GetProduct(Act.Framework.Opportunities.Product actProduct)
        {
            var product = new Product()
            {
                Sku = actProduct.ItemNumber,
                Name = actProduct.Name,
                SalePrice = Convert.ToDouble(actProduct.Price),
                LastCostPrice = Convert.ToDouble(actProduct.Cost)
            };

            return product;
        }
        #endregion
    }
}
