/*
 * Imports product records from the input company into Sage 200 stock items, and sorts each record
 * into a success set or a failure set. For each record it finds or creates the stock item by SKU,
 * checks it with PreValidateStockItem, copies across the fields the record supplies, and then
 * saves. The save happens in up to three transactions: the main fields first, then the sale price
 * of a new item, then nominal codes, suppliers and search categories. Fields that are null in the
 * record keep their current Sage values. An error on one record is logged against it and moves it
 * to the failure set, and the loop carries on with the next record.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Sage.Accounting.PriceBook;
using Sage.ObjectStore;
using WeltaFen.Sage200V8.Helpers;
using StockHelper = WeltaFen.Sage200V10.Helpers.StockHelper;
using GeneralHelper = WeltaFen.Sage200V10.Helpers.GeneralHelper;
using WeltaFen.Sage200V8.OptionProviders;
using Quaberia.Core.Objects;
using Sage.Accounting.Stock;
using Sage.Accounting.TaxModule;
using Sage.Accounting.NominalLedger;
using WeltaFen.Objects;
using Quaberia.Core.Editors;
using StockItem = Sage.Accounting.Stock.StockItem;
using ProductGroup = Sage.Accounting.Stock.ProductGroup;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Commercials;
using Quaberia.Core.Helpers;
using TaskType = Quaberia.Core.Consts.TaskType;

namespace WeltaFen.Sage200V8
{
	/// <summary>
	/// Workflow task that takes Product records from InputCompany and writes the outcomes into
	/// SuccessCompany and FailCompany.
	/// </summary>
	[Serializable]
	[Task("Import Stock Records", TaskType.Workflow)]
	[HelpLink("sage-200/import-stock-records.html")]
	public class ImportStockRecords : BaseImportTask<Product>
	{
		[System.ComponentModel.Category("Import Settings")]
		[System.ComponentModel.DisplayName("Default Category")]
		[System.ComponentModel.Description("The default product group for imported products")]
		[System.ComponentModel.Editor(typeof(DynamicOptionTypeEditor<ProductGroupOptionProvider, Sage200Company>), typeof(System.Drawing.Design.UITypeEditor))]
		public QuaberiaObject DefaultCategory { get; set; }

		/// <summary>
		/// When false, SKUs that are not found in Sage are rejected with a warning rather than
		/// created.
		/// </summary>
		[System.ComponentModel.Category("Import Settings")]
		[System.ComponentModel.DisplayName("Auto Create Products")]
		[System.ComponentModel.Description("If a product is not found in the Sage 200 dataset, create the item within Sage. If disabled only existing products will be updated")]
		public bool AutoCreateProducts { get; set; }

		/// <summary>
		/// Passes "stock_records" to the base import task.
		/// </summary>
		public ImportStockRecords() : base("stock_records")
		{
			Name = "Import Stock Records";
			// Starts as an empty static value, so no default group is supplied unless one is
			// configured.
			DefaultCategory = new QuaberiaObject(QuaberiaObjectType.StaticValue, "");
			AutoCreateProducts = new QuaberiaObject(QuaberiaObjectType.StaticValue, true);
		}

		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			try
			{
				float incount = InCount = InputCompany.Products.Count;

				var i = 0;
				foreach (var record in InputCompany.Products)
				{
					try
					{
						if (string.IsNullOrEmpty(record.Sku))
						{
							LogError(record, "No SKU specified", ErrorConstants.ErrorType.ImportError);
							FailCompany.Products.Add(record);
							continue;
						}

						// Returns an item whose IsNew flag tells an existing product apart from
						// one still to be created.
						StockItem stockItem = StockHelper.GetStockItem(record.Sku);

						if (stockItem.IsNew && !AutoCreateProducts)
						{
							LogWarning(record, "The product does not exist in Sage, and it wasn't created because the Auto Create Products setting is not enabled.");
							FailCompany.Products.Add(record);
							continue;
						}

						// Every check is run, so all problems with a record are logged before it
						// is rejected.
						if (!PreValidateStockItem(record, stockItem.IsNew))
						{
							FailCompany.Products.Add(record);
							continue;
						}

						var qtyUpdated = false;

						// Existing items have their first price entry updated before the main
						// save.
						if (!stockItem.IsNew)
						{
							qtyUpdated = true;
							SetSalePrice(stockItem.StockItemPrices.First, record.SalePrice);
						}

						if (stockItem.IsNew)
						{
							stockItem.Code = record.Sku;
						}

						// Names longer than 60 characters are cut short. A 75-character name keeps
						// only its first 60 characters.
						stockItem.Name = record.Name != null 
							? (record.Name.Length > 60 ? record.Name.Substring(0,60) : record.Name) 
							: stockItem.Name;

						stockItem.Manufacturer = record.Manufacturer ?? stockItem.Manufacturer;
						stockItem.PartNumber = record.ManufacturerPartNo ?? stockItem.PartNumber;
						stockItem.Weight = record.UnitWeight != null ? ValueHelper.ToDecimal(record.UnitWeight) : stockItem.Weight;
						stockItem.DefaultPickingListComment = record.DefaultPickingListComment ?? stockItem.DefaultPickingListComment;
						stockItem.DefaultDespatchNoteComment = record.DefaultDespatchNoteComment ?? stockItem.DefaultDespatchNoteComment;
						stockItem.AllowSalesOrder = record.AllowSalesOrder.HasValue ? record.AllowSalesOrder.GetValueOrDefault(): stockItem.AllowSalesOrder;
						stockItem.Barcode = record.Barcode ?? stockItem.Barcode;

						// A status of "1" marks the item Available. Any other non-empty value,
						// such as "0", marks it Obsolete. An empty status leaves the current
						// status alone.
						if (!string.IsNullOrEmpty(record.Status))
						{
							stockItem.StockItemStatus = (record.Status == "1" ? StockItemStatusEnum.Available : StockItemStatusEnum.Obsolete);
						}

						// Only new items get a product group. The group-changed warning is allowed
						// only while the group is assigned. stockItem is passed by ref, so the
						// helper may replace the instance.
						if (stockItem.IsNew)
						{
							string category = DefaultCategory;
							Sage.Accounting.Application.AllowableWarnings.Add(stockItem, typeof(Sage.Accounting.Exceptions.ProductGroupChangedException));
							var prodGroup = StockHelper.GetProductGroup(InputCompany.ProductGroups, record, category, ref stockItem);
							stockItem.ProductGroup = prodGroup;
							Sage.Accounting.Application.AllowableWarnings.Delete(stockItem, typeof(Sage.Accounting.Exceptions.ProductGroupChangedException));
						}

						// A standard cost is applied only to SOP products or to items that use
						// standard costing. Otherwise it is ignored without a message.
						if (record.StandardCostPrice.HasValue)
						{
							if (stockItem.IsSOPProduct || stockItem.CostingMethod == CostingMethodTypeEnum.Standard)
							{
								stockItem.StandardCost = (decimal)record.StandardCostPrice.Value;
							}
						}

						SetDescriptionAndFlag(record, stockItem);
						
						// The query is only run when the record has a tax code.
						// PreValidateStockItem has already confirmed that the code exists.
						var taxCodeQuery = TaxCodesFactory.Factory.CreateNew();

						if (record.TaxCode != null)
						{
							taxCodeQuery.Query.Filters.Clear();
							taxCodeQuery.Query.Filters.Add(new Filter("Code", record.TaxCode.ToString()));
							taxCodeQuery.Query.Find();
						}

						if (record.TaxCode != null && taxCodeQuery.First != null)
						{
							stockItem.TaxCode = taxCodeQuery.First;
						}
						else
						{
							stockItem.TaxCode = stockItem.TaxCode;
						}

						// Set units if required
						if (stockItem.ProductGroup.DoItemsUseUnits)
						{
							// Looks the unit up by name. If nothing matches, the current unit of
							// measure is kept.
							var units = new Units();
							units.Query.Filters.Clear();
							units.Query.Filters.Add(new Filter("Name", record.UnitOfSale));
							units.Query.Find();

							if (units.Count > 0)
							{
								stockItem.StockUnitOfMeasure.Unit = units.First;
							}
						}

						// *****set locations if we have it
						if (record.Locations.Count > 0)
						{
							// An exception for any location is added to the record's Errors and
							// then rethrown, so the whole record fails in the outer catch.
							foreach (var location in record.Locations)
							{
								try
								{
									// If no warehouse is found for a location, that location is
									// skipped without an error.
									var warehouse = StockHelper.GetWarehouse(location);
									WarehouseItem warehouseItem = null;

									if (warehouse != null)
									{
										// Reuses the item's existing warehouse link when the names
										// match, and adds a new link only when there is none.
										foreach (WarehouseItem wh in stockItem.Warehouses)
										{
											if (wh.Warehouse.Name.Equals(location.Name))
											{
												warehouseItem = wh;
												break;
											}
										}

										if (warehouseItem == null)
										{
											warehouseItem = stockItem.AddWarehouse(warehouse);
										}
		
										if (warehouseItem != null)
										{
											warehouseItem.MinimumLevel = location.MinimumLevel ?? warehouseItem.MinimumLevel;
											warehouseItem.MaximumLevel = location.MaximumLevel ?? warehouseItem.MaximumLevel;
											warehouseItem.ReorderLevel = location.ReorderLevel ?? warehouseItem.ReorderLevel;
												
											if (location.Bins != null && location.Bins.Count > 0)
											{
												foreach (Bin bi in location.Bins)
												{
													BinItem binItem = null;
													// Bins are matched by name within this warehouse only.
													foreach (BinItem bins in stockItem.Locations)
													{
														// A bin is reused only if both the bin name and the
														// warehouse name match. Otherwise a new location is
														// added to this warehouse.
														if (bins.BinName == bi.Name && bins.WarehouseItem.Warehouse.Name == warehouse.Name)
														{
															binItem = bins;
															break;
														}
													}
													if (binItem == null)
													{
														binItem = stockItem.AddLocation(bi.Name, warehouse);
													}

													// The numeric priority takes precedence and is also
													// written back as text. If it is missing, text such
													// as "3" is parsed and stored both ways. If neither
													// gives a value, the record takes Sage's current
													// priority. Either way the record ends up showing
													// the value in Sage.
													if (bi.AllocationPriority != null)
													{
														binItem.AllocationPriority = bi.AllocationPriority.Value;
														bi.AllocationPriorityText = bi.AllocationPriority.Value.ToString();
													}
													else if (!string.IsNullOrEmpty(bi.AllocationPriorityText) && long.TryParse(bi.AllocationPriorityText, out long priority))
													{
														binItem.AllocationPriority = priority;
														bi.AllocationPriority = priority;
													}
													else
													{
														bi.AllocationPriority = binItem.AllocationPriority;
													}
												}
											}
										}
									}
								}
								catch (Exception exception)
								{
									record.Errors.Add(new Error("Import Error", exception.ToString()));
									throw;
								}
							}
						}
						else if (stockItem.IsNew)
						{
							// A new item with no locations is linked to the default warehouse.
							var defaultWarehouse = StockHelper.GetDefaultWarehouse();
							stockItem.AddWarehouse(defaultWarehouse);
						}

						Sage.Accounting.Application.AllowableWarnings.Add(stockItem, typeof(Ex20934Exception));
						using (var transaction = new PersistentObjectTransaction())
						{
							stockItem.Update(UpdateFlags.AllowEmptyStrings);
							transaction.Commit();
						}

						// Custom fields are applied after the first save.
						GeneralHelper.SetFields(stockItem, record.CustomFields, log);

						if (!qtyUpdated)
						{
							// Reloads the saved new item by its code so the price can be set on
							// the stored item, then saves again.
							stockItem = StockHelper.GetStockItem(stockItem.Code);
							SetSalePrice(stockItem.StockItemPrices.First, record.SalePrice);
							using (var transaction = new PersistentObjectTransaction())
							{
								stockItem.Update(UpdateFlags.AllowEmptyStrings);
								transaction.Commit();
							}
						}

						// The nominal code filter is applied even when record.NominalCode is
						// empty, and the code is added only if a match is found.
						var nominalCodes = NominalCodesFactory.Factory.CreateNew();
						nominalCodes.Query.Filters.Clear();
						nominalCodes.Query.Filters.Add(new Filter("Reference", record.NominalCode));
						nominalCodes.Query.Find();

						if (nominalCodes.First != null)
						{
							stockItem.NominalCodes.Add(nominalCodes.First);
						}
						
						// Each default nominal is set only when a code is given. Validation has
						// already checked that the code/cost centre/department combination exists.
						if (record.StockNominal != null && !string.IsNullOrWhiteSpace(record.StockNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Stock, record.StockNominal);
						}
						if (record.RevenueNominal != null && !string.IsNullOrWhiteSpace(record.RevenueNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Revenue, record.RevenueNominal);
						}
						if (record.AccruedReceiptsNominal != null && !string.IsNullOrWhiteSpace(record.AccruedReceiptsNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.AccruedReceipts, record.AccruedReceiptsNominal);
						}
						if (record.IssuesNominal != null && !string.IsNullOrWhiteSpace(record.IssuesNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Issues, record.IssuesNominal);
						}

						StockHelper.AddProductSuppliers(stockItem, record, Company.MMSApp, log);

						if (record.FulfilmentMethod != null)
						{
							stockItem.SOPOrderFulfilmentMethod = StockHelper.GetSageFulfilmentType(record.FulfilmentMethod.Value);
						}
						if (!string.IsNullOrEmpty(record.CommodityCode))
						{
							stockItem.CommodityCode = record.CommodityCode;
						}

						StockHelper.SetSearchCategoryValueOnProduct(Company.MMSApp, record.SearchCategories, stockItem);

						// The final save persists the nominal codes, suppliers, fulfilment method,
						// commodity code and search categories.
						using (var transaction = new PersistentObjectTransaction())
						{
							stockItem.Update(UpdateFlags.AllowEmptyStrings);
							transaction.Commit();
						}

						Sage.Accounting.Application.AllowableWarnings.Delete(stockItem, typeof(Ex20934Exception));

						SuccessCompany.Products.Add(record);
					}
					catch (Exception exception)
					{
						LogError(record, exception);
						FailCompany.Products.Add(record);
					}
					// i is used before it is incremented. With 4 records the updates are 0, 25, 50
					// and 75.
					progress.Update(Convert.ToInt32((i++ / incount) * 100));
				}

				// These counts are set only when the loop finishes without an outer exception.
				OutCount = SuccessCompany.Products.Count;
				ErrorCount = FailCompany.Products.Count;
				LastResult = ResultCode.Success;
			}
			catch (Exception exception)
			{
				log.Error(exception);
				LastResult = ResultCode.Fail;
			}
		}

		/// <summary>
		/// Returns false if any check fails. It also makes sure item.Errors is not null before any
		/// error is logged.
		/// </summary>
		private bool PreValidateStockItem(Product item, bool isNew)
		{
			var validItem = true;

			if (item.Errors == null)
			{
				item.Errors = new ErrorCollection();
			}

			// A name is required only when the item will be created. Existing items keep their
			// Sage name.
			if (isNew && string.IsNullOrEmpty(item.Name))
			{
				LogError(item, "New records must have a name", ErrorConstants.ErrorType.ImportError);
				validItem = false;
			}

			// A null ItemType passes. Any value other than Stock, NonStock or Miscellaneous is
			// rejected.
			if (item.ItemType != null && !(item.ItemType == ItemType.Stock || item.ItemType == ItemType.NonStock || item.ItemType == ItemType.Miscellaneous))
			{
				LogError(item, $"The task only supports creating items of type 'Stock', 'NonStock' and 'Miscellaneous'", ErrorConstants.ErrorType.ImportError);
				validItem = false;
			}

			// Runs the same tax code lookup as the main loop, so an unknown code stops the record
			// before anything is changed.
			if (item.TaxCode != null)
			{
				var taxCodeQuery = TaxCodesFactory.Factory.CreateNew();
				taxCodeQuery.Query.Filters.Clear();
				taxCodeQuery.Query.Filters.Add(new Filter("Code", item.TaxCode.ToString()));
				taxCodeQuery.Query.Find();

				if (taxCodeQuery.First == null)
				{
					LogError(item, $"The tax code {item.TaxCode} does not exist in Sage", ErrorConstants.ErrorType.ImportError);
					validItem = false;
				}
			}

			if (!string.IsNullOrEmpty(item.NominalCode))
			{
				var nominalCodes = NominalCodesFactory.Factory.CreateNew();
				nominalCodes.Query.Filters.Clear();
				nominalCodes.Query.Filters.Add(new Filter("Reference", item.NominalCode));
				nominalCodes.Query.Find();

				if (nominalCodes.First == null)
				{
					LogError(item, $"The nominal code {item.NominalCode} does not exist in Sage", ErrorConstants.ErrorType.ImportError);
					validItem = false;
				}
			}

			// Each of the four default nominals is checked separately, so every bad specification
			// gets its own error.
			if (!ValidateNominalSpecification(item, item.StockNominal, "Stock"))
				validItem = false;
			if (!ValidateNominalSpecification(item, item.RevenueNominal, "Revenue"))
				validItem = false;
			if (!ValidateNominalSpecification(item, item.AccruedReceiptsNominal, "Accrued Receipts"))
				validItem = false;
			if (!ValidateNominalSpecification(item, item.IssuesNominal, "Issues"))
				validItem = false;

			if (item.StockNominal != null && !string.IsNullOrWhiteSpace(item.StockNominal.Code))
			{
				if (GeneralHelper.GetNominalSpecification(Company.MMSApp, item.StockNominal.Code, item.StockNominal.CostCentre, item.StockNominal.Department) == null)
				{
					LogError(item, $"The nominal code {item.NominalCode} does not exist in Sage", ErrorConstants.ErrorType.ImportError);
				}
			}

			return validItem;
		}

		/// <summary>
		/// True when the specification is null, has a blank code, or resolves to a Sage nominal
		/// specification made of code, cost centre and department. Otherwise it logs an error that
		/// names the usage and returns false.
		/// </summary>
		private bool ValidateNominalSpecification(Product product, ReportingCategory nominalSpecification, string nominalUsage)
		{
			var validItem = true;

			if (nominalSpecification != null && !string.IsNullOrWhiteSpace(nominalSpecification.Code))
			{
				var gelNominalSpec = GeneralHelper.GetNominalSpecification(Company.MMSApp, nominalSpecification.Code, nominalSpecification.CostCentre, nominalSpecification.Department);
				if (gelNominalSpec == null)
				{
					validItem = false;
					LogError(product, $"The nominal specification {nominalSpecification.Code}/{nominalSpecification.CostCentre}/{nominalSpecification.Department} provided for the {nominalUsage} default does not exist in Sage", Quaberia.Core.Objects.ErrorConstants.ErrorType.ImportError);
				}
			}

			return validItem;
		}

		/// <summary>
		/// Allows the free-of-charge price warning only while the price is assigned. The price is
		/// rounded to 5 decimal places, so 12.3456789 becomes 12.34568. A null price keeps the
		/// current price, rounded the same way.
		/// </summary>
		private void SetSalePrice(StockItemPrice stockItemPrice, double? price)
		{
			Sage.Accounting.Application.AllowableWarnings.Add(stockItemPrice, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException));
			stockItemPrice.Price = Math.Round(price.HasValue ? (decimal)price.Value : stockItemPrice.Price, 5);
			Sage.Accounting.Application.AllowableWarnings.Delete(stockItemPrice, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException));
		}

		/// <summary>
		///* A null description leaves the Sage description unchanged.
		///* An empty description clears the Sage description and turns off Use Description on Docs.
		///* Any other description is set together with the Use Description on Docs flag.
		/// </summary>
		private static void SetDescriptionAndFlag(Product item, StockItem stockItem)
		{
			if (!String.Equals(item.Description, null))
			{
				// String is empty, and we know it is not null because of the previous check, so acknowledge the empty description
				// but turn off Use Description on Docs regardless.
				if (String.Equals(item.Description, string.Empty))
				{
					stockItem.UseDescriptionOnDocs = false;
					stockItem.Description = item.Description;
				}
				else
				{
					stockItem.Description = item.Description;
					stockItem.UseDescriptionOnDocs = item.UseDescriptionOnDocs;
				}
			}
		}

		/// <summary>
		/// Prefers the SKU, then the name, and otherwise uses the base identifier. This text
		/// describes the record in messages.
		/// </summary>
		protected override string GetFriendlyRecordIdentifier(Product record)
		{
			if (!string.IsNullOrEmpty(record.Sku))
			{
				return $"product with SKU '{record.Sku}'";
			}
			if (!string.IsNullOrEmpty(record.Name))
			{
				return $"product with name '{record.Name}'";
			}

			return base.GetFriendlyRecordIdentifier(record);
		}
	}
}
