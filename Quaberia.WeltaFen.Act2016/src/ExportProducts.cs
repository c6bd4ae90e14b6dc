/*
 * Exports Sage ACT! products to an XML file as Product records inside a Company object.
 * RunInternal opens the output stream, connects and loads every product. Unless ExportAll is set,
 * it keeps only those edited since the last run, converting each through GetProduct. The Company
 * is serialized to the stream even when the connection or the load fails. Unlike the contact and
 * opportunity exports, the date filter is applied in memory rather than through an ACT! lookup,
 * and there is no filter file.
 */
using System;
using System.ComponentModel;
using System.IO;
using Act.Framework.ComponentModel;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;

namespace WeltaFen.Act2016
{
    [Serializable]
    [Task("Export Products", "Workflow")]
    [HelpLink("act/export-products.html")]
    public class ExportProducts : BaseSageActTask
    {
        #region Parameters

        /// <summary>
        /// Holds the log passed to the current run and is kept out of XML and the property grid.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        private ILog _log;

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("Name of the file to export.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("By default only records modified since the last time this task was run will be exported.")]
        public bool ExportAll { get; set; }

        #endregion

        #region Constructors

        public ExportProducts()
        {
            Name = "Export Products";

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"act_export_products.xml");
        }

        #endregion

        #region Task Methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            _log = log;

            // Create the task return file
            QuaberiaObject taskReturnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            // Create a new component object to hold the company
            Company company = new Company();

            try
            {
                using (Stream stream = OutputFile.OpenWrite("Output File"))
                {
                    if (Connect())
                    {
                        try
                        {
                            // Get all products
                            Act.Framework.Opportunities.ProductList products = ActCompany.Framework.Products.GetProducts();

                            // InCount counts every product loaded, while OutCount counts only
                            // those kept. With 10 products of which 3 were edited since LastRan,
                            // InCount is 10 and OutCount is 3.
                            InCount = products.Count;
                            float count = products.Count;

                            int index = 0;
                            // Iterate through all products
                            foreach (Act.Framework.Opportunities.Product actProduct in products)
                            {
                                // The comparison is inclusive and uses LastRan as stored, without
                                // the UTC conversion the other exports apply. A product edited
                                // exactly at the last run is therefore exported again.
                                if (ExportAll || actProduct.EditDate >= LastRan)
                                {
                                    company.Products.Add(GetProduct(actProduct));
                                }

                                // Progress advances for every product, kept or not, so it tracks
                                // the loaded list rather than the exported count.
                                progress.Update(Convert.ToInt32(index++ / count * 100.0));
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
                        // The file is still written below, holding an empty Company.
                        log.Error("No connection to Sage ACT!");
                        LastResult = ResultCode.Fail;
                    }

                    log.Info(string.Format("{0} Products exported to '{1}'", company.Products.Count, OutputFile));

                    // Serialize the company as Xml and write it to the file
                    SerializeStreamHelper.Serialize<Company>(stream, company); ;

                    taskReturnFile = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // Failures while opening the file or serializing leave taskReturnFile empty.
                log.Error(ex);
                LastResult = ResultCode.Fail;
                ErrorCount++;
            }

            OutCount = company.Products.Count;

            progress.Complete();

            return taskReturnFile;
        }

        /// <summary>
        /// Price and cost are converted to double for the exported product.
        /// </summary>
        private Product GetProduct(Act.Framework.Opportunities.Product actProduct)
        {
            Product p = new Product();
            p.Sku = actProduct.ItemNumber;
            p.Name = actProduct.Name;
            p.SalePrice = Convert.ToDouble(actProduct.Price);
            p.LastCostPrice = Convert.ToDouble(actProduct.Cost);

            return p;
        }
        #endregion
    }
}
