/*
 * Imports each product record from the input company into the Sage 200 stock ledger, creating
 * stock items when allowed and updating existing ones. RunSageImportInternal walks
 * InputCompany.Products and rejects a record if it has no SKU, if it is missing from Sage while
 * auto-creation is off, or if PreValidateStockItem finds a bad name, item type, tax code or
 * nominal specification. Records that pass are mapped onto a StockItem, including warehouses and
 * bins, and saved in several transactions. The core item is saved first, then the sale price of a
 * new item after a reload, then nominals, suppliers and search categories. Each record ends in
 * SuccessCompany or FailCompany, whose counts become OutCount and ErrorCount.
 */
using System;
using Sage.Accounting;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Commercials;
using Sage.Accounting.Financials;
using Sage.Accounting.NominalLedger;
using Sage.Accounting.PriceBook;
using Sage.Accounting.Stock;
using Sage.Accounting.TaxModule;
using Sage.ObjectStore;
using Sage.Reporting.Engine;
using ProductGroup = Sage.Accounting.Stock.ProductGroup;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.OptionProviders;
using Quaberia.Core.Helpers;

namespace WeltaFen.Sage200V10
{
	[Serializable]
	[TaskAttribute("Import Stock Records", "Workflow")]
	[HelpLink("sage-200/import-stock-records.html")]
	public class ImportStockRecords : BaseImportTask<Product>
	{
		/// <summary>
		/// Read only for new items: it is cast to a string and handed to
		/// StockHelper.GetProductGroup as the fallback group name.
		/// </summary>
		[System.ComponentModel.Category("Import Settings")]
		[System.ComponentModel.DisplayName("Default Category")]
		[System.ComponentModel.Description("The default product group for imported products")]
		[System.ComponentModel.Editor(typeof(DynamicOptionTypeEditor<ProductGroupOptionProvider, Sage200Company>), typeof(System.Drawing.Design.UITypeEditor))]
		public QuaberiaObject DefaultCategory { get; set; }

		/// <summary>
		/// When false, a SKU that GetStockItem reports as new is logged as a warning and sent to
		/// FailCompany instead of being created.
		/// </summary>
		[System.ComponentModel.Category("Import Settings")]
		[System.ComponentModel.DisplayName("Auto Create Products")]
		[System.ComponentModel.Description("If a product is not found in the Sage 200 dataset, create the item within Sage. If disabled only existing products will be updated")]
		public bool AutoCreateProducts { get; set; }


