/*
 * Imports goods received notes into Sage 200 by receiving stock against existing purchase orders,
 * one note at a time. RunSageImportInternal walks the input notes and passes each to
 * ImportGoodsRecievedNote, which wraps the note as a one-line PurchaseOrder and hands it to a
 * PurchaseReceiptHelper. Notes that post are recorded in RunTime.Truth and go to SuccessCompany;
 * the rest go to FailCompany. A second set of private methods works directly on a
 * POPReceiptReturnAdjustment: InitializePOPRecieptReturnAdjustment sets the order and supplier,
 * GetLock populates and locks the receipt lines, and ProcessPOPItems assigns quantities and
 * batches and posts. The traceable-item methods exchange batch numbers and attributes between the
 * goods note and Sage's traceable adjustment items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.Accounting.POP;
using Sage.Accounting.Stock;
using Sage.Accounting.Stock.Views;
using STKCommon = Sage.Accounting.Stock;
using Sage.ObjectStore;
using PersistentStockItem = Sage.Accounting.PersistentStockItem;
using Supplier = Sage.Accounting.PurchaseLedger.Supplier;
using SuppliersFactory = Sage.Accounting.PurchaseLedger.SuppliersFactory;
using WeltaFen.Sage200V5.Helpers;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.POP.Views;
using Exception = System.Exception;
using Attribute = WeltaFen.Objects.Attribute;
using AttributeCollection = WeltaFen.Objects.AttributeCollection;
using Batch = WeltaFen.Objects.Batch;
using Item = WeltaFen.Objects.Item;
using WeltaFen.Sage200V10;
using StockHelper = WeltaFen.Sage200V10.Helpers.StockHelper;
using TraceableTypeEnum = Sage.Accounting.Stock.TraceableTypeEnum;

namespace WeltaFen.Sage200V5
{
  [HelpLink("sage-200/import-grn.html")]
  [Serializable]
  public class ImportGoodsReceivedNotes : BaseImportTask<GoodsNote>
  {
    /// <summary>
    /// Not serialized with the task; it is set from the log passed in at the start of each run, so
    /// it is null until RunSageImportInternal has been called.
    /// </summary>
    [NonSerialized]
    [System.Xml.Serialization.XmlIgnore]
    private ILog _log;
    #region Attribute Fields

    /// <summary>
    /// Reserved attribute names. They are set as properties on the traceable item rather than as
    /// custom batch attributes, and are written back onto each batch's attributes.
    /// </summary>
    private const string UseByAttribute = "UseByDate";
    private const string SellByAttribute = "SellByDate";
    private const string AlternativeRefAttribute = "AlternativeReference";
    #endregion

    #region Properties 
    /// <summary>
    /// Passed to IsDuplicateRecord; when that reports a duplicate, the note is not sent to Sage and
    /// is counted as failed.
    /// </summary>
    [Category("Import Settings"), DisplayName("Prevent Duplicates"),
    Description("Prevent a goods received notes with a previously imported Id from being entered into Sage.")]
    public bool PreventDuplicates { get; set; }

    /// <summary>
    /// Built at the start of each run with the run's Truth store and workflow id, and cleared after
    /// the loop completes.
    /// </summary>
    private PurchaseReceiptHelper _receiptAdjustmentHelper;
    #endregion
    #region Constructors
    /// <summary>
    /// Duplicate prevention is on by default.
    /// </summary>
    public ImportGoodsReceivedNotes()
        : base("goods_received_notes")
    {
      Name = "Import Goods Received Notes";

      //Set defaults
      PreventDuplicates = true;
    }
    #endregion

    #region Primary Methods
    /// <summary>
    /// Runs ImportGoodsRecievedNote for each Goods Note
    /// </summary>
    /// <param name="progress">The progress.</param>
    /// <param name="log">The log.</param>
    /// <param name="input">The input.</param>
    protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
    {
      progress.Update(0);
      _log = log;
      try
      {
        // Created once per run so that every note in the loop shares the same helper instance.
        _receiptAdjustmentHelper = new PurchaseReceiptHelper(_log, RunTime.Truth, RunTime.ActiveWorkflow.Id, false);

        // With zero notes the loop body never runs, so the percentage division below cannot divide
        // by zero.
        InCount = InputCompany.GoodsNotes.Count;
        int i = 0;
        foreach (GoodsNote goodsNote in InputCompany.GoodsNotes)
        {
          // A false result covers duplicates, validation errors and failed posting alike, so each
          // of these lands in FailCompany.
          if (ImportGoodsRecievedNote(goodsNote))
          {
            SuccessCompany.GoodsNotes.Add(goodsNote);
            OutCount++;
          }
          else
          {
            FailCompany.GoodsNotes.Add(goodsNote);
            ErrorCount++;
          }

          i++;
          // Integer percentage, e.g. the 3rd of 8 notes gives 3 * 100 / 8 = 37.
          progress.Update(Convert.ToInt32(i * 100 / InCount));
        }

        // Not reached if an exception escapes the loop; in that case the whole run is marked Fail,
        // even when some notes were already imported.
        _receiptAdjustmentHelper = null;

        LastResult = ResultCode.Success;
      }
      catch (Exception ex)
      {
        log.Error(ex);
        LastResult = ResultCode.Fail;
      }
    }
    #region Secondary Methods
    /// <summary>
    /// Returns true only when the helper posts the receipt. The goods note is updated in place with
    /// the Sage key, the errors and the final batches, so callers see those details on success and
    /// on failure.
    /// </summary>
    private bool ImportGoodsRecievedNote(GoodsNote goodsNote)
    {
      var validLine = false;

      string duplicateSageId;
      // A duplicate gets the existing Sage id as its UniqueId and returns false without touching
      // Sage.
      if (IsDuplicateRecord(PreventDuplicates, goodsNote, out duplicateSageId))
      {
        goodsNote.UniqueId = duplicateSageId;
        validLine = false;
      }
      else
      {
        // Only receipts are handled here; any other goods note type is logged and rejected before
        // any Sage work.
        if (goodsNote.Type != GoodsNoteType.GoodsReceivedNote)
        {
          LogError(goodsNote, "Unable to import goods note, expected the type 'GoodsReceivedNote'.", "Import Error");
          return validLine;
        }

        // The note is wrapped as an order with exactly one item, so the item errors and batches
        // are read back from index 0 below.
        var po = new PurchaseOrder()
        {
          PurchaseOrderNumber = goodsNote.OrderNumber,
          GoodsNoteDate = goodsNote.Date,
          GoodsNoteNarrative = goodsNote.Details,
          GoodsNoteReference = goodsNote.Reference,
          PurchaseOrderType = PurchaseOrderType.PopInvoice
        };

        // Quantity is cast to decimal to match the order item's QtyToReceive.
        var qtyToReceive = (decimal)goodsNote.Quantity;

        po.PurchaseOrderItems.Add(new Item()
        {
          Sku = goodsNote.Sku,
          QtyToReceive = qtyToReceive,
          Location = goodsNote.Location,
          Bin = goodsNote.Bin,
          Batches = goodsNote.Batches
        });

        // The helper does the Sage posting; its key is read straight after a success.
        validLine = _receiptAdjustmentHelper.ProcessAdjustment(po);


        if (validLine)
        {
          // The adjustment's database key becomes the note's UniqueId, and the Truth record links
          // it to the note Id and the parent task.
          goodsNote.UniqueId = _receiptAdjustmentHelper.GetAdjustmentDbKey().Value.ToString();
          RunTime.Truth.InsertRecord(goodsNote, goodsNote.UniqueId, goodsNote.Id, Parent.Id);
        }

        // Replaces the note's error list with the order-level errors, then appends the item-level
        // errors.
        goodsNote.Errors = po.Errors;
        if (po.PurchaseOrderItems[0].Errors != null && po.PurchaseOrderItems[0].Errors.Count > 0)
        {
          foreach (Error error in po.PurchaseOrderItems[0].Errors)
          {
            goodsNote.Errors.Add(error);
          }
        }
        // Copied back because the processed item's batches can differ from the input batches.
        goodsNote.Batches = po.PurchaseOrderItems[0].Batches;
      }
      return validLine;
    }

    /// <summary>
    /// Assigns the goods note quantity to the order's receipt lines for the note's SKU and posts
    /// the adjustment only when every check passes. With batches, each batch must fit whole onto a
    /// single line. Without batches, the quantity is spread across matching lines in order.
    /// Exceptions from SetWarehouse propagate to the caller.
    /// </summary>
    private bool ProcessPOPItems(POPReceiptReturnAdjustment popReceiptReturnAdjustment, GoodsNote goodsNote)
    {
      var validLine = false;
      var linesUpdated = 0;
      var sku = goodsNote.Sku;
      var qtyLeftToAssign = (decimal)goodsNote.Quantity;
      var productExistsOnOrder = false;
      var updatedPurchaseOrderLinesUniqueIds = new List<string>();
      // Batch path: for each batch, walk the lines and stop at the first matching line that can
      // take the whole batch.
      if (goodsNote.Batches.BatchCollection.Count > 0)
      {
        var batchesProcessed = 0;
        foreach (Batch batch in goodsNote.Batches.BatchCollection)
        {
          foreach (POPReceiptReturnItem item in popReceiptReturnAdjustment.ReceiptReturnItems)
          {
            if (item.StockItem.Code == sku)
            {
              productExistsOnOrder = true;
              var qtyOutstanding = item.OutstandingQuantity;
              var qtyField = item.ReceiptReturnQuantity;
              // What the line can still take is the outstanding quantity minus what this
              // adjustment has already put on it, so earlier batches reduce it.
              var qtyAvailableToReceive = qtyOutstanding - qtyField;
              var qtyToAssign = 0m;
              if (qtyAvailableToReceive > decimal.Zero)
              {
                // A batch is never split. If it is larger than the room left, qtyToAssign stays 0
                // and the next matching line is tried. Example: goods quantity 10, batches 6 and
                // 4, one line with 8 outstanding. Batch 6 fits and leaves 2; batch 4 does not fit,
                // so 4 is left unassigned and the quantity error below is logged.
                if (batch.Quantity <= qtyAvailableToReceive)
                {
                  qtyToAssign = batch.Quantity;
                }

                item.ReceiptReturnQuantity += qtyToAssign;
                SetWarehouse(item, goodsNote);
                if (item.TraceableType != TraceableTypeEnum.NonTraceable)
                {
                  // The line's existing traceable entries are cleared only the first time the line
                  // is touched, so later batches on the same line add to the earlier ones.
                  if (!updatedPurchaseOrderLinesUniqueIds.Contains(item.POPOrderReturnLineID.ToString()))
                  {
                    item.TraceableAdjustment.AdjustmentItems.Clear();
                    updatedPurchaseOrderLinesUniqueIds.Add(item.POPOrderReturnLineID.ToString());
                  }

                  // Only a batch that was actually assigned and accepted by
                  // ManuallyProcessTraceableItems counts towards batchesProcessed.
                  if (qtyToAssign > decimal.Zero && ManuallyProcessTraceableItems(item, goodsNote, batch))
                  {
                    validLine = true;
                    batchesProcessed++;
                  }
                }
                else
                {
                  // Batches were supplied for a SKU that Sage does not track, so this is reported
                  // as an error.
                  LogError(goodsNote, string.Format("Batch information was provided for item '{0}' on the purchase order {1}, but the item is not set up as traceable in Sage.", sku, goodsNote.OrderNumber), "Import Error");
                  validLine = false;
                }
              }

              // Subtracts 0 when the batch did not fit, so an unplaced batch still shows up as
              // leftover quantity.
              qtyLeftToAssign -= qtyToAssign;
              if (qtyToAssign > decimal.Zero)
              {
                break;
              }

            }
          }
        }

        // Checked in order: SKU missing from the order, leftover quantity, then any batch not
        // processed. Only when all three pass is the line marked valid.
        if (!productExistsOnOrder)
        {
          LogError(goodsNote, string.Format("The item '{0}' is not available to receive on order {1}.", sku, goodsNote.OrderNumber), "Import Error");
          validLine = false;
        }
        else if (qtyLeftToAssign > decimal.Zero)
        {
          LogError(goodsNote, string.Format("The quantity to receive is greater than the quantity outstanding for item {0} on purchase order {1}.", sku, goodsNote.OrderNumber), "Import Error");
          validLine = false;
        }
        else if (batchesProcessed != goodsNote.Batches.BatchCollection.Count)
        {
          LogError(goodsNote, string.Format("One or more batches provided for item {0} on purchase order {1} could not be fully received", sku, goodsNote.OrderNumber), "Import Error");
          validLine = false;
        }
        else
        {
          linesUpdated++;
          validLine = true;
        }
      }
      else
      {
        foreach (POPReceiptReturnItem item in popReceiptReturnAdjustment.ReceiptReturnItems)
        {
          if (item.StockItem.Code == sku)
          {
            productExistsOnOrder = true;
            var qtyOutstanding = item.OutstandingQuantity;
            var qtyField = item.ReceiptReturnQuantity;
            var qtyAvailableToReceive = qtyOutstanding - qtyField;
            var qtyToAssign = 0m;
            if (qtyAvailableToReceive > decimal.Zero)
            {
              // No-batch path: each matching line takes the smaller of its room and what is left.
              // Example: 10 to receive, lines with 6 and 8 outstanding: the first takes 6, leaving
              // 4; the second takes 4, leaving 0.
              qtyToAssign = qtyAvailableToReceive > qtyLeftToAssign ? qtyLeftToAssign : qtyAvailableToReceive;
              item.ReceiptReturnQuantity += qtyToAssign;
              SetWarehouse(item, goodsNote);
              if (item.TraceableType != TraceableTypeEnum.NonTraceable)
              {
                // Traceable lines must get their numbers generated automatically; a failure
                // returns at once and nothing is posted.
                if (AutomaticallyProcessTraceableItems(item, goodsNote))
                {
                  validLine = true;
                }
                else
                {
                  return false;
                }
              }
              else
              {
                validLine = true;
              }
            }

            qtyLeftToAssign -= qtyToAssign;
          }
        }
        // These final checks decide validLine regardless of what the loop set.
        if (!productExistsOnOrder)
        {
          LogError(goodsNote, string.Format("The item '{0}' is not available to receive on order {1}.", sku, goodsNote.OrderNumber), "Import Error");
          validLine = false;
        }
        else if (qtyLeftToAssign > decimal.Zero)
        {
          LogError(goodsNote, string.Format("The quantity to receive is greater than the quantity outstanding for item {0} on purchase order {1}.", sku, goodsNote.OrderNumber), "Import Error");
          validLine = false;
        }
        else
        {
          linesUpdated++;
          validLine = true;
        }
      }
      // Post is called only for a valid line; on failure the adjustment is left unposted.
      if (validLine)
      {
        popReceiptReturnAdjustment.Post();
      }

      return validLine;
    }


    /// <summary>
    /// Does nothing when the note has no Location. Otherwise the warehouse, and the bin if one is
    /// given, must exist for the line's stock item, or an exception is thrown.
    /// </summary>
    private void SetWarehouse(POPReceiptReturnItem popReceiptReturnItem, GoodsNote goodsNote)
    {
      if (!string.IsNullOrEmpty(goodsNote.Location))
      {
        BinItemWarehouseView binItemView = StockHelper.GetBinItemWarehouseView(popReceiptReturnItem.StockItem.Item, goodsNote.Location, goodsNote.Bin);

        if (binItemView != null)
        {
          // Registers Ex20416Exception as an allowable warning for this line before the bin item
          // is assigned.
          Sage.Accounting.Application.AllowableWarnings.Add(popReceiptReturnItem, typeof(Ex20416Exception));
          popReceiptReturnItem.BinItem = binItemView.BinItem;
        }
        else
        {
          // The message names the bin only when one was given, e.g. "The warehouse 'X' and bin 'Y'
          // was not found on product 'Z'."
          throw new Exception(string.Format("The warehouse '{0}'{1} was not found on product '{2}'.", goodsNote.Location, !string.IsNullOrEmpty(goodsNote.Bin) ? " and bin" + " '" + goodsNote.Bin + "'" : string.Empty, goodsNote.Sku));
        }
      }
    }

    /// <summary>
    /// Used when a traceable line has no batches supplied. If Sage does not require numbers on
    /// goods received, the line passes unchanged. Otherwise Sage generates the numbers, and each
    /// generated entry is added to the note as a batch so the caller can see them.
    /// </summary>
    private bool AutomaticallyProcessTraceableItems(POPReceiptReturnItem popReceiptReturnItem, GoodsNote goodsNote)
    {
      var validLine = false;
      if (popReceiptReturnItem.TraceableAdjustment.StockItem.RecordNosOnGoodsReceived)
      {
        // Numbers are required but cannot be generated, so the line fails with an error. If the
        // adjustment is not a TraceableGoodsInAdjustment, it also fails, but no error is logged.
        if (popReceiptReturnItem.TraceableAdjustment.StockItem.AutoGenerateOptionType == AutoGenerateOptionTypeEnum.NotUsed)
        {
          LogError(goodsNote, "The Sage settings for this item state that batch and serial numbers must be recorded when goods are received, however, automatic number generation is switched off and the goods note batch collection is empty", "Import Error");
        }
        else if (popReceiptReturnItem.TraceableAdjustment is TraceableGoodsInAdjustment)
        {
          ((TraceableGoodsInAdjustment)popReceiptReturnItem.TraceableAdjustment).AutoGenerateNumbers((decimal)popReceiptReturnItem.TraceableAdjustment.StockItem.AutoGenerateNextNumber, popReceiptReturnItem.LineQuantity);
          // Numbers are generated from the stock item's next number for the full line quantity,
          // and each resulting entry becomes a Batch with its id, quantity and standard
          // attributes.
          foreach (TraceableAdjustmentItem traceableAdjustmentItem in popReceiptReturnItem.TraceableAdjustment.AdjustmentItems)
          {
            var batch = new Batch
            {
              IdentificationNo = traceableAdjustmentItem.IdentificationNo,
              Quantity = traceableAdjustmentItem.Quantity
            };

            ReadStandardTraceableItemAttributes(traceableAdjustmentItem, batch.Attributes);
            goodsNote.Batches.BatchCollection.Add(batch);
          }
          validLine = true;
        }
      }
      else { validLine = true; }

      return validLine;
    }

    /// <summary>
    /// Adds one supplied batch to the line's traceable adjustment as a goods-in entry with the
    /// batch's own number. Returns false when the batch total is wrong or when a serial item is
    /// given more than one unit. A zero-quantity batch adds nothing and returns true.
    /// </summary>
    private bool ManuallyProcessTraceableItems(POPReceiptReturnItem popReceiptReturnItem, GoodsNote goodsNote, Batch batch)
    {
      var validLine = false;
      // Runs again for every batch, so a mismatch between the note quantity and the batch total
      // fails each batch and logs the error each time.
      if (goodsNote.Batches.BatchCollection.Quantity != (decimal)goodsNote.Quantity)
      {
        LogError(goodsNote, "The goods note quantity does not match the sum of inner batch collection quantities", "Import Error");
        return validLine;
      }
      var validBatch = false;

      // Sage's automatic numbering is turned off for this entry so that the supplied
      // identification number is used.
      if (batch.Quantity > decimal.Zero)
      {
        var traceableItem = (TraceableAdjustmentItem)popReceiptReturnItem.TraceableAdjustment.AdjustmentItems.AddNew();

        traceableItem.DoNotGenerateNumbers = true;
        traceableItem.IdentificationNo = batch.IdentificationNo;

        // Only batch-type items take the batch quantity here; for serial items the quantity is not
        // set.
        if (popReceiptReturnItem.TraceableAdjustment.TraceableType == TraceableTypeEnum.Batch)
        {
          traceableItem.Quantity = batch.Quantity;
        }
        else if (batch.Quantity > decimal.One)
        {
          // validBatch set to true marks the batch as rejected, so the method returns false.
          LogError(goodsNote, "The Sage settings for this item is of traceable type serial which only supports a quantity of one", "Import Error");
          validBatch = true;
        }

        // Registers Ex20592Exception as an allowable warning for the entry before it is added as a
        // goods-in item.
        Sage.Accounting.Application.AllowableWarnings.Add(traceableItem, typeof(Ex20592Exception));
        traceableItem.AddGoodsInItem(true, false, false);

        ProcessTraceableItemAttributes(traceableItem, batch.Attributes);
        ReadStandardTraceableItemAttributes(traceableItem, batch.Attributes);
      }

      if (!validBatch)
      {
        validLine = true;
      }

      return validLine;
    }


    /// <summary>
    /// Applies a batch's attributes to a traceable entry. Use-by and sell-by dates and the
    /// alternative reference are set on the entry itself; any other name must match the title of a
    /// custom batch attribute exactly. Each failure is logged as a warning on that attribute and
    /// does not stop the remaining attributes or fail the line.
    /// </summary>
    private void ProcessTraceableItemAttributes(TraceableAdjustmentItem traceableAdjustmentItem, AttributeCollection attributes)
    {
      var attributesUpdated = false;
      STKTraceItemBatchAttributes availableSTKAttributes = null;
      var batchAttribsCoordinator = new STKTraceItemBatchAttributeCoordinator();
      batchAttribsCoordinator.TraceableItem = traceableAdjustmentItem.TraceableItemObject;
      availableSTKAttributes = batchAttribsCoordinator.STKTraceItemBatchAttributes;
      foreach (Attribute att in attributes)
      {
        try
        {
          // Dates are parsed with DateTime.TryParse, so the current culture's formats apply, and
          // an unparseable value becomes a warning.
          if (att.Name == UseByAttribute || att.Name == SellByAttribute)
          {
            DateTime expiryDate;
            if (DateTime.TryParse(att.Value, out expiryDate))
            {
              // The time part is dropped, e.g. "2020-05-01T14:30:00" is stored as midnight of that
              // day.
              expiryDate = expiryDate.Date;
              if (att.Name == UseByAttribute)
              {
                traceableAdjustmentItem.UseByDate = expiryDate;
              }
              else
              {
                traceableAdjustmentItem.SellByDate = expiryDate;
              }
            }
            else
            {
              throw new Exception("Value given could not be parsed as a DateTime object");
            }
          }
          else if (att.Name == AlternativeRefAttribute)
          {
            traceableAdjustmentItem.AdditionalReference = att.Value;
          }
          else
          {
            var foundAttribute = false;
            if (availableSTKAttributes != null)
            {
              foreach (STKTraceItemBatchAttribute attribute in availableSTKAttributes)
              {
                // The title comparison is case-sensitive, and only the first match is updated.
                if (attribute.Title == att.Name)
                {
                  attribute.Value = att.Value;
                  foundAttribute = true;
                  attributesUpdated = true;
                  break;
                }
              }
            }
            if (!foundAttribute)
            {
              throw new Exception("No attribute with that name could be found");
            }
          }
        }
        catch (Exception ex)
        {
          // A failed attribute is kept on the batch with its error attached, so the caller can see
          // which attribute failed.
          var message = string.Format("Failed to set the attribute {0} with value {1} : {2}", att.Name, att.Value, ex.Message);
          _log.Warning(message);
          att.Errors.Add(new Error("Import Warning", message));
        }
      }

      // The coordinator is saved only when a custom attribute changed, because the dates and the
      // reference were set directly on the entry.
      if (attributesUpdated)
      {
        batchAttribsCoordinator.Update();
      }
    }

    /// <summary>
    /// Fills in any missing standard attribute from the traceable entry's values; values already
    /// present on the batch are kept.
    /// </summary>
    private void ReadStandardTraceableItemAttributes(TraceableAdjustmentItem traceableAdjustmentItem, AttributeCollection attributes)
    {
      if (!attributes.Contains(SellByAttribute))
      {
        // Dates are written in the sortable "s" pattern, for example 2020-05-01T00:00:00.
        attributes.Add(new Attribute(SellByAttribute, traceableAdjustmentItem.SellByDate.ToString("s")));
      }
      if (!attributes.Contains(UseByAttribute))
      {
        attributes.Add(new Attribute(UseByAttribute, traceableAdjustmentItem.UseByDate.ToString("s")));
      }
      if (!attributes.Contains(AlternativeRefAttribute))
      {
        attributes.Add(new Attribute(AlternativeRefAttribute, traceableAdjustmentItem.AdditionalReference));
      }
    }

    /// <summary>
    /// Prepares the adjustment as a goods receipt against the note's purchase order. Returns true
    /// only when both the order and the supplier are found, and only then are OrderReturn and
    /// Supplier set. The date, flags, GRN number and narrative are set even when it fails.
    /// </summary>
    private bool InitializePOPRecieptReturnAdjustment(POPReceiptReturnAdjustment popReceiptReturnAdjustment, GoodsNote goodsNote)
    {
      var initialized = false;
      // A note without a date is received with today's date and no time part.
      popReceiptReturnAdjustment.AdjustmentDate = goodsNote.Date.HasValue ? goodsNote.Date.Value : DateTime.Now.Date;
      popReceiptReturnAdjustment.DoGoodsReceived = true;
      popReceiptReturnAdjustment.DoStockMiscItems = true;
      popReceiptReturnAdjustment.ShowDirectDeliveryLines = false;
      popReceiptReturnAdjustment.SupplierGRNNo = goodsNote.Reference;
      popReceiptReturnAdjustment.AdjustmentNarrative = goodsNote.Details;
      // A null result, whether the order is missing or is not a POPOrder, fails the initialisation
      // with an error.
      var orderReturn = WeltaFen.Sage200V10.Helpers.PurchaseOrderHelper.FetchPurchaseOrder(goodsNote.OrderNumber, true) as POPOrder;
      if (orderReturn == null)
      {
        LogError(goodsNote, string.Format("Unable to import goods note, purchase order '{0}' could not be found.", goodsNote.OrderNumber), "Import Error");
      }
      else
      {
        Supplier supplier;
        // An explicit account reference is looked up through a new suppliers collection.
        if (!string.IsNullOrEmpty(goodsNote.AccountReference))
        {
          supplier = (Supplier)((SuppliersFactory.Factory.CreateNew()))[goodsNote.AccountReference];
        }
        else
        {
          // Without an account reference, the order's own supplier is used and its reference is
          // written back onto the note.
          supplier = orderReturn.Supplier;
          goodsNote.AccountReference = supplier.Reference;
        }

        // A null supplier fails the initialisation with an error.
        if (supplier == null)
        {
          LogError(goodsNote, string.Format("Unable to import goods note, supplier '{0}' could not be found.", goodsNote.AccountReference), "Import Error");
        }
        else
        {
          popReceiptReturnAdjustment.OrderReturn = orderReturn;
          popReceiptReturnAdjustment.Supplier = supplier;
          initialized = true;
        }
      }

      return initialized;
    }


    /// <summary>
    /// Loads the receipt lines and takes a concurrency lock for each line's order. Returns true
    /// only when the locking coordinator reports that every entry was locked; otherwise it logs an
    /// error.
    /// </summary>
    private bool GetLock(POPReceiptReturnAdjustment popReceiptReturnAdjustment, GoodsNote goodsNote)
    {
      bool lockOk = false;
      // Fills ReceiptReturnItems, which the loop below and ProcessPOPItems both walk.
      popReceiptReturnAdjustment.PopulateReceiptReturns();
      foreach (POPReceiptReturnItem popReceiptReturnItem in popReceiptReturnAdjustment.ReceiptReturnItems)
      {
        // Each lock is keyed on "POPOrder" and the order id, and carries the order number, date,
        // account number, account name and value as field values.
        var concurrencyLockKey = new Sage.Accounting.Common.ConcurrencyLockKey("POPOrder", popReceiptReturnItem.POPOrderReturnID.ToString());
        Sage.Accounting.Common.ConcurrencyLock concurrencyLock = popReceiptReturnAdjustment.LockingCoordinator.CreateConcurrencyLock(concurrencyLockKey);
        concurrencyLock.AddFieldValue(popReceiptReturnItem.OrderReturnNo);
        concurrencyLock.AddFieldValue(popReceiptReturnItem.DocumentDate.ToShortDateString());
        concurrencyLock.AddFieldValue(popReceiptReturnItem.AccountNumber);
        concurrencyLock.AddFieldValue(popReceiptReturnItem.AccountName);
        concurrencyLock.AddFieldValue(popReceiptReturnItem.DocumentValue.ToString());
      }

      // All locks are requested together, and a partial lock counts as a failure.
      popReceiptReturnAdjustment.LockingCoordinator.Lock();
      if (popReceiptReturnAdjustment.LockingCoordinator.AllEntriesAreLocked)
      {
        lockOk = true;
      }
      else
      {
        LogError(goodsNote, string.Format("Purchase order {0} could not be locked for allocation.", goodsNote.OrderNumber), "Import Error");
      }

      return lockOk;
    }
    #endregion
    #endregion
  }


}
