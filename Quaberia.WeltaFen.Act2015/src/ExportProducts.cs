/*
 * Exports the ACT! product list as Company products and serializes the Company to the configured
 * output file. Unlike the contact and opportunity exports, it always fetches every product and
 * filters in memory: it keeps a product only when ExportAll is set or its EditDate is at or after
 * LastRan. GetProduct copies the item number, name, price and cost.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using WeltaFen.Objects;
using WeltaFen.Act2015;

namespace WeltaFen.Act2015
{
	[Serializable]
	[Task("Export Products", "Workflow"), HelpLink("act/export-products.html")]
	public class ExportProducts : BaseSageActTask
	{
		#region Properties

		// Task Properties

		[Category("Export Settings"), DisplayName("Output File"), Description("Name of the file to export.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("Export Settings"), DisplayName("Export All"), Description("By default only records modified since the last time this task was run will be exported.")]
		public bool ExportAll { get; set; }

		// Internal Properties

		[Browsable(false), XmlIgnore]
		private ILog _log;

		#endregion


		// Constructor

		public ExportProducts()
		{
			Name = "Export Products";
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_export_products.xml");
		}

		// Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			_log = log;

			// Return Result

			var returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

			// Create Company

			var myCompany = new Company();

			try
			{
				// Opened before Connect, so the file is written even if the connection fails.
				using (var outputSream = OutputFile.OpenWrite("Output File", false, null, true))
				{
					if ( Connect() )
					{
						try
						{
							// Get Sage ACT! Products

							var products = ActCompany.Framework.Products.GetProducts(null);

							// Counts every product fetched, while OutCount counts only those that
							// passed the edit-date check.
							InCount = products.Count;

							var count = (float)products.Count;
							var i = 0;

							foreach (Act.Framework.Opportunities.Product product in products)
							{
								// Compares EditDate with LastRan directly, with no UTC conversion
								// and no upper bound, unlike the lookup criteria in the other
								// exports.
								if ( ExportAll || product.EditDate >= LastRan )
								{
									// Create Product Object
									myCompany.Products.Add(GetProduct(product));
								}

								// Report Progress
								progress.Update(Convert.ToInt32((i++ / count) * 100));
							}

							// Update Last Result
							LastResult = ResultCode.Success;
						}
						catch (Exception ex)
						{
							// Log Exception
							log.Error(ex);

							// Update Last Result
							LastResult = ResultCode.Fail;
							ErrorCount++;
						}
					}
					else
					{
						log.Error("No connection to Sage ACT!");

						// Update Last Result
						LastResult = ResultCode.Fail;
					}

					log.Info(String.Format("{0} Products exported to '{1}'", myCompany.Products.Count, OutputFile));

					// Write To Output Stream

					SerializeStreamHelper.Serialize(outputSream, myCompany);

					// Get Return Value
					returnFile = OutputFile.ToTaskReturnFile();
				}
			}
			catch ( Exception ex )
			{
				// Log Exception
				log.Error(ex);

				// Update Last Result
				LastResult = ResultCode.Fail;
				ErrorCount++;
			}

			// Set after both catches, so it reflects the products actually collected on every
			// path.
			OutCount = myCompany.Products.Count;

			progress.Complete();

			return returnFile;
		}

		private WeltaFen.Objects.Product GetProduct(Act.Framework.Opportunities.Product actProduct)
		{
			var product = new WeltaFen.Objects.Product();

			product.Sku = actProduct.ItemNumber;
			product.Name = actProduct.Name;
			// Price and cost are converted to double for SalePrice and LastCostPrice.
			product.SalePrice = Convert.ToDouble(actProduct.Price);
			product.LastCostPrice = Convert.ToDouble(actProduct.Cost);

            return product;
		}
	}
}