		/// <summary>
		/// Defaults are an empty default category and auto-creation switched on.
		/// </summary>
		public ImportStockRecords() : base("stock_records")
		{
			Name = "Import Stock Records";
			DefaultCategory = new QuaberiaObject(QuaberiaObjectType.StaticValue, "");
			AutoCreateProducts = (bool)new QuaberiaObject(QuaberiaObjectType.StaticValue, true);
		}

		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			try
			{                
				// totalCount is a float so the progress division below is not integer division.
				float totalCount = InCount = InputCompany.Products.Count;
				int count = 0;

				foreach (Product item in InputCompany.Products)
				{
					try
					{
						// The SKU is the lookup key in Sage, so a record without one cannot be
						// matched or created.
						if (string.IsNullOrEmpty(item.Sku))
						{
							LogError(item, "No SKU specified", "Import Error");
							FailCompany.Products.Add(item);
							continue;
						}

						StockItem stockItem = StockHelper.GetStockItem(item.Sku);

						if (stockItem.IsNew && !AutoCreateProducts)
						{
							LogWarning(item, "The product does not exist in Sage, and it wasn't created because the Auto Create Products setting is not enabled.");
							FailCompany.Products.Add(item);
							continue;
						}

						if (!PreValidateStockItem(item, stockItem.IsNew))
						{
							FailCompany.Products.Add(item);
							continue;
						}

						// Existing items already have a price row and get their price in the same
						// save; new items get it after the first save and a reload, below.
						bool defaultPriceAdded = false;

						if (!stockItem.IsNew)
						{
							defaultPriceAdded = true;
							SetSalePrice(stockItem.StockItemPrices.First, item.SalePrice);
						}

                        bool barcodeError = false;

                        // A differing barcode is written here; an identical one sets barcodeError
                        // so the later barcode assignment is skipped.
                        if (!string.IsNullOrEmpty(item.Barcode))
                        {
							if (stockItem.Barcode != item.Barcode)
								stockItem.Barcode = item.Barcode;
							else
								barcodeError = true;
						}    
						
							

						if (stockItem.IsNew)
						{
							// The code is set only on creation, so an existing item's code is
							// never rewritten from the record.
							stockItem.Code = item.Sku;
						}

						// Null record fields keep the current Sage value through the ?? fallbacks.
						// Names over 60 characters are cut, so a 75-character name keeps its first
						// 60.
						stockItem.Name = (item.Name != null) ? (item.Name.Length > 60 ? item.Name.Substring(0, 60) : item.Name) : stockItem.Name;
						stockItem.Manufacturer = item.Manufacturer ?? stockItem.Manufacturer;
						stockItem.PartNumber = item.ManufacturerPartNo ?? stockItem.PartNumber;
						stockItem.Weight = item.UnitWeight.HasValue ? ValueHelper.ToDecimal(item.UnitWeight) : stockItem.Weight;
						stockItem.DefaultPickingListComment = item.DefaultPickingListComment ?? stockItem.DefaultPickingListComment;
						stockItem.DefaultDespatchNoteComment = item.DefaultDespatchNoteComment ?? stockItem.DefaultDespatchNoteComment;
						stockItem.AllowSalesOrder = item.AllowSalesOrder ?? stockItem.AllowSalesOrder;

				        if (!barcodeError)
				            stockItem.Barcode = item.Barcode ?? stockItem.Barcode;

				        // "1" maps to Active and any other non-empty value, such as "0", maps to
				        // Non_Active; an empty status leaves the item unchanged.
				        if (!string.IsNullOrEmpty(item.Status))
						{
							stockItem.StockItemStatus = item.Status == "1" ? StockItemStatusEnum.Active : StockItemStatusEnum.Non_Active;
						}

						if (stockItem.IsNew)
						{
							string productGroup = (string)DefaultCategory;
							// The ProductGroupChangedException allowance brackets only the group
							// assignment, so assigning a group to a new item does not stop the
							// import.
							Application.AllowableWarnings.Add(stockItem, typeof(ProductGroupChangedException));
							ProductGroup group = StockHelper.GetProductGroup(InputCompany.ProductGroups, item, productGroup, ref stockItem);
							stockItem.ProductGroup = group;
							Application.AllowableWarnings.Delete(stockItem, typeof(ProductGroupChangedException));
						}

						// Standard cost is written only for SOP products or items costed by
						// standard cost; otherwise the supplied value is ignored.
						if (item.StandardCostPrice.HasValue && (stockItem.IsSOPProduct || stockItem.CostingMethod == CostingMethodTypeEnum.Standard_Cost))
						{
							stockItem.StandardCost = (decimal)item.StandardCostPrice.Value;
						}

						SetDescriptionAndFlag(item, stockItem);

						// The tax code is looked up by its Code; when the record has none or no
						// match exists, the item keeps its current tax code.
						TaxCodes taxCodes = TaxCodesFactory.Factory.CreateNew();

						if (item.TaxCode.HasValue)
						{
							taxCodes.Query.Filters.Clear();
							taxCodes.Query.Filters.Add(new Filter("Code", item.TaxCode.ToString()));
							taxCodes.Query.Find();
						}

						if (item.TaxCode.HasValue && taxCodes.First != null)
						{
							stockItem.TaxCode = taxCodes.First;
						}
						else
						{
							stockItem.TaxCode = stockItem.TaxCode;
						}

						// Unit of sale applies only when the product group uses units; the first
						// unit with a matching name wins, and no match keeps the current unit.
						if (stockItem.ProductGroup.DoItemsUseUnits)
						{
							Units units = new Units();
							units.Query.Filters.Clear();
							units.Query.Filters.Add(new Filter("Name", item.UnitOfSale));
							units.Query.Find();

							if (units.Count > 0)
							{
								stockItem.StockUnitOfMeasure.Unit = units.First;
							}                    
						}

						// Keeps the record from being added to FailCompany more than once when
						// several locations throw, and skips every save for that record.
						bool locationFailed = false;

						if (item.Locations.Count > 0)
						{
							foreach (Location location in item.Locations)
							{
								try
								{
									// A location whose warehouse cannot be resolved is passed over
									// without an error.
									Warehouse warehouse = StockHelper.GetWarehouse(location);
									WarehouseItem wi = null;

									if (warehouse != null)
									{
										
										// Warehouses are matched by exact, case-sensitive name
										// against the location name; an unmatched warehouse is
										// added to the item.
										foreach (WarehouseItem warehouseItem in stockItem.Warehouses)
										{
											if (warehouseItem.Warehouse.Name.Equals(location.Name))
											{
												wi = warehouseItem;
												break;
											}
										}

										if (wi == null)
										{
											wi = stockItem.AddWarehouse(warehouse);
										}


										if (wi != null)
										{
											// Null levels keep the warehouse item's current
											// values.
											wi.MinimumLevel = location.MinimumLevel ?? wi.MinimumLevel;
											wi.MaximumLevel = location.MaximumLevel ?? wi.MaximumLevel;
											wi.ReorderLevel = location.ReorderLevel ?? wi.ReorderLevel;

											// Add in the bin/location 
											if (location.Bins != null && location.Bins.Count > 0)
											{
												foreach (Bin bin in location.Bins)
												{
													BinItem bi = null;
													// Check for an existing bin location
													foreach (BinItem binItem in stockItem.Locations)
													{
														// A bin matches only when both its name and its
														// warehouse name agree, so a bin name reused in
														// another warehouse becomes a separate location.
														if (binItem.BinName == bin.Name && binItem.WarehouseItem.Warehouse.Name.Equals(warehouse.Name))
														{
															bi = binItem;
															break;
														}
													}

													if (bi == null)
													{
														bi = stockItem.AddLocation(bin.Name, warehouse);
													}

													// A numeric priority wins and is mirrored into the
													// text. Otherwise text that parses as a long, such
													// as "5", sets both. Failing both, the record takes
													// Sage's current priority, so the record is updated
													// as well as Sage.
													if (bin.AllocationPriority.HasValue)
													{
														bi.AllocationPriority = bin.AllocationPriority.Value;
														bin.AllocationPriorityText = bin.AllocationPriority.Value.ToString();
													}
													else if (!string.IsNullOrEmpty(bin.AllocationPriorityText) && long.TryParse(bin.AllocationPriorityText, out long aNumber))
													{
														bi.AllocationPriority = aNumber;
														bin.AllocationPriority = aNumber;
													}
													else
													{
														bin.AllocationPriority = bi.AllocationPriority;
													}
												}
											}

										}
									}
								}
								catch (Exception ex)
								{
									// One failing location records its error but does not stop the
									// remaining locations from being processed.
									item.Errors.Add(new WeltaFen.Objects.Error("Import Error", ex.ToString()));
									if (!locationFailed)
										FailCompany.Products.Add(item);
									locationFailed = true;
								}
							}
						}
						else if (stockItem.IsNew)
						{
							//just attach the default warehouse
							Warehouse warehouse = StockHelper.GetDefaultWarehouse();
							stockItem.AddWarehouse(warehouse);
						}

						if (locationFailed)
							continue;

						// The Ex20934Exception allowance stays in place across every save for this
						// item and is removed only after the final save.
						Application.AllowableWarnings.Add(stockItem, typeof(Ex20934Exception));

						// The first save commits core fields, warehouses and bins, so the item
						// exists in Sage before custom fields and the deferred price are applied.
						using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
						{
							stockItem.Update();
							trans.Commit();
						}

						GeneralHelper.SetFields(stockItem, item.CustomFields, log);                        

						// For a new item, the allowance is moved from the old instance to the
						// reloaded one so that it covers the object saved next; the reload also
						// provides the price row that did not exist before the first save.
						if (!defaultPriceAdded)
						{
							Application.AllowableWarnings.Delete(stockItem, typeof(Ex20934Exception));
							stockItem = StockHelper.GetStockItem(stockItem.Code);
							Application.AllowableWarnings.Add(stockItem, typeof(Ex20934Exception));
							SetSalePrice(stockItem.StockItemPrices.First, item.SalePrice);
							using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
							{
								stockItem.Update();
								trans.Commit();
							}					
						}

						// The record's nominal code is matched by Reference and, when found, added
						// to the item's nominal codes.
						NominalCodes nominalCodes = NominalCodesFactory.Factory.CreateNew();
						nominalCodes.Query.Filters.Clear();
						nominalCodes.Query.Filters.Add(new Filter("Reference", item.NominalCode));
						nominalCodes.Query.Find();

						if (nominalCodes.First != null)
						{
							stockItem.NominalCodes.Add(nominalCodes.First);
						}

						// Each default nominal is set only when its code is non-blank, the same
						// condition under which PreValidateStockItem checked that it exists.
						if (item.StockNominal != null && !string.IsNullOrWhiteSpace(item.StockNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Stock, item.StockNominal);
						}

						if (item.RevenueNominal != null && !string.IsNullOrWhiteSpace(item.RevenueNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Revenue, item.RevenueNominal);
						}

						if (item.AccruedReceiptsNominal != null && !string.IsNullOrWhiteSpace(item.AccruedReceiptsNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.AccruedReceipts, item.AccruedReceiptsNominal);
						}

						if (item.IssuesNominal != null && !string.IsNullOrWhiteSpace(item.IssuesNominal.Code))
						{
							StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Issues, item.IssuesNominal);
						}

						StockHelper.AddProductSuppliers(stockItem, item, Company.MMSApp, log);

						if (item.FulfilmentMethod.HasValue)
						{
							stockItem.SOPOrderFulfilmentMethod = StockHelper.GetSageFulfilmentType(item.FulfilmentMethod.Value);
						}

						if (!string.IsNullOrEmpty(item.CommodityCode))
						{
							stockItem.CommodityCode = item.CommodityCode;
						}

						StockHelper.SetSearchCategoryValueOnProduct(Company.MMSApp, item.SearchCategories, stockItem);

						// The final save commits the nominals, suppliers, fulfilment method,
						// commodity code and search categories set since the last save.
						using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
						{
							stockItem.Update();
							trans.Commit();
						}
                        
						Application.AllowableWarnings.Delete(stockItem, typeof(Ex20934Exception));

						// Reached only when every step for this record completed without throwing.
						SuccessCompany.Products.Add(item);
					}
					catch (Exception ex)
					{
						// Any exception fails only the current record; the loop moves on to the
						// next product.
						LogError(item, ex);
						FailCompany.Products.Add(item);
					}
					// count++ passes its old value, so with 3 products the updates are 0, 33 and
					// 67.
					progress.Update(Convert.ToInt32((count++ / totalCount) * 100));
				}

