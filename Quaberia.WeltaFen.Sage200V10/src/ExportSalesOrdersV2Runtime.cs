/*
 * Converts Sage 200 sales document headers and their lines into WeltaFen SalesOrder objects for an
 * export task. Initialise reads the segmented-address setting and registers custom field tables.
 * GetCollection, GetNewFilters and GetModifiedFilters give the base task the source collection and
 * OpLock-based filters. ProcessRecord then maps each document. It skips temporary numbers,
 * invoices, credit notes and, in added-only mode, records already known to Truth. For the rest it
 * builds the header, the addresses, the analysis codes and one Item per line through
 * ProcessItemLine. OpLock values from headers, lines, delivery addresses and traceability records
 * are passed to UpdateWorkingOpLock as they are read, and _analysisCodeNames is filled lazily and
 * then reused by every later record.
 */
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.Stock;
using WeltaFen.Objects;
using Sage.ObjectStore;
using static Quaberia.Core.RunTime;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Helpers;
using Sage.Accounting.SOP;
using Quaberia.Database.SqlBuilder.Enums;
using LogicOperatorEnum = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum;
using Quaberia.Database.SqlBuilder.Objects;
using WeltaFen.Sage200V10.Helpers;
using Where = Quaberia.Database.SqlBuilder.Objects.Where;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;
using Sage.Common.Data;

namespace WeltaFen.Sage200V10
{
	/// <summary>
	/// Export runtime that reads PersistentSOPOrderReturn records and emits SalesOrder objects. The
	/// overrides below supply the collection, the key property, the new and modified filters, the
	/// element name and the per-record mapping to the base task.
	/// </summary>
	public class ExportSalesOrdersV2Runtime : BaseSdkExportTaskRuntime<Sage.Accounting.PersistentSOPOrderReturn, WeltaFen.Objects.SalesOrder>
	{
        /// <summary>
        /// Map from analysis code number (1 to 20, as used by the two analysis code methods) to its
        /// name. It stays null until a fetch in ProcessRecord succeeds, so a failed fetch is
        /// retried on the next record that reaches that step.
        /// </summary>
        private Dictionary<int, string> _analysisCodeNames = null;
        private bool _segmentedAddresses;

        /// <summary>
        /// When true, GetModifiedFilters joins the allocation and traceability tables into the
        /// query, and ProcessItemLine builds Batches for traceable stock items.
        /// </summary>
        public bool IncludeBatchSerialItemInformation { get; set; }

		protected override void Initialise()
		{
			// Read once per run; every address built afterwards depends on this flag.
			_segmentedAddresses = Sage.Accounting.SystemManager.SystemSettingFactory.Factory.Fetch().UseSegmentedAddress;
            // Tables whose custom fields are attached to each exported line Item.
            this.RegisterConnectObjectCustomFieldTables<WeltaFen.Objects.Item>(new string[]{"SOPOrderReturnLine", "StockItem", "Warehouse", "StockItemType", "SOPStandardItemLink", "SYSTaxRate"});
            // Tables whose custom fields are attached to the order header object.
            this.RegisterConnectObjectCustomFieldTables<WeltaFen.Objects.SalesOrder>(new string[]{"SOPOrderReturn", "SOPOrderReturnType", "SLCustomerAccount", "PLSupplierLocation"});
        }

		/// <summary>
		/// Returns a new, unfiltered document collection. The filter methods receive this same
		/// collection, and GetModifiedFilters adds its joins to its Query.
		/// </summary>
		internal override Sage.ObjectStore.PersistentObjectCollection GetCollection()
		{
			Sage.Accounting.PersistentSOPOrderReturns sopOrderReturns;
      
			sopOrderReturns = new Sage.Accounting.PersistentSOPOrderReturns();

			return sopOrderReturns;
		}

		internal override string GetKeyFilterProperty()
		{
			return "SOPOrderReturn";
		}

        /// <summary>
        /// A document counts as new only when its header OpLock exceeds the task's stored value.
        /// Changes to lines or addresses are not considered here, unlike in GetModifiedFilters.
        /// </summary>
        internal override List<WhereClause> GetNewFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            var clauses = new List<WhereClause>();

            var whereClause = new WhereClause()
            {
                Where =
                {
                    new Where
                    {
                        FieldName = "SOPOrderReturn.OpLock",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = GetTaskOpLockValueForQuery()
                    }
                }
            };

            clauses.Add(whereClause);

            return clauses;
        }

