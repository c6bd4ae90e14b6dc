/*
 * Exports Sage 200 sales documents as SalesOrder objects, incrementally, by comparing each row's
 * OpLock with the task's last saved OpLock value. Initialise reads the segmented-address setting
 * and registers the tables whose custom fields are attached to orders and to lines. The base
 * runtime gets a query from GetCollection and from the filter methods, and passes each matching
 * document to ProcessRecord. ProcessRecord builds addresses through ProcessAddress and
 * ProcessContactDetails, and builds lines through ProcessItemLine. Skipped records and visited
 * child rows both report their OpLock through UpdateWorkingOpLock. The analysis-code name map is
 * shared by all records and is loaded from the first document that can be fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.Stock;
using Sage.Accounting.SystemManager;
using Sage.Common.Data;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Accounting = Sage.Accounting;
using Attribute = WeltaFen.Objects.Attribute;
using AnalysisCodeCollection = WeltaFen.Objects.AnalysisCodeCollection;
using Join = Sage.ObjectStore.Join;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Maps PersistentSOPOrderReturn rows to SalesOrder records, and records in Truth which
    /// documents have already been exported, so later runs can recognise them.
    /// </summary>
    public class ExportSalesOrdersV2Runtime : BaseSdkExportTaskRuntime<Accounting.PersistentSOPOrderReturn, SalesOrder>
    {
        private bool _segmentedAddresses = false;
        /// <summary>
        /// Stays null until a fetched document yields a mapping, so each record retries the fetch
        /// until one succeeds. The same map is then used for both order-level and line-level
        /// analysis codes.
        /// </summary>
        private Dictionary<int, string> _analysisCodeNames;

        /// <summary>
        /// When true, GetModifiedFilters joins the allocation and traceability tables, and
        /// ProcessItemLine emits batch and serial details for traceable stock items.
        /// </summary>
        public bool IncludeBatchSerialItemInformation { get; set; }

        /// <summary>
        /// Runs before any record is processed. Both the cached setting and the table registrations
        /// must be in place before ProcessRecord reads addresses or attaches custom fields.
        /// </summary>
        protected override void Initialise()
        {
            //find out of segmented addresses is in use.
            _segmentedAddresses = SystemSettingFactory.Factory.Fetch().UseSegmentedAddress;

            // These tables supply custom fields for each Item built from an order line. The next
            // call registers the tables used for the SalesOrder header.
            RegisterConnectObjectCustomFieldTables<Item>("SOPOrderReturnLine", "StockItem", "Warehouse", "StockItemType", "SOPStandardItemLink", "SYSTaxRate");
            RegisterConnectObjectCustomFieldTables<SalesOrder>("SOPOrderReturn", "SOPOrderReturnType", "SLCustomerAccount", "PLSupplierLocation");
        }

        /// <summary>
        /// A new, unfiltered collection each time, so the joins that GetModifiedFilters adds go
        /// onto a fresh query.
        /// </summary>
        internal override PersistentObjectCollection GetCollection()
        {
            return new Accounting.PersistentSOPOrderReturns();
        }

        internal override string GetKeyFilterProperty()
        {
            // Names the table whose key identifies each exported record.
            return "SOPOrderReturn";
        }

        /// <summary>
        /// Selects only documents whose header OpLock is above the task's stored value. No joins
        /// are added, so changes to lines or addresses alone are not detected here.
        /// </summary>
        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            var filters = new List<WhereClause>();
            var mainWhereClause = new WhereClause();

            mainWhereClause.Where.Add(new Where
            {
                FieldName = "SOPOrderReturn.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            filters.Add(mainWhereClause);

            return filters;
        }

        /// <summary>
        /// Selects a document when its header, or any joined child row, has an OpLock above the
        /// last value. For example, with a stored value of 500, a header at 480 and one line at
        /// 510, the document is still returned. The joins are left joins so that documents without
        /// lines or delivery addresses are not dropped.
        /// </summary>
        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            var filters = new List<WhereClause>();
            var lastOpLock = GetTaskOpLockValueForQuery();

            // The joins must be added before the where clause, because the sub-clauses below
            // reference these table names.
            collection.Query.Joins.Add(new Join("SOPOrderReturn", "SOPOrderReturnLine", "SOPOrderReturnID", "SOPOrderReturnID") { Type = JoinType.Left });
            collection.Query.Joins.Add(new Join("SOPOrderReturn", "SOPDocDelAddress", "SOPOrderReturnID", "SOPOrderReturnID") { Type = JoinType.Left });

            if (IncludeBatchSerialItemInformation)
            {
                // Follows a chain from order line to allocation line, traceable allocation
                // balance, bin item, traceable item and batch attribute, so that allocation and
                // batch edits can surface the parent document.
                collection.Query.Joins.Add(new Join("SOPOrderReturnLine", "SOPAllocationLine", "SOPOrderReturnLineID", "SOPOrderReturnLineID") { Type = JoinType.Left });
                collection.Query.Joins.Add(new Join("SOPAllocationLine", "TraceableAllocationBal", "AllocationID", "AllocationBalanceID") { Type = JoinType.Left });
                collection.Query.Joins.Add(new Join("TraceableAllocationBal", "TraceableBinItem", "TraceableBinItemID", "TraceableBinItemID") { Type = JoinType.Left });
                collection.Query.Joins.Add(new Join("TraceableBinItem", "TraceableItem", "TraceableItemID", "TraceableItemID") { Type = JoinType.Left });
                collection.Query.Joins.Add(new Join("TraceableItem", "STKTraceItemBatchAttribute", "TraceableItemID", "TraceableItemID") { Type = JoinType.Left });
            }

            var mainWhereClause = new WhereClause();
            var mainWhere = new Where
            {
                FieldName = "SOPOrderReturn.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = lastOpLock
            };
            // Each sub-clause is OR'd onto the header test, so a single changed child row is
            // enough to select the document.
            mainWhere.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.OrOperator,
                FieldName = "SOPOrderReturnLine.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = lastOpLock
            });
            mainWhere.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.OrOperator,
                FieldName = "SOPDocDelAddress.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = lastOpLock
            });
            // These conditions are added only together with their joins above, because otherwise
            // the query would reference tables it never joins.
            if (IncludeBatchSerialItemInformation)
            {
                mainWhere.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.OrOperator,
                    FieldName = "SOPAllocationLine.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = lastOpLock
                });
                mainWhere.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.OrOperator,
                    FieldName = "TraceableAllocationBal.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = lastOpLock
                });
                mainWhere.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.OrOperator,
                    FieldName = "STKTraceItemBatchAttribute.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = lastOpLock
                });
            }

            mainWhereClause.Where.Add(mainWhere);

            filters.Add(mainWhereClause);

            return filters;
        }

        internal override string GetElementName()
        {
            // Element name under which the exported collection is written.
            return "SalesOrders";
        }

        /// <summary>
        /// Returns null for documents that must not be exported, after moving the working OpLock
        /// past them. Otherwise it builds the full SalesOrder, inserts a Truth record on first
        /// export and advances the working OpLock and created date.
        /// </summary>
        internal override SalesOrder ProcessRecord(Accounting.PersistentSOPOrderReturn sopOrderReturn)
        {
            var retVal = default(SalesOrder);
            var id = sopOrderReturn.PrimaryKey.Value.ToString();
            var internalId = sopOrderReturn.DocumentNo;
            // Any document type name not matched below stays Order, including Invoice and Credit
            // Note, which are rejected a few lines later.
            var orderType = SalesOrderType.Order;

            switch (sopOrderReturn.DocumentType.SOPOrderReturnTypeName)
            {
                case "Sales Return":
                    orderType = SalesOrderType.Return;
                    break;

                case "Quotation":
                    orderType = SalesOrderType.SalesQuote;
                    break;

                case "Pro Forma Invoice":
                    orderType = SalesOrderType.ProformaInvoice;
                    break;

            }

            // Documents that still carry a temporary number are skipped, but their OpLock still
            // advances.
            if (TemporaryDocumentNumberManager.IsTemporaryDocumentNumber(internalId))
            {
                UpdateWorkingOpLock(sopOrderReturn.OpLock);
                return null;
            }

            // Must not process Invoices or Credit notes
            if (sopOrderReturn.DocumentType.SOPOrderReturnTypeName == "Invoice" || sopOrderReturn.DocumentType.SOPOrderReturnTypeName == "Credit Note")
            {
                UpdateWorkingOpLock(sopOrderReturn.OpLock);
                return null;
            }

            //check if we have exported this one before
            var hasOrder = Truth.RecordExistsWithInternalId(new SalesOrder(), internalId, orderType.ToString(), Parent.Id) || Truth.RecordExistsWithInternalId(new SalesOrder(), internalId, null, Parent.Id);

            // In AddNew mode, a document already known to Truth is skipped. In the other modes it
            // is rebuilt and keeps its stored external id.
            if (ExportSettings.ExportType == ExportTypeEnum.AddNew)
            {
                if (hasOrder)
                {
                    UpdateWorkingOpLock(sopOrderReturn.OpLock);
                    return null;
                }
            }

            // The fetch helper is chosen by document type, because each helper loads that kind of
            // document by the same id.
            if (_analysisCodeNames == null)
            {
                var order = default(Accounting.SOP.SOPOrderReturn);

                switch (orderType)
                {
                    case SalesOrderType.SalesQuote:
                        order = SalesOrderHelper.FetchSalesQuote(id, "SOPOrderReturn");
                        break;

                    case SalesOrderType.ProformaInvoice:
                        order = SalesOrderHelper.FetchSalesProforma(id, "SOPOrderReturn");
                        break;

                    case SalesOrderType.Return:
                        order = SalesOrderHelper.FetchSalesReturn(id, "SOPOrderReturn");
                        break;

                    default:
                        order = SalesOrderHelper.FetchSalesOrder(id, "SOPOrderReturn");
                        break;

                }

                // A null fetch result leaves the map null, and the next record tries again.
                if (order != null)
                {
                    _analysisCodeNames = GeneralHelper.GetAnalysisCodeNameMappings(order);
                }
            }

            // While the map is null, this warning is logged once for every record processed.
            if (_analysisCodeNames == null)
            {
                Parent.Log.Warning("Failed to retrieve the analysis code mapping from Sage. Analysis codes will not be output for order " + internalId + ".");
            }

            // Status comes from parsing the DocumentStatus primary key as an int and casting it to
            // DocumentStatusEnum; a key of 2 becomes (DocumentStatusEnum)2 before being mapped. A
            // key that is not numeric makes int.Parse throw.
            retVal = new SalesOrder()
            {
                UniqueId = id,
                AccountReference = sopOrderReturn.Customer.CustomerAccountNumber,
                SalesOrderNumber = internalId,
                SalesOrderType = orderType,
                DefaultWarehouse = sopOrderReturn.Warehouse.Name,
                ForeignRate = (double?)sopOrderReturn.ExchangeRate,
                SalesOrderDate = sopOrderReturn.DocumentDate,
                RequestedDeliveryDate = sopOrderReturn.RequestedDeliveryDate,
                PromisedDeliveryDate = sopOrderReturn.PromisedDeliveryDate,
                Priority = sopOrderReturn.Priority,
                CustomerOrderNumber = sopOrderReturn.CustomerDocumentNo,
                VatInclusive = sopOrderReturn.ArePricesTaxInclusive,
                TakenBy = sopOrderReturn.DocumentCreatedBy,
                Currency = sopOrderReturn.Currency.SYSCurrencyISOCode.Code,
                SettlementDiscount = (double?)sopOrderReturn.SettlementDiscPercent,
                SettlementDays = sopOrderReturn.SettlementDiscountDays,
                NetValueDiscountPercent = (double?)sopOrderReturn.DocumentDiscountPercent,
                Status = SalesOrderHelper.GetQuaberiaStatus((DocumentStatusEnum)int.Parse(sopOrderReturn.DocumentStatus.PrimaryKey.Value.ToString())).ToString()
            };

            // A pro forma's document number is also exposed as its ProformaNumber.
            if (retVal.SalesOrderType == SalesOrderType.ProformaInvoice)
            {
                retVal.ProformaNumber = retVal.SalesOrderNumber;
            }

            //get EID
            if (hasOrder)
            {
                // Mirrors the hasOrder check: the lookup first uses the type name, and falls back
                // to a null type only when that returns nothing.
                retVal.Id = Truth.GetExternalId(retVal, retVal.SalesOrderNumber, orderType.ToString(), Parent.Id);

                if (string.IsNullOrEmpty(retVal.Id))
                {
                    retVal.Id = Truth.GetExternalId(retVal, retVal.SalesOrderNumber, null, Parent.Id);
                }
            }
            
            // When there are several despatch receipts, only the first one in the collection
            // supplies the despatch date.
            if (sopOrderReturn.SOPDespatchReceipts.Count > 0)
            {
                retVal.DespatchDate = sopOrderReturn.SOPDespatchReceipts.First.DespatchReceiptDate;
            }

            // Payment reference and amount are set only for payment-with-order documents;
            // otherwise they stay unset.
            if (sopOrderReturn.PaymentWithOrder)
            {
                retVal.PaymentRef = sopOrderReturn.PaymentReference;
                retVal.PaymentAmount = (double?)sopOrderReturn.PaymentValue;
            }

            //invoice address
            if (sopOrderReturn.CashAcctInvoiceAddress != null && sopOrderReturn.CashAcctInvoiceAddress.CashAcctInvoiceAddress != DbKey.Null)
            {
                // A cash account invoice address is used only when it exists and has a non-null
                // key. Otherwise the customer's default address is built, using the
                // segmented-address setting.
                retVal.SalesOrderAddress = ProcessAddress(sopOrderReturn, sopOrderReturn.CashAcctInvoiceAddress);
            }
            else
            {
                retVal.SalesOrderAddress = ProcessDefaultAddress(sopOrderReturn.Customer, _segmentedAddresses);
            }

            // When neither branch below applies, the delivery address is left unset. TaxNumber and
            // GlobalTaxCode are set only from a real delivery address.
            if (sopOrderReturn.UseInvoiceAddress)
            {
                //same as invoice address so just copy it over.
                retVal.SalesOrderDeliveryAddress = retVal.SalesOrderAddress;

            }
            else if (sopOrderReturn.SOPDocDelAddresss.First != null)
            {
                //have a delivery address
                var deliveryAddress = sopOrderReturn.SOPDocDelAddresss.First;

                // This overload also advances the working OpLock from the delivery address, which
                // matches the delivery-address sub-clause in GetModifiedFilters.
                retVal.SalesOrderDeliveryAddress = ProcessAddress(sopOrderReturn, deliveryAddress);
                retVal.TaxNumber = deliveryAddress.TaxNo;
                // The tax code number is narrowed to short? for the output model.
                retVal.GlobalTaxCode = (short?)deliveryAddress.TaxCode.Code;
            }

            //order analysis codes
            retVal.AnalysisCodes = GetOrderAnalysisCodes(sopOrderReturn);

            //Details

            if (sopOrderReturn.SOPOrderReturnLines.Count > 0)
            {
                // Each line is mapped in collection order, and each call also advances the working
                // OpLock from that line.
                foreach (Accounting.PersistentSOPOrderReturnLine line in sopOrderReturn.SOPOrderReturnLines)
                {
                    retVal.SalesOrderItems.Add(ProcessItemLine(sopOrderReturn, line));
                }
            }
            else
            {
                // A document with no lines is exported as Cancelled, whatever status Sage holds
                // for it.
                retVal.Status = SalesOrderHelper.GetQuaberiaStatus(DocumentStatusEnum.Cancelled).ToString();
            }

            // Attaches custom fields from the header tables registered in Initialise.
            AddCustomFieldCollectionToConnectObject(sopOrderReturn, retVal);

            // The Truth insert happens only on first export, keyed by document number, type name
            // and parent id. It is what later makes hasOrder true.
            if (!hasOrder)
            {
                //the order has never been exported before, so lets save it now.
                Truth.InsertRecord(retVal, internalId, null, orderType.ToString(), Parent.Id, true);
            }

            // These run only for exported records. Skipped records update only the OpLock, not the
            // created date.
            UpdateWorkingOpLock(sopOrderReturn.OpLock);
            UpdateWorkingCreatedDate(sopOrderReturn.DateTimeCreated);

            return retVal;
        }

        /// <summary>
        /// Cash account invoice address: the company comes from the postal name, and only a country
        /// name is available, so Country is left unset.
        /// </summary>
        private Contact ProcessAddress(Accounting.PersistentSOPOrderReturn sopOrderReturn, Accounting.PersistentCashAcctInvoiceAddress address)
        {
            var retVal = new Contact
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

            // Passed true so that phone and fax come from the customer account.
            ProcessContactDetails(retVal, sopOrderReturn, true);

            return retVal;
        }

        /// <summary>
        /// Customer location address: the company comes from the customer account name, and the
        /// country code is empty when the location has no SYSCountryCode.
        /// </summary>
        private Contact ProcessAddress(Accounting.PersistentSOPOrderReturn sopOrderReturn, Accounting.PersistentSLCustomerLocation address)
        {
            var retVal = new Contact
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

            ProcessContactDetails(retVal, sopOrderReturn, true);

            return retVal;
        }

        /// <summary>
        /// Delivery address: the company comes from the postal name, and the country code is empty
        /// when none is set. Contact details are taken from the delivery record itself.
        /// </summary>
        private Contact ProcessAddress(Accounting.PersistentSOPOrderReturn sopOrderReturn, Accounting.PersistentSOPDocDelAddress address)
        {
            var retVal = new Contact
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

            ProcessContactDetails(retVal, sopOrderReturn, false);

            UpdateWorkingOpLock(address.OpLock);

            return retVal;
        }

        /// <summary>
        /// Normalises the address layout and fills in contact data. Without segmented addresses,
        /// Address3 "Leeds" and Address4 "Yorkshire" become Town "Leeds" and County "Yorkshire",
        /// and both address lines are cleared, which overwrites any City or County already copied.
        /// </summary>
        private void ProcessContactDetails(Contact rtnVal, Accounting.PersistentSOPOrderReturn sopOrderReturn, bool isInvoiceContact)
        {
            if (!_segmentedAddresses)
            {
                rtnVal.Town = rtnVal.Address3;
                rtnVal.County = rtnVal.Address4;

                rtnVal.Address3 = string.Empty;
                rtnVal.Address4 = string.Empty;
            }

            // Contact name and email always come from the document's first delivery address, even
            // when an invoice contact is being built; they stay unset when there is none.
            var deliveryAddress = sopOrderReturn.SOPDocDelAddresss.First;

            if (deliveryAddress != null)
            {
                rtnVal.ContactName = deliveryAddress.Contact;
                rtnVal.Email = deliveryAddress.EmailAddress;
            }

            // An invoice contact gets the customer's main fax and telephone split into country,
            // area and subscriber parts. A delivery contact gets only the single fax and telephone
            // numbers.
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

            // Called last, after the contact name and company fields are final.
            rtnVal.SetCompany(rtnVal.Company, rtnVal.FullName);
        }

        /// <summary>
        /// Builds one Item from an order line, using the stock item for barcode, name, item type
        /// and traceability. Every OpLock it visits, including the line's own, is fed into the
        /// working OpLock.
        /// </summary>
        private Item ProcessItemLine(Accounting.PersistentSOPOrderReturn sopOrderReturn, Accounting.PersistentSOPOrderReturnLine itemLine)
        {
            // The stock item is looked up by item code, and its fields are read without any null
            // check.
            var stockItem = StockHelper.GetStockItem(itemLine.ItemCode);

            var retVal = new Item
            {
                Sku = itemLine.ItemCode,
                Barcode = stockItem.Barcode,
                Name = stockItem.Name,
                Description = itemLine.ItemDescription,
                QtyOrdered = (double?)itemLine.LineQuantity,
                QtyAllocated = (double?)itemLine.AllocatedQuantity,
                QtyDespatched = (double?)itemLine.DespatchReceiptQuantity,
                TaxCode = (int?)itemLine.TaxCode.Code,
                TaxRate = (double?)itemLine.TaxCode.TaxRate,
                UnitPrice = (double?)itemLine.UnitSellingPrice,
                UnitDiscountAmount = (double?)itemLine.UnitDiscountValue,
                UnitDiscountPercentage = (double?)itemLine.UnitDiscountPercent,
                UnitCost = itemLine.CostPrice,
                NominalCode = itemLine.NominalAccountRef,
                CostCentre = itemLine.NominalCostCentre,
                Department = itemLine.NominalDepartment,
                Location = GetLocation(itemLine),
                Type = StockHelper.GetItemTypeFromLineTypeNameAndItemTypeName(itemLine.LineType.Name, stockItem.ItemType.ToString()),
                FulfilmentMethod = itemLine.SOPOrderFulfilmentMethod.SOPOrderFulfilmentMethodName,
                PromisedDeliveryDate = itemLine.PromisedDeliveryDate,
                RequestedDeliveryDate = itemLine.RequestedDeliveryDate,
                TotalNet = (double?)itemLine.LineTotalValue,
                TotalTax = (double?)itemLine.LineTaxValue,
            };

            // With tax-inclusive prices, the line total includes tax, so tax is subtracted: a
            // total of 120 with tax of 20 gives a net of 100. If either value is null, the result
            // is null.
            if (sopOrderReturn.ArePricesTaxInclusive)
            {
                retVal.TotalNet -= retVal.TotalTax;
            }

            // Comment lines carry their text in the description, so it is copied to Text.
            if (Equals(retVal.Type, ItemType.CommentLine))
            {
                retVal.Text = retVal.Description;
            }

            // Display flags are set only for comment and charge lines. Any picking-list type name
            // other than "Do Not Show" counts as shown.
            if (Equals(retVal.Type, ItemType.CommentLine) || Equals(retVal.Type, ItemType.ChargeLine))
            {
                retVal.ShowOnDocs = itemLine.ShowOnCustomerDocs;
                retVal.ShowOnPickingList = !string.Equals(itemLine.ShowOnPickingListType.Name, "Do Not Show");
            }

            var projectEntry = GetProjectEntry(itemLine);

            // Project code and project item are filled only when a project entry points at this
            // line.
            if (projectEntry != null)
            {
                retVal.ProjectRef = projectEntry.ProjectCode;
                retVal.ProjectItem = projectEntry.ProjectItem.Code;
            }

            // For a line linked to a purchase order line, the purchase order's document number is
            // recorded.
            if (itemLine.POPOrderReturnLine != null)
            {
                retVal.PurchaseOrderNumber = itemLine.POPOrderReturnLine.POPOrderReturn.DocumentNo;
            }

            // Non-traceable items get no Batches object at all. Traceable types other than Batch
            // are reported as Serial.
            if (IncludeBatchSerialItemInformation == true
                && stockItem.TraceableType != Accounting.Stock.TraceableTypeEnum.NonTraceable)
            {
                retVal.Batches = new Batches();

                foreach (Accounting.PersistentSOPAllocationLine allocLine in itemLine.SOPAllocationLines)
                {
                    // Each nested row's OpLock is reported, so the working OpLock covers every row
                    // this export has read.
                    UpdateWorkingOpLock(allocLine.OpLock);

                    foreach (Accounting.PersistentTraceableAllocationBal allocBal in allocLine.Allocation.TraceableAllocationBals)
                    {
                        UpdateWorkingOpLock(allocBal.OpLock);

                        // Allocation batches take both the allocated and the despatched quantity
                        // from the allocation balance.
                        var batch = new Batch
                        {
                            Warehouse = allocBal.TraceableBinItem.WarehouseName,
                            Bin = allocBal.TraceableBinItem.BinName,
                            IdentificationNo = allocBal.TraceableBinItem.TraceableItem.IdentificationNo,
                            QuantityAllocated = allocBal.AllocatedQuantity,
                            QuantityDespatched = allocBal.DespatchedQuantity,
                            Type = stockItem.TraceableType == Accounting.Stock.TraceableTypeEnum.Batch ? WeltaFen.Objects.TraceableTypeEnum.Batch : WeltaFen.Objects.TraceableTypeEnum.Serial
                        };

                        foreach (Accounting.PersistentSTKTraceItemBatchAttribute itemAttr in allocBal.TraceableBinItem.TraceableItem.STKTraceItemBatchAttributes)
                        {
                            UpdateWorkingOpLock(itemAttr.OpLock);

                            batch.Attributes.Add(new Attribute
                            {
                                UniqueId = itemAttr.STKTraceItemBatchAttribute.ToString(),
                                Name = itemAttr.Title,
                                Value = itemAttr.Value
                            });
                        }

                        retVal.Batches.BatchCollection.Add(batch);
                    }
                }

                // Despatch trace lines add further Batch entries, with zero allocated and the
                // traced quantity as despatched. They are not merged with the allocation entries
                // above.
                foreach (Accounting.PersistentSOPDespatchReceiptLine despatchLine in itemLine.SOPDespatchReceiptLines)
                {
                    UpdateWorkingOpLock(despatchLine.OpLock);

                    foreach (Accounting.PersistentTraceSOPDespRcptLine allocLine in despatchLine.TraceSOPDespRcptLines)
                    {
                        UpdateWorkingOpLock(allocLine.OpLock);

                        var batch = new Batch
                        {
                            Warehouse = allocLine.TraceableBinItem.WarehouseName,
                            Bin = allocLine.TraceableBinItem.BinName,
                            IdentificationNo = allocLine.TraceableBinItem.TraceableItem.IdentificationNo,
                            QuantityAllocated = decimal.Zero,
                            QuantityDespatched = allocLine.Quantity,
                            Type = stockItem.TraceableType == Accounting.Stock.TraceableTypeEnum.Batch ? WeltaFen.Objects.TraceableTypeEnum.Batch : WeltaFen.Objects.TraceableTypeEnum.Serial
                        };

                        foreach (Accounting.PersistentSTKTraceItemBatchAttribute itemAttr in allocLine.TraceableBinItem.TraceableItem.STKTraceItemBatchAttributes)
                        {
                            UpdateWorkingOpLock(itemAttr.OpLock);

                            batch.Attributes.Add(new Attribute
                            {
                                UniqueId = itemAttr.STKTraceItemBatchAttribute.ToString(),
                                Name = itemAttr.Title,
                                Value = itemAttr.Value
                            });
                        }

                        retVal.Batches.BatchCollection.Add(batch);
                    }
                }
            }

            // Fills the item's external id from Truth, passing by ref so the helper can update
            // retVal.
            ReadExternalIdFromTruth(ref retVal);

            // Uses the shared name map, which may still be null when no document could be fetched.
            retVal.AnalysisCodes = GetItemAnalysisCodes(itemLine);

            AddCustomFieldCollectionToConnectObject(itemLine, retVal);

            // The line's own OpLock is reported after all its child rows.
            UpdateWorkingOpLock(itemLine.OpLock);

            return retVal;
        }

        /// <summary>
        /// Returns the warehouse name through the line's standard item link. It returns an empty
        /// string when there is no link or no warehouse item.
        /// </summary>
        private string GetLocation(Accounting.PersistentSOPOrderReturnLine itemLine)
        {
            if (itemLine.SOPStandardItemLink != null
                && itemLine.SOPStandardItemLink.WarehouseItem != null)
            {
                return itemLine.SOPStandardItemLink.WarehouseItem.Warehouse.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Runs one query per line, matching project entries whose SourceEntry is this line's key
        /// and whose SYSModule is 7. It returns the first match, or null.
        /// </summary>
        private Accounting.PersistentPCProjectEntry GetProjectEntry(Accounting.PersistentSOPOrderReturnLine itemLine)
        {
            var entries = new Accounting.PersistentPCProjectEntries();

            entries.Query.Filters.Clear();
            entries.Query.Filters.Add(new Filter("SourceEntry", itemLine.PrimaryKey.Value));
            entries.Query.Filters.Add(new Filter("SYSModule", 7));
            entries.Query.Find();

            return entries.First;
        }

        /// <summary>
        /// Passes slots 1 to 20 with their slot number, so the helper can look up each slot's name
        /// in the map.
        /// </summary>
        private AnalysisCodeCollection GetOrderAnalysisCodes(Accounting.PersistentSOPOrderReturn sopOrderReturn)
        {
            var retVal = new AnalysisCodeCollection();

            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 1, sopOrderReturn.AnalysisCode1);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 2, sopOrderReturn.AnalysisCode2);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 3, sopOrderReturn.AnalysisCode3);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 4, sopOrderReturn.AnalysisCode4);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 5, sopOrderReturn.AnalysisCode5);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 6, sopOrderReturn.AnalysisCode6);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 7, sopOrderReturn.AnalysisCode7);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 8, sopOrderReturn.AnalysisCode8);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 9, sopOrderReturn.AnalysisCode9);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 10, sopOrderReturn.AnalysisCode10);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 11, sopOrderReturn.AnalysisCode11);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 12, sopOrderReturn.AnalysisCode12);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 13, sopOrderReturn.AnalysisCode13);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 14, sopOrderReturn.AnalysisCode14);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 15, sopOrderReturn.AnalysisCode15);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 16, sopOrderReturn.AnalysisCode16);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 17, sopOrderReturn.AnalysisCode17);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 18, sopOrderReturn.AnalysisCode18);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 19, sopOrderReturn.AnalysisCode19);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 20, sopOrderReturn.AnalysisCode20);

            return retVal;
        }

        /// <summary>
        /// Same twenty-slot mapping as for the header, read from the line's own analysis codes.
        /// </summary>
        private AnalysisCodeCollection GetItemAnalysisCodes(Accounting.PersistentSOPOrderReturnLine itemLine)
        {
            var retVal = new AnalysisCodeCollection();

            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 1, itemLine.AnalysisCode1);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 2, itemLine.AnalysisCode2);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 3, itemLine.AnalysisCode3);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 4, itemLine.AnalysisCode4);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 5, itemLine.AnalysisCode5);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 6, itemLine.AnalysisCode6);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 7, itemLine.AnalysisCode7);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 8, itemLine.AnalysisCode8);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 9, itemLine.AnalysisCode9);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 10, itemLine.AnalysisCode10);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 11, itemLine.AnalysisCode11);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 12, itemLine.AnalysisCode12);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 13, itemLine.AnalysisCode13);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 14, itemLine.AnalysisCode14);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 15, itemLine.AnalysisCode15);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 16, itemLine.AnalysisCode16);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 17, itemLine.AnalysisCode17);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 18, itemLine.AnalysisCode18);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 19, itemLine.AnalysisCode19);
            GeneralHelper.AddAnalysisCode(retVal, _analysisCodeNames, 20, itemLine.AnalysisCode20);

            return retVal;
        }

        /// <summary>
        /// Logs an error naming the document number. Only the Order type is described as an
        /// "order"; every other type, including quotes and pro formas, is described as a "return".
        /// </summary>
        protected override void CustomProcessSerializeError(SalesOrder record, Exception exception)
        {
            var error = string.Format(
                "Sales {0} with number {1} could not be exported because it contains an invalid character",
                record.SalesOrderType == SalesOrderType.Order ? "order" : "return", record.SalesOrderNumber);

            this.Parent.Log.Error(error);
        }
    }
}