				OutCount = SuccessCompany.Products.Count;
				ErrorCount = FailCompany.Products.Count;
				LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				// Reached only for failures outside the per-record handling, such as reading the
				// product count, and marks the whole run as failed.
				log.Error(ex);

				LastResult = ResultCode.Fail;
			}
		}

		/// <summary>
		/// Runs every check rather than stopping at the first, so all problems with a record are
		/// logged in one pass; the result is false if any check failed.
		/// </summary>
		private bool PreValidateStockItem(Product item, bool isNew)
		{
			bool isValid = true;

			// Errors is created here because the location handling later adds to item.Errors
			// without a null check.
			if (item.Errors == null)
			{
				item.Errors = new ErrorCollection();
			}

			if (isNew)
			{
				// A name is required only when the item will be created; updates may leave the
				// name unchanged.
				if (string.IsNullOrEmpty(item.Name))
				{
					LogError(item, "New records must have a name", "Import Error");
					isValid = false;
				}
			}

			// A record with no item type passes; only an explicit type outside the three listed is
			// rejected.
			if (item.ItemType.HasValue
				&& (item.ItemType != ItemType.Stock)
				&& (item.ItemType != ItemType.NonStock)
				&& (item.ItemType != ItemType.Miscellaneous))
			{
				LogError(item, "The task only supports creating items of type 'Stock', 'NonStock' and 'Miscellaneous'", "Import Error");
				isValid = false;
			}

			// Checks that the tax code exists using the same Code filter that the import applies
			// later.
			if (item.TaxCode.HasValue)
			{
				TaxCodes taxCodes = TaxCodesFactory.Factory.CreateNew(); ;

				taxCodes.Query.Filters.Clear();
				taxCodes.Query.Filters.Add(new Filter("Code", item.TaxCode.ToString()));
				taxCodes.Query.Find();

				if (taxCodes.First == null)
				{
					LogError(item, string.Format("The tax code {0} does not exist in Sage", item.TaxCode), "Import Error");
					isValid = false;
				}
			}

			if (!string.IsNullOrEmpty(item.NominalCode))
			{
				// Check the nominal code is fine
				NominalCodes nominalCodes = NominalCodesFactory.Factory.CreateNew();
				nominalCodes.Query.Filters.Clear();
				nominalCodes.Query.Filters.Add(new Filter("Reference", item.NominalCode));
				nominalCodes.Query.Find();

				if (nominalCodes.First == null)
				{
					LogError(item, string.Format("The nominal code {0} does not exist in Sage", item.NominalCode), "Import Error");
					isValid = false;
				}
			}

			// All four default nominals are checked independently, so each bad specification gets
			// its own error.
			if (!ValidateNominalSpecification(item, item.StockNominal, "Stock"))
			{
				isValid = false;
			}
			if (!ValidateNominalSpecification(item, item.RevenueNominal, "Revenue"))
			{
				isValid = false;
			}
			if (!ValidateNominalSpecification(item, item.AccruedReceiptsNominal, "Accrued Receipts"))
			{
				isValid = false;
			}
			if (!ValidateNominalSpecification(item, item.IssuesNominal, "Issues"))
			{
				isValid = false;
			}

			if (item.StockNominal != null && !string.IsNullOrWhiteSpace(item.StockNominal.Code))
			{
				NominalSpecification stockSpecification =
					GeneralHelper.GetNominalSpecification(Company.MMSApp, item.StockNominal.Code, item.StockNominal.CostCentre, item.StockNominal.Department);
				if (stockSpecification == null)
				{
					LogError(item, string.Format("The nominal code {0} does not exist in Sage", item.NominalCode), "Import Error");
				}
			}

			return isValid;
		}


	    /// <summary>
	    /// A null or blank specification passes. Otherwise the code, cost centre and department
	    /// must resolve together, or an error such as "4000/CC1/SALES provided for the Stock
	    /// default" is logged.
	    /// </summary>
	    private bool ValidateNominalSpecification(Product product, ReportingCategory nominalSpecification, string nominalUsage)
	    {
		    bool isValid = true;
		    if (nominalSpecification != null && !string.IsNullOrWhiteSpace(nominalSpecification.Code))
		    {
			    NominalSpecification sageNominalSpecification =
				    GeneralHelper.GetNominalSpecification(Company.MMSApp, nominalSpecification.Code, nominalSpecification.CostCentre, nominalSpecification.Department);
			    if (sageNominalSpecification == null)
			    {
					isValid = false;
				    LogError(product, string.Format("The nominal specification {0}/{1}/{2} provided for the {3} default does not exist in Sage",
						  nominalSpecification.Code, nominalSpecification.CostCentre, nominalSpecification.Department, nominalUsage), "Import Error");
				}
		    }
		    return isValid;
	    }

	    /// <summary>
	    /// A null price keeps the existing price. The result is rounded to five decimal places with
	    /// midpoint-to-even rounding, so 12.3456789 becomes 12.34568. The free-of-charge allowance
	    /// is held only for the assignment.
	    /// </summary>
	    private void SetSalePrice(StockItemPrice stockItemPrice, double? price)
		{
			Application.AllowableWarnings.Add(stockItemPrice, typeof(PriceStructureStockItemFreeOfChargeException));
			stockItemPrice.Price = Math.Round(price.HasValue ? (decimal)price.Value : stockItemPrice.Price, 5);
			Application.AllowableWarnings.Delete(stockItemPrice, typeof(PriceStructureStockItemFreeOfChargeException));
		}

		/// <summary>
		/// A null description leaves both the description and the flag alone. An empty one is
		/// written and forces UseDescriptionOnDocs off. Any other text copies the description and
		/// the record's flag.
		/// </summary>
		private static void SetDescriptionAndFlag(Product item, StockItem stockItem)
		{
			if (!string.Equals(item.Description, null))
			{
				if (string.Equals(item.Description, string.Empty))
				{
					// this cannot be cleared once it has been set, so disable UseDescriptionOnDocs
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
		/// Log messages prefer the SKU, then the name, and fall back to the base identifier when
		/// both are empty.
		/// </summary>
		protected override string GetFriendlyRecordIdentifier(Product record)
		{
			if (!string.IsNullOrEmpty(record.Sku))
			{
				return $"product with SKU '{record.Sku}'";
			}
			else if (!string.IsNullOrEmpty(record.Name))
			{
				return $"product with name '{record.Name}'";
			}
			else
			{
				return base.GetFriendlyRecordIdentifier(record);
			}
		}
	}
}
