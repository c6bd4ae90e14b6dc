using Sage.Accounting.TaxModule;
using Sage.ObjectStore;
using Sage.ObjectStore.Builder;
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder.Objects;
using Core = Quaberia.Core;

namespace WeltaFen.Sage200V10
{
    public class ExportPurchaseOrdersV2Runtime : BaseSdkExportTaskRuntime<Sage.Accounting.PersistentPOPOrderReturn, PurchaseOrder>
    {
        #region Properties
        private bool _segmentedAddresses;
        private Dictionary<int, string> _analysisCodeNames = null;
        #endregion Properties

        #region Initialise
        protected override void Initialise()
        {
            _segmentedAddresses = Sage.Accounting.SystemManager.SystemSettingFactory.Factory.Fetch().UseSegmentedAddress;

            // Register the custom fields tables we want to pull in for the subElements
            RegisterConnectObjectCustomFieldTables<Item>("POPOrderReturnLine", "StockItem", "Warehouse", "StockItemType", "POPStandardItemLink", "SYSTaxRate");

            // Register the custom fields we want to pull in for any related PersistentObject
            RegisterConnectObjectCustomFieldTables<PurchaseOrder>("POPOrderReturn", "POPOrderReturnType", "PLSupplierAccount");
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new Sage.Accounting.PersistentPOPOrderReturns();
        }

        internal override string GetKeyFilterProperty()
        {
            return "POPOrderReturn";
        }

        internal override List<Quaberia.Database.SqlBuilder.Objects.WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            var rtnVal = new List<Quaberia.Database.SqlBuilder.Objects.WhereClause>();

            var whereClause = new Quaberia.Database.SqlBuilder.Objects.WhereClause
            {
                Where =
                            {
                                new Where
                                {
                                	FieldName = "POPOrderReturn.OpLock",
                                	Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                                    LiteralValue = true,
                                    Value = GetTaskOpLockValueForQuery()
                                }
                            }
            };

            rtnVal.Add(whereClause);

            return rtnVal;
        }

        internal override List<Quaberia.Database.SqlBuilder.Objects.WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            var rtnVal = new List<Quaberia.Database.SqlBuilder.Objects.WhereClause>();

            var optClause = GetTaskOpLockValueForQuery();

            //add the POPOrderReturnLine join to our collection query
            var join = new Sage.ObjectStore.Join("POPOrderReturn", "POPOrderReturnLine", "POPOrderReturnID", "POPOrderReturnID") { Type = Sage.Common.Data.JoinType.LeftOuter };
            collection.Query.Joins.Add(join);

            //add the POPDocDelAddress join to our collection query
            var join2 = new Sage.ObjectStore.Join("POPOrderReturn", "POPDocDelAddress", "POPOrderReturnID", "POPOrderReturnID") { Type = Sage.Common.Data.JoinType.LeftOuter };
            collection.Query.Joins.Add(join2);

            //when using joins, they are not indexed
            //so to increase performance on large datasets, we use an enclosure of filters
            //this allows the database to exclude the non indexed joined filtered unless it HAS to
            var whereClause = new Quaberia.Database.SqlBuilder.Objects.WhereClause
            {
                Where =
                            {
                                new Where
                                {
                                    FieldName = "POPOrderReturn.OpLock",
                                    Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                                    LiteralValue = true,
                                    Value = optClause,
                                    SubClauses =
                                        {
                                            new SubWhere
                                            {
                                                 LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                                                 FieldName = "POPOrderReturnLine.OpLock",
                                                 Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                                                 LiteralValue = true,
                                                 Value = optClause
                                            }
                                            ,
                                            new SubWhere
                                            {
                                                 LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                                                 FieldName = "POPDocDelAddress.OpLock",
                                                 Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                                                 LiteralValue = true,
                                                 Value = optClause
                                            }
                                        }
                                }
                }
            };

            rtnVal.Add(whereClause);

