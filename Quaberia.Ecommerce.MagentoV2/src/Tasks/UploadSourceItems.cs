/*
 * Upserts inventory source items into Magento through the inventory/source-items endpoint,
 * BatchSizeSetting records at a time. PreProcessAllRecords looks up each distinct source code and
 * SKU once and fills ValidSources and ProductTypeCache, which Initialise empties.
 * PreValidateRecord then checks records against those caches without making further calls.
 * ProcessBatch and ProcessRecord both send valid records through Upload, and a failed batch is
 * retried one record at a time. ConnectionException is rethrown wherever it is caught rather than
 * logged per record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
  [Task("Import Source Items", "Workflow")]
  [HelpLink("magento-v2/import-source-items.html")]
  public class UploadSourceItems : BaseMagentoV2UpsertTask<SourceItem>
  {
    #region Import Settings

    [Category("Import Settings")]
    [DisplayName("Batch Size")]
    [Description("The number of records to upload to Magento at a time.")]
    public int BatchSizeSetting { get; set; }
    /// <summary>
    /// Exposes the configured setting as the batch size; it defaults to 10.
    /// </summary>
    public override int BatchSize { get => BatchSizeSetting; }

    #endregion

    #region Private Fields

    /// <summary>
    /// Maps each SKU to its Magento type_id. A null value means the SKU was looked up but not
    /// found, and a missing key means its lookup failed.
    /// </summary>
    private Dictionary<string, string> ProductTypeCache;
    /// <summary>
    /// Holds the source codes that Magento returned from the lookup.
    /// </summary>
    private HashSet<string> ValidSources;

    #endregion


    public UploadSourceItems()
      : base("magento_import_source_items_success.xml", "magento_import_source_items_fail.xml")
    {
      Name = "Import Source Items";

      BatchSizeSetting = 10;
    }

    protected override void Initialise()
    {
      // The caches are created once and cleared on later calls, so results for an earlier set of
      // records never validate a later one.
      if (ProductTypeCache == null)
      {
        ProductTypeCache = new Dictionary<string, string>();
      }
      else
      {
        ProductTypeCache.Clear();
      }

      if (ValidSources == null)
      {
        ValidSources = new HashSet<string>();
      }
      else
      {
        ValidSources.Clear();
      }
    }

    protected override void PreProcessAllRecords(List<SourceItem> records)
    {
      // Only distinct non-empty codes are looked up. With none, no request is made, and
      // PreValidateRecord rejects empty codes before it consults ValidSources.
      List<string> sourceCodes = records.Where(si => !string.IsNullOrEmpty(si.source_code)).Select(t => t.source_code).Distinct().ToList();
      if (sourceCodes.Count > 0)
      {
        //  Pre-cache source code validity
        Parent.Log.Info(string.Format("Performing a lookup of {0} source codes against Magento", sourceCodes.Count));

        MagentoRestRequest restRequest = new MagentoRestRequest();
        restRequest.Resource = "inventory/sources";

        // The page size equals the number of codes requested, leaving room for one source per code
        // from the In filter on the comma-joined list, e.g. "default,store_a".
        SearchCriteria searchCriteria = new SearchCriteria()
        {
          page_size = sourceCodes.Count
        };

        searchCriteria.filter_groups.Add(new FilterGroup()
        {
          filters = new List<Filter>() { 
            new Filter() { 
              Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "source_code"), 
              Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Join(",", sourceCodes)), 
              condition_type_enum = ConditionTypeEnum.In
            } 
          }
        });

        restRequest.AddSearchCriteria(searchCriteria);

        var response = ApiClient.Execute<ListResponse<Source>>(restRequest);
        if (response != null && response.Data != null && response.StatusCode == HttpStatusCode.OK)
        {
          foreach (var source in response.Data.items)
          {
            ValidSources.Add(source.source_code);
          }
        }
        else
        {
          // Unlike a failed product batch below, a failed source lookup throws and stops
          // processing of all records.
          throw new Exception("An unexpected error occurred when trying to obtain a list of source codes from Magento.");
        }
      }

      List<string> distinctSKUs = records.Where(si => !string.IsNullOrEmpty(si.sku)).Select(t => t.sku).Distinct().ToList();
      if (distinctSKUs.Count > 0)
      {
        //  Pre-cache product types
        this.Parent.Log.Info(string.Format("Performing a lookup of {0} SKU codes against Magento", distinctSKUs.Count));

        // This is ceiling division into pages of 50. For 120 SKUs, 120 % 50 = 20, so there are 120
        // / 50 + 1 = 3 batches of 50, 50 and 20; 100 SKUs give exactly 2.
        int totalBatches = (distinctSKUs.Count % 50 == 0) ? (distinctSKUs.Count / 50) : ((distinctSKUs.Count / 50) + 1);
        for (int batchNumber = 0; batchNumber < totalBatches; batchNumber++)
        {
          List<string> skusInBatch = distinctSKUs.Skip(batchNumber * 50).Take(50).ToList();

          var restRequest = new MagentoRestRequest();
          restRequest.Resource = "products";

          SearchCriteria searchCriteria = new SearchCriteria()
          {
            page_size = 50
          };

          searchCriteria.filter_groups.Add(new FilterGroup()
          {
            filters = new List<Filter>() { 
              new Filter() { 
                Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "sku"), 
                Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Join(",", skusInBatch)), 
                condition_type_enum = ConditionTypeEnum.In
              } 
            }
          });

          restRequest.AddSearchCriteria(searchCriteria);

          try
          {
            RestResponse<ListResponse<Product>> response = ApiClient.Execute<ListResponse<Product>>(restRequest);
            if (response != null && response.Data != null && response.StatusCode == HttpStatusCode.OK)
            {
              // Each SKU in a successful batch gets an entry, null where no returned product has
              // that exact sku, so PreValidateRecord can tell "not found" apart from "lookup
              // failed".
              foreach (string sku in skusInBatch)
              {
                Product matchingProduct = response.Data.items.FirstOrDefault(p => p.sku == sku);

                ProductTypeCache.Add(sku, matchingProduct?.type_id);
              }
            }
            else
            {
              // A failed batch is only logged. Its SKUs get no cache entries, so their records
              // fail validation, while the other batches still run.
              Parent.Log.Error("An unexpected error occurred when trying to look up the following products in Magento: " + string.Join(", ", skusInBatch));
            }
          }
          catch (ConnectionException)
          {
            // Connection problems end the run instead of being logged for one batch.
            throw;
          }
          catch (Exception ex)
          {
            Parent.Log.Error("An error occurred when trying to look up the following products in Magento: " + string.Join(", ", skusInBatch), ex);
          }
        }
      }
    }

    protected override string RecordTypeName { get => "source_item"; }

    protected override bool PreValidateRecord(SourceItem record)
    {
      bool valid = true;

      if (string.IsNullOrEmpty(record.sku))
      {
        LogError(record, "A sku must be provided in the source item.", "Pre-Validation");
        valid = false;
      }
      else
      {
        // A missing entry means the SKU's lookup batch failed, since failed batches add no
        // entries; a null value means the lookup succeeded but Magento has no such product.
        string productTypeCode;
        if (!ProductTypeCache.TryGetValue(record.sku, out productTypeCode))
        {
          LogError(record, "The product record could not be looked up in Magento.", "Pre-Validation");
          valid = false;
        }
        else if (productTypeCode == null)
        {
          LogError(record, "The product record was not found in Magento.", "Pre-Validation");
          valid = false;
        }
        else if (productTypeCode == "bundle")
        {
          LogError(record, "The record has a product type of bundle. It is invalid to set multiple sources on a bundle product.", "Pre-Validation");
          valid = false;
        }
      }

      // Checked whatever the SKU result was, so every missing or invalid field is logged in one
      // pass.
      if (string.IsNullOrEmpty(record.source_code))
      {
        LogError(record, "A source_code must be provided in the source item.", "Pre-Validation");
        valid = false;
      }
      else
      {
        // Membership is an exact, case-sensitive match against the codes Magento returned.
        if (!ValidSources.Contains(record.source_code))
        {
          LogError(record, "An inventory source with code '" + record.source_code + "' was not found in Magento.", "Pre-Validation");
          valid = false;
        }
      }

      if (!record.quantity.HasValue)
      {
        LogError(record, "A qty must be provided in the source item.", "Pre-Validation");
        valid = false;
      }

      return valid;
    }

    protected override bool ProcessRecord(ref SourceItem record)
    {
      try
      {
        // Even a single record is sent as a one-element list, because Upload posts a list of
        // source items.
        this.Upload(new[] { record });
        return true;
      }
      catch (ConnectionException)
      {
        throw;
      }
      catch (Exception ex)
      {
        LogError(record, ex, "Upload Error");
      }

      return false;
    }

    protected override IEnumerable<bool> ProcessBatch(IEnumerable<SourceItem> records)
    {
      // A batch of one skips the batch attempt and goes straight to the single-record path below.
      if (records.Count() > 1)
      {
        //  Upsert as a batch
        try
        {
          this.Upload(records);
          // When the whole batch succeeds, each record is marked processed with one true per
          // record.
          return Enumerable.Repeat(true, records.Count());
        }
        catch (ConnectionException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // Batch errors are only logged at debug level; errors for individual records come from
          // the retries below.
          Parent.Log.Debug(string.Format("A batch of {0} source items failed to upload to {1} due to the following error, retrying as individual requests: {2}", records.Count(), "Magento", ex.Message));
        }
      }

      //  Upsert individually
      List<bool> returnValues = new List<bool>();
      // Each record is uploaded alone so a bad item fails by itself, and the results list keeps
      // one entry per record in input order.
      foreach (SourceItem record in records)
      {
        try
        {
          Upload(new[] { record });
          returnValues.Add(true);
        }
        catch (ConnectionException)
        {
          throw;
        }
        catch (Exception ex)
        {
          LogError(record, ex, "Upload Error");
          returnValues.Add(false);
        }
      }
      return returnValues;
    }

    private void Upload(IEnumerable<SourceItem> sourceItems)
    {
      MagentoRestRequest request = new MagentoRestRequest(GetTypeNameHandling());

      request.Method = Method.Post;
      request.Resource = "inventory/source-items";

      request.AddJsonBody(new SourceItemList()
      {
        sourceItems = sourceItems.ToList()
      });

      var response = ApiClient.Execute<SourceItem>(request);
      if (response != null)
      {
        //  Response is an array of parameters that failed to save.
        if (response.Content != null && response.Content.Equals("[]"))
        {
          // Only an empty array counts as success. Every item in the request is then recorded in
          // Truth under sku and source_code joined by a hyphen, e.g. "ABC-default".
          foreach (SourceItem record in sourceItems)
          {
            Core.RunTime.Truth.InsertRecord(record, record.sku + "-" + record.source_code, record.external_id, Parent.Id);
          }
        }
        else
        {
          // Any other body fails the whole request, so a batch upload falls back to single uploads
          // in ProcessBatch.
          throw new Exception(ApiClient.ParseErrorResponse(response));
        }
      }
      else
      {
        // A null response is also treated as a failure.
        throw new Exception("Failed to parse the response from the Magento API.");
      }
    }

    protected override Method GetUpdateMethod()
    {
      return Method.Post;
    }

    protected override string GetUpdateResource(SourceItem record)
    {
      // No per-record resource is given; Upload sends records to inventory/source-items itself.
      return null;
    }

    protected override string GetCreateResource(SourceItem record)
    {
      return null;
    }

    protected override string GetFriendlyRecordIdentifier(SourceItem record)
    {
      // The record is named by both keys only when both are present; otherwise the base identifier
      // is used.
      if (!string.IsNullOrEmpty(record.sku) && !string.IsNullOrEmpty(record.source_code))
      {
        return "source item with sku '" + record.sku + "' and source_code '" + record.source_code + "'";
      }
      else
      {
        return base.GetFriendlyRecordIdentifier(record);
      }
    }
  }
}
