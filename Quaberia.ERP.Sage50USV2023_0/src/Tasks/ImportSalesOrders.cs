/*
 * Defines the Import Sales Orders workflow task: the constructor sets its name and default success
 * and fail file names. Each run copies the task's settings onto a new ImportSalesOrdersRuntime,
 * which does the import.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
  [Task("Import Sales Orders", "Workflow")]
  [HelpLink("sage-50-us/import-sales-orders.html")]
  public class ImportSalesOrders : BaseImportSalesDocument
  {
    public ImportSalesOrders() : base()
    {
      Name = "Import Sales Orders";
      SuccessFile.Value = "sage_50_us_import_sales_orders_success.xml";
      FailFile.Value = "sage_50_us_import_sales_orders_fail.xml";
    }

    protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
    {      
      // A fresh runtime per run keeps lookups and state from being shared between runs, and any
      // new task setting must be copied here too.
      var runtime = new ImportSalesOrdersRuntime
      {
        InputFile = InputFile,
        SuccessFile = SuccessFile,
        FailFile = FailFile,
        PreventDuplicates = PreventDuplicates,
        AutoCreateCustomers = AutoCreateCustomers,
        AutoGenerateAccountId = AutoGenerateAccountId,
        MatchCustomersOn = MatchCustomersOn,
        AutoCreateInventoryItems = AutoCreateInventoryItems,
        UseItemGlAccount = UseItemGlAccount,
      };
      return runtime.Run(this, progress, log, input);
    }
  }
}