        /// <summary>
        /// Treats a document as modified when its header, any line, any delivery address or,
        /// optionally, any allocation or batch record has an OpLock above the task value. Example:
        /// the header is unchanged but one line was edited after the stored OpLock, so
        /// SOPOrderReturnLine.OpLock is greater and the document is selected.
        /// </summary>
        internal override List<WhereClause> GetModifiedFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            var clauses = new List<WhereClause>();
            // Fetched once so that every OR branch compares against the same value.
            var opLockValue = GetTaskOpLockValueForQuery();

            // Left joins keep documents that have no lines or no delivery address as candidates.
            // The joins must be in place because the where clause below refers to these tables'
            // OpLock columns.
            collection.Query.Joins.Add(new Sage.ObjectStore.Join("SOPOrderReturn",
                "SOPOrderReturnLine", "SOPOrderReturnID", "SOPOrderReturnID")
            {
                Type = Sage.Common.Data.JoinType.Left
            });

            collection.Query.Joins.Add(new Sage.ObjectStore.Join("SOPOrderReturn",
            "SOPDocDelAddress", "SOPOrderReturnID", "SOPOrderReturnID")
            {
                Type = Sage.Common.Data.JoinType.Left
            });

            // Join chain: line to allocation line, then the allocation balance (AllocationID
            // matched to AllocationBalanceID), bin item, traceable item and batch attribute. The
            // bin item and item joins only serve to reach the attribute table.
            if (IncludeBatchSerialItemInformation)
            {
                collection.Query.Joins.Add(new Sage.ObjectStore.Join("SOPOrderReturnLine",
                    "SOPAllocationLine", "SOPOrderReturnLineID", "SOPOrderReturnLineID")
                {
                    Type = Sage.Common.Data.JoinType.Left
                });
                
                collection.Query.Joins.Add(new Sage.ObjectStore.Join("SOPAllocationLine",
                    "TraceableAllocationBal", "AllocationID", "AllocationBalanceID")
                {
                    Type = Sage.Common.Data.JoinType.Left
                });

                collection.Query.Joins.Add(new Sage.ObjectStore.Join("TraceableAllocationBal",
                    "TraceableBinItem", "TraceableBinItemID", "TraceableBinItemID")
                {
                    Type = Sage.Common.Data.JoinType.Left
                });

                collection.Query.Joins.Add(new Sage.ObjectStore.Join("TraceableBinItem",
                    "TraceableItem", "TraceableItemID", "TraceableItemID")
                {
                    Type = Sage.Common.Data.JoinType.Left
                });

                collection.Query.Joins.Add(new Sage.ObjectStore.Join("TraceableItem",
                    "STKTraceItemBatchAttribute", "TraceableItemID", "TraceableItemID")
                {
                    Type = Sage.Common.Data.JoinType.Left
                });
            }

            // A single Where on the header OpLock carries every other table's test as an OR
            // sub-clause, so any one match selects the row.
            var whereClause = new WhereClause();

