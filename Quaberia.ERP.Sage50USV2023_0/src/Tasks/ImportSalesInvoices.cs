/*
 * Defines the workflow task that imports sales invoices: it holds the import settings, sets their
 * defaults and output file names when it is constructed, and on each run copies them into a new
 * ImportSalesInvoicesRuntime, which performs the import.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
  [Task("Import Sales Invoices", "Workflow")]
  [HelpLink("sage-50-us/import-sales-invoices.html")]
  public class ImportSalesInvoices : BaseImportSalesDocument
  {
    /// <summary>
    /// On by default, so invoices use the next available reference number unless this is turned
    /// off.
    /// </summary>
    [Category("Import Settings")]
    [DisplayName("Auto Generate Reference Numbers")]
    [Description("Optionally enable this setting to use the next available reference number.")]
    public bool AutoGenerateReferenceNumbers { get; set; } = true;

    /// <summary>
    /// Customer auto-creation and account ID generation default to on, and the list of customer
    /// match rules starts empty.
    /// </summary>
    public ImportSalesInvoices()
    {
      AutoCreateCustomers = true;
      AutoGenerateAccountId = true;
      MatchCustomersOn = new List<MatchCustomersEnum>();
      Name = "Import Sales Invoices";
      SuccessFile.Value = (object) "sage_50_us_import_sales_invoices_success.xml";
      FailFile.Value = (object) "sage_50_us_import_sales_invoices_fail.xml";
    }

    protected override QuaberiaObject RunInternal(
      IProgress progress,
      ILog log,
      QuaberiaObject input)
    {
      // A new runtime is built for each run, using the settings as they stand at that moment; a
      // setting not copied here has no effect on the import.
      return new ImportSalesInvoicesRuntime()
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
        AutoGenerateReferenceNumbers = AutoGenerateReferenceNumbers
      }.Run<ImportSalesInvoices>(this, progress, log, input);
    }
  }
}