            return rtnVal;
        }

        internal override string GetElementName()
        {
            return "PurchaseOrders";
        }

        internal override PurchaseOrder ProcessRecord(Sage.Accounting.PersistentPOPOrderReturn popOrderReturn)
        {
            PurchaseOrder rtnVal;
            // The primary key becomes the exported UniqueId, while the document number is used as
            // the key for the truth lookups below.
            string uniqueId = popOrderReturn.PrimaryKey.Value.ToString();
            string orderNumber = popOrderReturn.DocumentNo;
            // Any document type whose name is not exactly "Purchase Order" is exported as a
            // return, so a renamed or new type falls through to Return.
            PurchaseOrderType orderType = (popOrderReturn.DocumentType.Name == "Purchase Order" ? PurchaseOrderType.PurchaseOrder : PurchaseOrderType.PopReturn);

            // Temporary-numbered documents are still being entered. Advancing the working OpLock
            // past them keeps the same version from being picked up again, and a later save gives
            // the document a higher OpLock.
            if (Sage.Accounting.Common.TemporaryDocumentNumberManager.IsTemporaryDocumentNumber(orderNumber))
            {
                // Update working opLock
                UpdateWorkingOpLock(popOrderReturn.OpLock);

                // Skip this record
                return null;
            }

            // Is this a historical order?
            bool isHistorical = Truth.RecordExistsWithInternalId((object)new PurchaseOrder(), orderNumber, Parent.Id);

            // If we're not exporting historic items and item is historic quit now
            if (ExportSettings.ExportType == Core.Objects.ExportTypeEnum.Full)
            {
                // On a full export, orders already recorded in the truth are skipped, so only
                // orders not yet sent go out. They still move the OpLock watermark forward.
                if (isHistorical)
                {
                    // Update working opLock
                    UpdateWorkingOpLock(popOrderReturn.OpLock);

                    // Skip this record
                    return null;
                }
            }

            // The analysis code name map is fetched once, from the first order that loads, and
            // then reused for every later order in the run. If it fails, the fetch is retried on
            // the next record.
            if (_analysisCodeNames == null)
            {
                // The second argument selects order or return, so the fetch looks in the right
                // document set for this number.
                var persistentDocument = Helpers.PurchaseOrderHelper.FetchPurchaseOrder(orderNumber, (orderType == PurchaseOrderType.PurchaseOrder) ? true : false);
                if (persistentDocument != null)
                {
                    _analysisCodeNames = Helpers.GeneralHelper.GetAnalysisCodeNameMappings(persistentDocument);
                }
            }

            // Without the map, the order is still exported. GetOrderAnalysisCodes and
            // GetItemAnalysisCodes then receive a null map.
            if (_analysisCodeNames == null)
            {
                Parent.Log.Warning("Failed to retrieve the analysis code mapping from Sage. Analysis codes will not be output for order " + orderNumber + ".");
            }

            rtnVal = new PurchaseOrder
            {
                UniqueId = uniqueId,
                AccountReference = popOrderReturn.Supplier.SupplierAccountNumber,
                PurchaseOrderNumber = orderNumber,
                DefaultWarehouse = popOrderReturn.Warehouse.Name,
                ForeignRate = (double)popOrderReturn.ExchangeRate,
                PurchaseOrderDate = popOrderReturn.DocumentDate,
                PurchaseOrderRequestedDate = popOrderReturn.RequestedDeliveryDate,
                SupplierOrderNumber = popOrderReturn.SupplierDocumentNo,
                TakenBy = popOrderReturn.DocumentCreatedBy,
                Currency = popOrderReturn.Supplier.SYSCurrency.SYSCurrencyISOCode.Code,
                SettlementDiscount = (double)popOrderReturn.SettlementDiscPercent,
                SettlementDays = popOrderReturn.SettlementDiscountDays,
                NetValueDiscountPercent = (double)popOrderReturn.DocumentDiscountPercent,
                PurchaseOrderType = orderType,
                Status = SalesOrderHelper.GetQuaberiaStatus((Sage.Accounting.OrderProcessing.DocumentStatusEnum)int.Parse(popOrderReturn.DocumentStatus.PrimaryKey.Value.ToString())).ToString()
            };

            // Set internal id
            rtnVal.Id = Truth.GetExternalId(rtnVal, rtnVal.PurchaseOrderNumber, Parent.Id);

            // Only the supplier's first location is used as the order address. If the supplier has
            // no locations, the overload below returns a null address.
            Sage.Accounting.PersistentPLSupplierLocation address = popOrderReturn.Supplier.PLSupplierLocations.First;
            rtnVal.PurchaseOrderAddress = ProcessAddress(popOrderReturn, address);

            // The delivery address is optional. When it is missing, the delivery contact, tax
            // number and global tax code are all left unset.
            if (popOrderReturn.POPDocDelAddress != null)
            {
                Sage.Accounting.PersistentPOPDocDelAddress popDelAddress = popOrderReturn.POPDocDelAddress;
                rtnVal.PurchaseOrderDeliveryAddress = ProcessAddress(popOrderReturn, popDelAddress);
                rtnVal.TaxNumber = popDelAddress.TaxNo;

                TaxCode taxCode = Helpers.TaxCodeHelper.GetTaxCodeById(popDelAddress.TaxCodeDbKey);
                // An unknown tax code id gives a null GlobalTaxCode rather than a default code.
                rtnVal.GlobalTaxCode = (taxCode == null ? default(short?) : (short)taxCode.Code);
            }

            //set the analysis codes...
            rtnVal.AnalysisCodes = GetOrderAnalysisCodes(popOrderReturn);

            //and now we need to add the lines...
            if (popOrderReturn.POPOrderReturnLines.Count > 0)
            {
                // Each line is exported in collection order, and each one also advances the
                // working OpLock.
                foreach (Sage.Accounting.PersistentPOPOrderReturnLine line in popOrderReturn.POPOrderReturnLines)
                {
                    rtnVal.PurchaseOrderItems.Add(ProcessItemLine(line));
                }
            }
            else
            {
                // An order with no lines is reported as complete, whatever its Sage status.
                rtnVal.Status = Helpers.SalesOrderHelper.GetQuaberiaStatus(Sage.Accounting.OrderProcessing.DocumentStatusEnum.POP_Complete).ToString();
            }

            // Add custom fields
            AddCustomFieldCollectionToConnectObject(popOrderReturn, rtnVal);

            // Insert Or Update?
            if (isHistorical == false)
            {
                // Update internal id
                Truth.InsertRecord(rtnVal, orderNumber, "", Parent.Id);
            }

            // Update working opLock
            UpdateWorkingOpLock(popOrderReturn.OpLock);

            // Update working created date
            UpdateWorkingCreatedDate(popOrderReturn.DateTimeCreated);

            return rtnVal;
        }

        /// <summary>
        /// This builds the invoice contact from a supplier location. It returns null when there is
        /// no location.
        /// </summary>
        private Contact ProcessAddress(Sage.Accounting.PersistentPOPOrderReturn popOrderReturn, Sage.Accounting.PersistentPLSupplierLocation address)
        {
            Contact rtnVal = null;
            if (address != null)
            {
                rtnVal = new Contact
                {
                    Company = popOrderReturn.Supplier.SupplierAccountName,
                    Address1 = address.AddressLine1,
                    Address2 = address.AddressLine2,
                    Address3 = address.AddressLine3,
                    Address4 = address.AddressLine4,
                    Postcode = address.PostCode
                };

                // Town, county and country exist only when the system uses segmented addresses.
                // Otherwise they stay empty, and those parts sit within the four address lines.
                if (_segmentedAddresses)
                {
                    rtnVal.Town = address.City;
                    rtnVal.County = address.County;
                    rtnVal.Country = address.SYSCountryCode.Code;
                    rtnVal.CountryName = address.Country;
                }

                // Passing true selects the supplier's main phone and fax numbers.
                ProcessContactDetails(rtnVal, popOrderReturn, true);
            }

            return rtnVal;
        }

        /// <summary>
        /// This builds the delivery contact from the document's delivery address, using its postal
        /// name as the company.
        /// </summary>
        private Contact ProcessAddress(Sage.Accounting.PersistentPOPOrderReturn popOrderReturn, Sage.Accounting.PersistentPOPDocDelAddress address)
        {
            Contact rtnVal = new Contact
            {
                Company = address.PostalName,
                Address1 = address.AddressLine1,
                Address2 = address.AddressLine2,
                Address3 = address.AddressLine3,
                Address4 = address.AddressLine4,
                Postcode = address.PostCode
            };

            if (_segmentedAddresses)
            {
                rtnVal.Town = address.City;
                rtnVal.County = address.County;
                rtnVal.Country = address.CountryCode != null ? address.CountryCode.Code : string.Empty;
                rtnVal.CountryName = address.Country;
            }

            ProcessContactDetails(rtnVal, popOrderReturn, false);

            // Update working opLock
            UpdateWorkingOpLock(address.OpLock);

            return rtnVal;
        }

        /// <summary>
        /// Invoice contacts take the supplier's main phone and fax, while delivery contacts take
        /// those on the delivery address. In both cases the contact name and email come from the
        /// delivery address when one exists.
        /// </summary>
        private void ProcessContactDetails(Contact rtnVal, Sage.Accounting.PersistentPOPOrderReturn popOrderReturn, bool isInvoiceContact)
        {
            if (isInvoiceContact)
            {
                rtnVal.FaxCountryCode = popOrderReturn.Supplier.MainFaxCountryCode;
                rtnVal.FaxAreaCode = popOrderReturn.Supplier.MainFaxAreaCode;
                rtnVal.Fax = popOrderReturn.Supplier.MainFaxSubscriberNumber;
                rtnVal.TelephoneCountryCode = popOrderReturn.Supplier.MainTelephoneCountryCode;
                rtnVal.TelephoneAreaCode = popOrderReturn.Supplier.MainTelephoneAreaCode;
                rtnVal.Telephone = popOrderReturn.Supplier.MainTelephoneSubscriberNumber;
            }
            else
            {
                if (popOrderReturn.POPDocDelAddress != null)
                {
                    rtnVal.Telephone = popOrderReturn.POPDocDelAddress.TelephoneNo;
                    rtnVal.Fax = popOrderReturn.POPDocDelAddress.FaxNo;
                }
            }

            if (popOrderReturn.POPDocDelAddress != null)
            {
                rtnVal.ContactName = popOrderReturn.POPDocDelAddress.Contact;
                rtnVal.Email = popOrderReturn.POPDocDelAddress.EmailAddress;
            }

            rtnVal.SetCompany(rtnVal.Company, rtnVal.FullName);
        }

        private Item ProcessItemLine(Sage.Accounting.PersistentPOPOrderReturnLine itemLine)
        {
            // Barcode, name and item type are read from the stock item without a null check. A
            // code with no stock record would throw here.
            var stockItem = Helpers.StockHelper.GetStockItem(itemLine.ItemCode);

            var rtnVal = new Item
            {
                Sku = itemLine.ItemCode,
                Barcode = stockItem.Barcode,
                Name = stockItem.Name,
                Description = itemLine.ItemDescription,
                Confirmation = PurchaseOrderHelper.GetConfirmationMethodFromInt((int)(long)itemLine.ConfirmationIntentTypeDbKey),
                QtyOrdered = (double)itemLine.LineQuantity,
                QtyReceived = (double)itemLine.ReceiptReturnQuantity,
                QtyInvoiced = (double)itemLine.InvoiceCreditQuantity,
                TaxCode = itemLine.TaxCode.Code,
                TaxRate = (double)itemLine.TaxCode.TaxRate,
                UnitPrice = (double)itemLine.UnitBuyingPrice,
                UnitDiscountAmount = (double)itemLine.UnitDiscountValue,
                UnitDiscountPercentage = (double)itemLine.UnitDiscountPercent,
                NominalCode = itemLine.NominalAccountRef,
                CostCentre = itemLine.NominalCostCentre,
                Department = itemLine.NominalDepartment,
                Location = GetLocation(itemLine),
                Type = StockHelper.GetItemTypeFromLineTypeNameAndItemTypeName(itemLine.LineType.Name, stockItem.ItemType.ToString()),
                TotalNet = (double)itemLine.LineTotalValue,
                TotalTax = (double)itemLine.LineTaxValue,
            };

            // Text lines carry their content in Description, so it is copied to Text. Comment and
            // charge lines add the supplier-docs visibility flag.
            if(rtnVal.Type == ItemType.CommentLine)
            {
                rtnVal.Text = rtnVal.Description;
            }

            if(rtnVal.Type == ItemType.CommentLine || rtnVal.Type == ItemType.ChargeLine)
            {
                rtnVal.ShowOnDocs = itemLine.ShowOnSupplierDocs;
            }

            // A line with no project costing entry gets no project reference or project item.
            var projectEntry = this.GetProjectEntry(itemLine);
            if(projectEntry != null)
            {
                rtnVal.ProjectRef = projectEntry.ProjectCode;
                rtnVal.ProjectItem = projectEntry.ProjectItem.Code;
            }

            rtnVal.AnalysisCodes = GetItemAnalysisCodes(itemLine);

            // Requested delivery dates
            SetRequestedDeliveryDates(rtnVal, itemLine);

            // Set the external id from the truth
            // The lineId isn't stored / utilised
            // when sending orders to Sage from Commerce / Apps
            // so it will always be null / 0
            ReadExternalIdFromTruth(ref rtnVal);

            // Add custom fields
            AddCustomFieldCollectionToConnectObject(itemLine, rtnVal);

            // Update working opLock
            UpdateWorkingOpLock(itemLine.OpLock);

            return rtnVal;
        }

        private string GetLocation(Sage.Accounting.PersistentPOPOrderReturnLine itemLine)
        {
            if(itemLine.POPStandardItemLink != null && itemLine.POPStandardItemLink.WarehouseItem != null)
            {
                return itemLine.POPStandardItemLink.WarehouseItem.Warehouse.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// This finds the first project entry whose source entry is the given line. It returns null
        /// when there are none.
        /// </summary>
        private Sage.Accounting.ProjectCosting.PCProjectEntry GetProjectEntry(Sage.Accounting.PersistentPOPOrderReturnLine itemLine)
        {
            var projectEntries = Sage.Accounting.ProjectCosting.PCProjectEntriesFactory.Factory.CreateNew();

            projectEntries.Query.Filters.Clear();
            // The factory collection may come with default filters, so they are cleared first.
            // Otherwise the only filter applied would not be this line's id.
            projectEntries.Query.Filters.Add(new Filter("SourceEntryID", itemLine.PrimaryKey.Value));
            projectEntries.Query.Find();

            return projectEntries.First;
        }

        private AnalysisCodeCollection GetOrderAnalysisCodes(Sage.Accounting.PersistentPOPOrderReturn popOrderReturn)
        {
            AnalysisCodeCollection rtnVal = new AnalysisCodeCollection();
            // Slots 1 to 20 are added by position. The slot number is the key into the name map.
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 1, popOrderReturn.AnalysisCode1);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 2, popOrderReturn.AnalysisCode2);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 3, popOrderReturn.AnalysisCode3);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 4, popOrderReturn.AnalysisCode4);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 5, popOrderReturn.AnalysisCode5);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 6, popOrderReturn.AnalysisCode6);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 7, popOrderReturn.AnalysisCode7);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 8, popOrderReturn.AnalysisCode8);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 9, popOrderReturn.AnalysisCode9);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 10, popOrderReturn.AnalysisCode10);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 11, popOrderReturn.AnalysisCode11);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 12, popOrderReturn.AnalysisCode12);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 13, popOrderReturn.AnalysisCode13);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 14, popOrderReturn.AnalysisCode14);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 15, popOrderReturn.AnalysisCode15);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 16, popOrderReturn.AnalysisCode16);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 17, popOrderReturn.AnalysisCode17);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 18, popOrderReturn.AnalysisCode18);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 19, popOrderReturn.AnalysisCode19);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 20, popOrderReturn.AnalysisCode20);
            return rtnVal;
        }

        private AnalysisCodeCollection GetItemAnalysisCodes(Sage.Accounting.PersistentPOPOrderReturnLine itemLine)
        {
            AnalysisCodeCollection rtnVal = new AnalysisCodeCollection();
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 1, itemLine.AnalysisCode1);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 2, itemLine.AnalysisCode2);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 3, itemLine.AnalysisCode3);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 4, itemLine.AnalysisCode4);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 5, itemLine.AnalysisCode5);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 6, itemLine.AnalysisCode6);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 7, itemLine.AnalysisCode7);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 8, itemLine.AnalysisCode8);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 9, itemLine.AnalysisCode9);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 10, itemLine.AnalysisCode10);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 11, itemLine.AnalysisCode11);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 12, itemLine.AnalysisCode12);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 13, itemLine.AnalysisCode13);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 14, itemLine.AnalysisCode14);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 15, itemLine.AnalysisCode15);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 16, itemLine.AnalysisCode16);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 17, itemLine.AnalysisCode17);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 18, itemLine.AnalysisCode18);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 19, itemLine.AnalysisCode19);
            GeneralHelper.AddAnalysisCode(rtnVal, this._analysisCodeNames, 20, itemLine.AnalysisCode20);
            return rtnVal;
        }

        private void SetRequestedDeliveryDates(Item @record, Sage.Accounting.PersistentPOPOrderReturnLine itemLine)
        {
            // A line with no delivery date schedule leaves both date fields unset.
            if (itemLine.RequestedDeliveryDates == null)
            {
                return;
            }

            // A single date that covers the whole line is exported as one plain date. For example,
            // a 10-unit line with one date for 10, or for 0, gives just RequestedDeliveryDate.
            if (itemLine.RequestedDeliveryDates.Count == 1)
            {
                // Only set the requested date on the line if the quantity of the date is either 0 or is equal to the line quantity
                if (itemLine.RequestedDeliveryDates[0].Quantity == 0M || itemLine.RequestedDeliveryDates[0].Quantity == itemLine.LineQuantity)
                {
                    @record.RequestedDeliveryDate = itemLine.RequestedDeliveryDates[0].DeliveryDate;
                    return;
                }
            }

            // Any other schedule becomes a list with one-based positions. For example, dates for 4
            // and 6 on a 10-unit line become positions 1 and 2.
            @record.RequestedDeliveryDates = new RequestedDeliveryDates();

            for (int i = 0; i < itemLine.RequestedDeliveryDates.Count; i++)
            {
                @record.RequestedDeliveryDates.Items.Add(
                    new RequestedDeliveryDate
                    {
                        Position = i + 1,
                        Date = itemLine.RequestedDeliveryDates[i].DeliveryDate,
                        Quantity = (double)itemLine.RequestedDeliveryDates[i].Quantity
                    }
                );
            }
        }

        /// <summary>
        /// Serialisation errors are logged per record with the order or return number, instead of
        /// failing silently.
        /// </summary>
        protected override void CustomProcessSerializeError(PurchaseOrder record, Exception exception)
        {
            /* This happens when the order contains an invalid character
             * such as the Eight Note. In this case we will log a message.
             */

            string message = string.Format(
                "Purchase {0} with number {1} could not be exported because it contains an invalid character",
                (record.PurchaseOrderType == PurchaseOrderType.PurchaseOrder ? "order" : "return"),
                record.PurchaseOrderNumber
            );

            Parent.Log.Error(message);
        }
        #endregion
    }
}