            var where = new Where
            {
                FieldName = "SOPOrderReturn.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLockValue
            };

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "SOPOrderReturnLine.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLockValue
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "SOPDocDelAddress.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLockValue
            });

            // These sub-clauses refer to tables that are joined only under the same flag, so the
            // two conditions must stay in step.
            if (IncludeBatchSerialItemInformation)
            {
                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "SOPAllocationLine.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "TraceableAllocationBal.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "STKTraceItemBatchAttribute.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });
            }
            // The combined condition goes into one WhereClause, which is returned as the only item
            // in the list.
            whereClause.Where.Add(where);
            clauses.Add(whereClause);

            return clauses;

        }

		internal override string GetElementName()
		{
			return "SalesOrders";
		}

		/// <summary>
		/// Maps one document or returns null to skip it. Every skip still passes the header OpLock
		/// to UpdateWorkingOpLock. A mapped order is recorded in Truth when it is new, and the
		/// OpLock and created date are passed on only after the whole build succeeds.
		/// </summary>
		internal override WeltaFen.Objects.SalesOrder ProcessRecord(Sage.Accounting.PersistentSOPOrderReturn sopOrderReturn)
		{
			WeltaFen.Objects.SalesOrder order;
			string uniqueId;
			string salesOrderNumber;
			SalesOrderType orderType;
			bool recordExists;

			// The Sage primary key, as a string, becomes UniqueId and is used to fetch the full
			// document for analysis names.
			uniqueId = sopOrderReturn.PrimaryKey.Value.ToString();
			salesOrderNumber = sopOrderReturn.DocumentNo;
            // Any type name other than the three listed, including Invoice and Credit Note, falls
            // to Order. Those two are then dropped by the check below.
            switch (sopOrderReturn.DocumentType.SOPOrderReturnTypeName)
		    {
		        case "Sales Return":
		            orderType = SalesOrderType.Return;
		            break;
                case "Quotation":
                    orderType = SalesOrderType.SopQuote;
		            break;
                case "Pro Forma Invoice":
                    orderType = SalesOrderType.SopProforma;
		            break;
		        default:
		            orderType = SalesOrderType.Order;
		            break;
		    }

			// Documents still carrying a temporary number are skipped, but their OpLock is still
			// passed on.
			if (Sage.Accounting.Common.TemporaryDocumentNumberManager.IsTemporaryDocumentNumber(salesOrderNumber))
			{
				UpdateWorkingOpLock(sopOrderReturn.OpLock);
				return null;
			}

			// Invoices and credit notes are never exported by this runtime.
			if (sopOrderReturn.DocumentType.SOPOrderReturnTypeName == "Invoice" || sopOrderReturn.DocumentType.SOPOrderReturnTypeName == "Credit Note")
			{
				UpdateWorkingOpLock(sopOrderReturn.OpLock);
				return null;
			}

            // Checks first with the type name and then with a null type, so that records stored
            // without a type also count as existing.
            recordExists = Truth.RecordExistsWithInternalId(new WeltaFen.Objects.SalesOrder(), salesOrderNumber, orderType.ToString(), this.Parent.Id) || Truth.RecordExistsWithInternalId(new WeltaFen.Objects.SalesOrder(), salesOrderNumber, null, this.Parent.Id);
            // In added-only mode a document already known to Truth is skipped and not re-exported.
            if (this.ExportSettings.ExportType == ExportTypeEnum.Added)
            {
                if (recordExists)
                {
                    UpdateWorkingOpLock(sopOrderReturn.OpLock);
                    return null;
                }
            }

            // Lazy load: the first document that gets this far is fetched through the helper that
            // matches its type, and its analysis code names are cached for all later documents.
            if (_analysisCodeNames == null)
            {
                SOPOrderReturn order_sage;

                switch (orderType)
                {
                    case SalesOrderType.SopQuote:
                        order_sage = SalesOrderHelper.FetchSalesQuote(uniqueId, "SOPOrderReturn");
                        break;
                    case SalesOrderType.SopProforma:
                        order_sage = SalesOrderHelper.FetchSalesProforma(uniqueId, "SOPOrderReturn");
                        break;
                    case SalesOrderType.Return:
                        order_sage = SalesOrderHelper.FetchSalesReturn(uniqueId, "SOPOrderReturn");
                        break;
                    default:
                        order_sage = SalesOrderHelper.FetchSalesOrder(uniqueId, "SOPOrderReturn");
                        break;
                }

                // If the fetch returns null the map stays null and the fetch is tried again on the
                // next record.
                if (order_sage != null)
                    _analysisCodeNames = GeneralHelper.GetAnalysisCodeNameMappings(order_sage);
            }

            // Logged once for each order processed while the map is unavailable.
            if (_analysisCodeNames == null)
            {
                Parent.Log.Warning("Failed to retrieve the analysis code mapping from Sage. Analysis codes will not be output for order " + salesOrderNumber + ".");
            }

			// Decimal Sage values are cast to double. Status parses the document status key text
			// into DocumentStatusEnum; a numeric string such as "2" parses to the enum member
			// whose value is 2.
			order = new WeltaFen.Objects.SalesOrder()
				{
					UniqueId = uniqueId,
					AccountReference = sopOrderReturn.Customer.CustomerAccountNumber,
					SalesOrderNumber = salesOrderNumber,
					SalesOrderType = orderType,
					DefaultWarehouse = sopOrderReturn.Warehouse.Name,
                    ForeignRate = (double)sopOrderReturn.ExchangeRate,
					SalesOrderDate = sopOrderReturn.DocumentDate,
                    RequestedDeliveryDate = sopOrderReturn.RequestedDeliveryDate,
                    PromisedDeliveryDate = sopOrderReturn.PromisedDeliveryDate,
					Priority = sopOrderReturn.Priority,
					CustomerOrderNumber = sopOrderReturn.CustomerDocumentNo,
                    VatInclusive = sopOrderReturn.ArePricesTaxInclusive,
                    TakenBy = sopOrderReturn.DocumentCreatedBy,
					Currency = sopOrderReturn.Currency.SYSCurrencyISOCode.Code,
					SettlementDiscount = (double)sopOrderReturn.SettlementDiscPercent,
					SettlementDays = sopOrderReturn.SettlementDiscountDays,
					NetValueDiscountPercent = (double)sopOrderReturn.DocumentDiscountPercent,
                    Status = SalesOrderHelper.GetQuaberiaStatus((DocumentStatusEnum)Enum.Parse(typeof(DocumentStatusEnum), sopOrderReturn.DocumentStatus.PrimaryKey.Value.ToString())).ToString()
				};

            // For pro forma invoices the document number also becomes the ProformaNumber.
            if (order.SalesOrderType == SalesOrderType.SopProforma)
            {
                order.ProformaNumber = order.SalesOrderNumber;
            }

            // The external id is looked up in the same order as the existence check: first typed,
            // then untyped when the typed lookup gives null or empty.
            if (recordExists)
            {
                order.Id = Truth.GetExternalId(order, order.SalesOrderNumber, orderType.ToString(), this.Parent.Id);
                if (string.IsNullOrEmpty(order.Id))
                {
                    order.Id = Truth.GetExternalId(order, order.SalesOrderNumber, null, this.Parent.Id);
                }
            }

			// Only the first despatch receipt supplies DespatchDate; orders without receipts leave
			// it unset.
			if (sopOrderReturn.SOPDespatchReceipts.Count > 0)
			{
				order.DespatchDate = sopOrderReturn.SOPDespatchReceipts.First.DespatchReceiptDate;
			}

            // Payment fields are filled only for payment-with-order documents.
            if (sopOrderReturn.PaymentWithOrder)
            {
                order.PaymentRef = sopOrderReturn.PaymentReference;
                order.PaymentAmount = (double)sopOrderReturn.PaymentValue;
            }

            // A cash account invoice address is used only when present and its key is not
            // DbKey.Null. Otherwise the customer's default address is built with the
            // segmented-address flag.
            if (sopOrderReturn.CashAcctInvoiceAddress != null && sopOrderReturn.CashAcctInvoiceAddress.CashAcctInvoiceAddress != DbKey.Null)
            {
                order.SalesOrderAddress = ProcessAddress(sopOrderReturn, sopOrderReturn.CashAcctInvoiceAddress);
            }
            else
            {
                order.SalesOrderAddress = ProcessDefaultAddress(sopOrderReturn.Customer, _segmentedAddresses);
            }

            // With UseInvoiceAddress, the delivery address is the same Contact instance as the
            // invoice address, so a change to one shows in the other.
            if (sopOrderReturn.UseInvoiceAddress)
			{
				order.SalesOrderDeliveryAddress = order.SalesOrderAddress;
			}
			else if (sopOrderReturn.SOPDocDelAddresss.First != null)
			{
				// Only the first delivery address is used. TaxNumber and GlobalTaxCode are set
				// only in this branch. When neither branch applies, the delivery address stays
				// unset.
				var deliveryAddress = sopOrderReturn.SOPDocDelAddresss.First;
				order.SalesOrderDeliveryAddress = ProcessAddress(sopOrderReturn, deliveryAddress);
				order.TaxNumber = deliveryAddress.TaxNo;
                order.GlobalTaxCode = (short?)deliveryAddress.TaxCode.Code;
			}

            order.AnalysisCodes = GetOrderAnalysisCodes(sopOrderReturn);

            // Each line is mapped in collection order by ProcessItemLine.
            if (sopOrderReturn.SOPOrderReturnLines.Count > 0)
            {
                foreach (Sage.Accounting.PersistentSOPOrderReturnLine sopOrderReturnLine in sopOrderReturn.SOPOrderReturnLines)
                {
                    order.SalesOrderItems.Add(ProcessItemLine(sopOrderReturn, sopOrderReturnLine));
                }
            }
            else
            {
                // A document with no lines is reported with the status that CompleteDelivered maps
                // to, replacing the status set above.
                order.Status = SalesOrderHelper.GetQuaberiaStatus(DocumentStatusEnum.CompleteDelivered).ToString();
            }

            AddCustomFieldCollectionToConnectObject(sopOrderReturn, order);

            // New orders are inserted into Truth only after the full object is built, so a failure
            // earlier leaves no record behind.
            if (!recordExists)
            {
                Truth.InsertRecord(order, salesOrderNumber, null, orderType.ToString(), this.Parent.Id, true);
            }

            // Runs only on the success path, after all nested OpLocks have been passed on.
            UpdateWorkingOpLock(sopOrderReturn.OpLock);
            UpdateWorkingCreatedDate(sopOrderReturn.DateTimeCreated);

            return order;
		}

		/// <summary>
		/// Builds a contact from a cash account invoice address. Only CountryName is set here, not
		/// the country code, and Company is the postal name.
		/// </summary>
		private Contact ProcessAddress(Sage.Accounting.PersistentSOPOrderReturn sopOrderReturn, Sage.Accounting.PersistentCashAcctInvoiceAddress address)
		{
			var rtnVal = new Contact
			{
				Company = address.PostalName,
				Address1 = address.AddressLine1,
				Address2 = address.AddressLine2,
				Address3 = address.AddressLine3,
				Address4 = address.AddressLine4,
				Town = address.City,
				County = address.County,
				Postcode = address.PostCode,
                CountryName = address.Country
			};

			// true marks an invoice contact, so phone and fax come from the customer record.
			this.ProcessContactDetails(rtnVal, sopOrderReturn, true);

			return rtnVal;
		}

		/// <summary>
		/// Builds a contact from a customer location. Company is the customer account name, and
		/// Country is empty when the location has no country code.
		/// </summary>
		private Contact ProcessAddress(Sage.Accounting.PersistentSOPOrderReturn sopOrderReturn, Sage.Accounting.PersistentSLCustomerLocation address)
		{
			var rtnVal = new Contact
			{
				Company = sopOrderReturn.Customer.CustomerAccountName,
				Address1 = address.AddressLine1,
				Address2 = address.AddressLine2,
				Address3 = address.AddressLine3,
				Address4 = address.AddressLine4,
				Town = address.City,
				County = address.County,
				Postcode = address.PostCode,
				Country = address.SYSCountryCode != null ? address.SYSCountryCode.Code : string.Empty,
				CountryName = address.Country
			};

			this.ProcessContactDetails(rtnVal, sopOrderReturn, true);

			return rtnVal;
		}

		/// <summary>
		/// Builds a contact from a delivery address, filling contact details as a delivery contact.
		/// </summary>
		private Contact ProcessAddress(Sage.Accounting.PersistentSOPOrderReturn sopOrderReturn, Sage.Accounting.PersistentSOPDocDelAddress address)
		{
			var rtnVal = new Contact
			{
				Company = address.PostalName,
				Address1 = address.AddressLine1,
				Address2 = address.AddressLine2,
				Address3 = address.AddressLine3,
				Address4 = address.AddressLine4,
				Town = address.City,
				County = address.County,
				Postcode = address.PostCode,
				Country = address.CountryCode != null ? address.CountryCode.Code : string.Empty,
				CountryName = address.Country
			};
            
			this.ProcessContactDetails(rtnVal, sopOrderReturn, false);
            // Passes the delivery address OpLock on, matching the SOPDocDelAddress test in
            // GetModifiedFilters.
            this.UpdateWorkingOpLock(address.OpLock);

			return rtnVal;
		}

		/// <summary>
		/// Finishes a contact built by one of the ProcessAddress overloads. It fixes the address
		/// layout, then copies contact name and email from the document's first delivery address,
		/// then telephone and fax from the customer (invoice) or the delivery address (delivery).
		/// </summary>
		private void ProcessContactDetails(Contact rtnVal, Sage.Accounting.PersistentSOPOrderReturn sopOrderReturn, bool isInvoiceContact)
		{
            if (!_segmentedAddresses)
            {
                rtnVal.Town = rtnVal.Address3;
                rtnVal.County = rtnVal.Address4;
                rtnVal.Address3 = string.Empty;
                rtnVal.Address4 = string.Empty;
            }

			// Contact name and email come from the delivery address even for invoice contacts.
			var deliveryAddress = sopOrderReturn.SOPDocDelAddresss.First;

			if (deliveryAddress != null)
			{
				rtnVal.ContactName = deliveryAddress.Contact;
				rtnVal.Email = deliveryAddress.EmailAddress;
			}

			// Invoice contacts get the customer's main numbers with country and area codes.
			// Delivery contacts get only the plain fax and telephone numbers from the delivery
			// address.
			if (isInvoiceContact)
			{
				rtnVal.FaxCountryCode = sopOrderReturn.Customer.MainFaxCountryCode;
				rtnVal.FaxAreaCode = sopOrderReturn.Customer.MainFaxAreaCode;
				rtnVal.Fax = sopOrderReturn.Customer.MainFaxSubscriberNumber;
				rtnVal.TelephoneCountryCode = sopOrderReturn.Customer.MainTelephoneCountryCode;
				rtnVal.TelephoneAreaCode = sopOrderReturn.Customer.MainTelephoneAreaCode;
				rtnVal.Telephone = sopOrderReturn.Customer.MainTelephoneSubscriberNumber;
			}
			else if (deliveryAddress != null)
			{
				rtnVal.Fax = deliveryAddress.FaxNo;
				rtnVal.Telephone = deliveryAddress.TelephoneNo;
			}

            // Called last, once ContactName and the other fields have been filled.
            rtnVal.SetCompany(rtnVal.Company, rtnVal.FullName);
		}

		/// <summary>
		/// Maps one document line to an Item. The stock record looked up by item code supplies the
		/// barcode, the name, the item type and the traceable type. Nested allocation, despatch and
		/// attribute OpLocks are passed on as they are read, and the line's own OpLock is passed
		/// last.
		/// </summary>
		private Item ProcessItemLine(Sage.Accounting.PersistentSOPOrderReturn sopOrderReturn, Sage.Accounting.PersistentSOPOrderReturnLine itemLine)
		{
			var stockItem = StockHelper.GetStockItem(itemLine.ItemCode);
			var item = new WeltaFen.Objects.Item
			{
				Sku = itemLine.ItemCode,
                Barcode = stockItem.Barcode,
				Name = stockItem.Name,
				Description = itemLine.ItemDescription,
				QtyOrdered = (double)itemLine.LineQuantity,
				QtyAllocated = (double)itemLine.AllocatedQuantity,
				QtyDespatched = (double)itemLine.DespatchReceiptQuantity,
				TaxCode = (int)itemLine.TaxCode.Code,
				TaxRate = (double)itemLine.TaxCode.TaxRate,
				UnitPrice = (double)itemLine.UnitSellingPrice,
				UnitDiscountAmount = (double)itemLine.UnitDiscountValue,
				UnitDiscountPercentage = (double)itemLine.UnitDiscountPercent,
                UnitCost = itemLine.CostPrice,
				NominalCode = itemLine.NominalAccountRef,
				CostCentre = itemLine.NominalCostCentre,
				Department = itemLine.NominalDepartment,
				Location = this.GetLocation(itemLine),
				Type = StockHelper.GetItemTypeFromLineTypeNameAndItemTypeName(itemLine.LineType.Name, stockItem.ItemType.ToString()),
				FulfilmentMethod = itemLine.SOPOrderFulfilmentMethod.SOPOrderFulfilmentMethodName,
				PromisedDeliveryDate = itemLine.PromisedDeliveryDate,
				RequestedDeliveryDate = itemLine.RequestedDeliveryDate,
				TotalNet = (double)itemLine.LineTotalValue,
				TotalTax = (double)itemLine.LineTaxValue
			};

            // For tax-inclusive documents the line total includes tax, so net is derived from it.
            // Example: total 120 with tax 20 gives TotalNet 100.
            if (sopOrderReturn.ArePricesTaxInclusive)
            {
                item.TotalNet = item.TotalNet - item.TotalTax;
            }

            // Comment lines carry their text in the description, which is copied to Text.
            if (item.Type == ItemType.CommentLine)
			{
				item.Text = item.Description;
			}

			// Display flags are filled only for comment and charge lines. The picking-list flag is
			// true for any option name other than "Do Not Show".
			if (item.Type == ItemType.CommentLine || item.Type == ItemType.ChargeLine)
			{
				item.ShowOnDocs = itemLine.ShowOnCustomerDocs;
				item.ShowOnPickingList = itemLine.ShowOnPickingListType.Name != "Do Not Show";
			}

            // A line may be linked to a project entry, which supplies the project code and the
            // project item.
            Sage.Accounting.PersistentPCProjectEntry projectEntry = this.GetProjectEntry(itemLine);
            if (projectEntry != null)
            {
                item.ProjectRef = projectEntry.ProjectCode;
                item.ProjectItem = projectEntry.ProjectItem.Code;
            }

			// Back-to-back lines report the number of the linked purchase document.
			if (itemLine.POPOrderReturnLine != null)
			{
				item.PurchaseOrderNumber = itemLine.POPOrderReturnLine.POPOrderReturn.DocumentNo;
			}

            // Batches are built only when the flag is set and the stock item is batch or serial
            // traceable. They come from two sources: allocations give allocated and despatched
            // quantities from each allocation balance, and despatch receipt lines give the
            // despatched quantity with zero allocated.
            if (IncludeBatchSerialItemInformation && stockItem.TraceableType != Sage.Accounting.Stock.TraceableTypeEnum.None)
            {
                item.Batches = new Batches();

                foreach (Sage.Accounting.PersistentSOPAllocationLine alloc in itemLine.SOPAllocationLines)
                {
                    UpdateWorkingOpLock(alloc.OpLock);
                    foreach (Sage.Accounting.PersistentTraceableAllocationBal bal in alloc.Allocation.TraceableAllocationBals)
                    {
                        UpdateWorkingOpLock(bal.OpLock);
                        var batch = new Batch
                        {
                            Warehouse = bal.TraceableBinItem.WarehouseName,
                            Bin = bal.TraceableBinItem.BinName,
                            IdentificationNo = bal.TraceableBinItem.TraceableItem.IdentificationNo,
                            QuantityAllocated = bal.AllocatedQuantity,
                            QuantityDespatched = bal.DespatchedQuantity,
                            Type = stockItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Serial ? WeltaFen.Objects.TraceableTypeEnum.Serial : WeltaFen.Objects.TraceableTypeEnum.Batch
                        };

                        // Each batch attribute of the traceable item is added under its own key,
                        // title and value.
                        foreach (Sage.Accounting.PersistentSTKTraceItemBatchAttribute attribute in bal.TraceableBinItem.TraceableItem.STKTraceItemBatchAttributes)
                        {
                            UpdateWorkingOpLock(attribute.OpLock);
                            batch.Attributes.Add(new WeltaFen.Objects.Attribute
                                                            {
                                                                UniqueId = attribute.STKTraceItemBatchAttribute.ToString(),
                                                                Name = attribute.Title,
                                                                Value = attribute.Value
                                                            });
                        }

                        item.Batches.BatchCollection.Add(batch);
                    }
                }

                // Despatched traces come as separate Batch entries, so the same identification
                // number can appear twice, once from an allocation and once from a despatch.
                foreach (Sage.Accounting.PersistentSOPDespatchReceiptLine despatchLine in itemLine.SOPDespatchReceiptLines)
                {
                    UpdateWorkingOpLock(despatchLine.OpLock);
                    foreach (Sage.Accounting.PersistentTraceSOPDespRcptLine trace in despatchLine.TraceSOPDespRcptLines)
                    {
                        UpdateWorkingOpLock(trace.OpLock);
                        var batch = new Batch
                        {
                            Warehouse = trace.TraceableBinItem.WarehouseName,
                            Bin = trace.TraceableBinItem.BinName,
                            IdentificationNo = trace.TraceableBinItem.TraceableItem.IdentificationNo,
                            QuantityAllocated = decimal.Zero,
                            QuantityDespatched = trace.Quantity,
                            Type = stockItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Serial ? WeltaFen.Objects.TraceableTypeEnum.Serial : WeltaFen.Objects.TraceableTypeEnum.Batch
                        };

                        foreach (Sage.Accounting.PersistentSTKTraceItemBatchAttribute attribute in trace.TraceableBinItem.TraceableItem.STKTraceItemBatchAttributes)
                        {
                            UpdateWorkingOpLock(attribute.OpLock);
                            batch.Attributes.Add(new WeltaFen.Objects.Attribute
                                                            {
                                                                UniqueId = attribute.STKTraceItemBatchAttribute.ToString(),
                                                                Name = attribute.Title,
                                                                Value = attribute.Value
                                                            });
                        }

                        item.Batches.BatchCollection.Add(batch);
                    }
                }
            }

            // The item is passed by reference, so ReadExternalIdFromTruth may update it or replace
            // it.
            this.ReadExternalIdFromTruth(ref item);

			// Uses the same cached name map as the header. The map may be null when the fetch in
			// ProcessRecord failed.
			item.AnalysisCodes = GetItemAnalysisCodes(itemLine);

            AddCustomFieldCollectionToConnectObject(itemLine, item);

            UpdateWorkingOpLock(itemLine.OpLock);
			return item;
		}

		/// <summary>
		/// Returns the warehouse name through the line's standard item link, or an empty string
		/// when the line has no link or no warehouse item.
		/// </summary>
		private string GetLocation(Sage.Accounting.PersistentSOPOrderReturnLine itemLine)
		{
			if (itemLine.SOPStandardItemLink != null && itemLine.SOPStandardItemLink.WarehouseItem != null)
			{
				return itemLine.SOPStandardItemLink.WarehouseItem.Warehouse.Name;
			}

			return string.Empty;
		}

		/// <summary>
		/// Queries project entries whose SourceEntry is this line's key and whose SYSModule is 7,
		/// and returns the first match or null. Clearing the filters first leaves only these two
		/// conditions on the query.
		/// </summary>
		private Sage.Accounting.PersistentPCProjectEntry GetProjectEntry(Sage.Accounting.PersistentSOPOrderReturnLine itemLine)
		{
			var projectEntries = new Sage.Accounting.PersistentPCProjectEntries();
			projectEntries.Query.Filters.Clear();
			projectEntries.Query.Filters.Add(new Filter("SourceEntry", itemLine.PrimaryKey.Value));
			projectEntries.Query.Filters.Add(new Filter("SYSModule", 7));
			projectEntries.Query.Find();
			return projectEntries.First;
		}

        /// <summary>
        /// Adds header analysis codes 1 to 20, each tagged with its number so that GeneralHelper
        /// can look up the name in _analysisCodeNames.
        /// </summary>
        private AnalysisCodeCollection GetOrderAnalysisCodes(Sage.Accounting.PersistentSOPOrderReturn sopOrderReturn)
        {
            var analysisCodes = new AnalysisCodeCollection();

            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 1, sopOrderReturn.AnalysisCode1);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 2, sopOrderReturn.AnalysisCode2);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 3, sopOrderReturn.AnalysisCode3);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 4, sopOrderReturn.AnalysisCode4);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 5, sopOrderReturn.AnalysisCode5);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 6, sopOrderReturn.AnalysisCode6);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 7, sopOrderReturn.AnalysisCode7);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 8, sopOrderReturn.AnalysisCode8);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 9, sopOrderReturn.AnalysisCode9);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 10, sopOrderReturn.AnalysisCode10);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 11, sopOrderReturn.AnalysisCode11);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 12, sopOrderReturn.AnalysisCode12);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 13, sopOrderReturn.AnalysisCode13);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 14, sopOrderReturn.AnalysisCode14);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 15, sopOrderReturn.AnalysisCode15);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 16, sopOrderReturn.AnalysisCode16);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 17, sopOrderReturn.AnalysisCode17);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 18, sopOrderReturn.AnalysisCode18);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 19, sopOrderReturn.AnalysisCode19);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 20, sopOrderReturn.AnalysisCode20);

			return analysisCodes;
        }

        /// <summary>
        /// Same numbering as the header codes, read from the line's twenty analysis code fields.
        /// </summary>
        private AnalysisCodeCollection GetItemAnalysisCodes(Sage.Accounting.PersistentSOPOrderReturnLine itemLine)
        {
            var analysisCodes = new AnalysisCodeCollection();

            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 1, itemLine.AnalysisCode1);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 2, itemLine.AnalysisCode2);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 3, itemLine.AnalysisCode3);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 4, itemLine.AnalysisCode4);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 5, itemLine.AnalysisCode5);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 6, itemLine.AnalysisCode6);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 7, itemLine.AnalysisCode7);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 8, itemLine.AnalysisCode8);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 9, itemLine.AnalysisCode9);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 10, itemLine.AnalysisCode10);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 11, itemLine.AnalysisCode11);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 12, itemLine.AnalysisCode12);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 13, itemLine.AnalysisCode13);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 14, itemLine.AnalysisCode14);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 15, itemLine.AnalysisCode15);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 16, itemLine.AnalysisCode16);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 17, itemLine.AnalysisCode17);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 18, itemLine.AnalysisCode18);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 19, itemLine.AnalysisCode19);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 20, itemLine.AnalysisCode20);

            return analysisCodes;
        }

        /// <summary>
        /// Logs a serialisation failure against the document number. The message says "order" for
        /// the Order type and "return" for every other type.
        /// </summary>
        protected override void CustomProcessSerializeError(SalesOrder record, Exception exception)
        {
            var errorMessage = string.Format("Sales {0} with number {1} could not be exported because it contains an invalid character",  record.SalesOrderType == SalesOrderType.Order ? "order" : "return", record.SalesOrderNumber);
            Parent.Log.Error(errorMessage);
        }

        
    }
}
