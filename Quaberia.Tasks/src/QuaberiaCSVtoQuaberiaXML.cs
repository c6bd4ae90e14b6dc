/*
 * Both passes run as child tasks under this task's Parent, linked by a temporary file that is
 * deleted whatever the outcome. The selected mapping sets the root and row element names for the
 * first pass and picks the embedded stylesheet for the second. Child progress goes to
 * NullProgress, so this task's own progress moves only from 0 to complete.
 */
namespace Quaberia.Tasks
{
    using System;
    using System.CodeDom;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Interfaces;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;
    using Quaberia.Core.Progress;
    using Quaberia.Documents.CSV;
    using Quaberia.Documents.XML;

    /// <summary>
    /// Converts a CSV file to Quaberia XML in two passes: a generic CSV-to-XML step writes to a temp
    /// file, then a mapping-specific XSLT turns that into the output file.
    /// </summary>
    [Serializable]
    [SystemAttribute("Other", "Quaberia")]
    [TaskAttribute("Quaberia CSV to Quaberia XML", "Workflow")]
    [HelpLink("quaberia-core/quaberia-csv-to-quaberia-xml.html")]
    public class QuaberiaCSVtoQuaberiaXML : Task
    {
        public QuaberiaCSVtoQuaberiaXML()
        {
            Name = "Quaberia CSV to Quaberia XML";
            InputFile = new ZO(Core.Objects.QuaberiaObjectType.FileValue);
            // A new task starts with the Customers mapping.
            Mapping = MappingSpecification.Customers;
            OutputFile = new ZO(Core.Objects.QuaberiaObjectType.FileValue);
        }

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Input File")]
        [System.ComponentModel.Description("The file containing the records you wish to process.")]
        public ZO InputFile { get; set; }

        [System.ComponentModel.Category("Auto Mapper Settings")]
        [System.ComponentModel.DisplayName("Mapping")]
        [System.ComponentModel.Description("This setting determines the mapping configuration from A to B.")]
        public MappingSpecification Mapping { get; set; }

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Output File")]
        [System.ComponentModel.Description("The file to save the exported records to.")]
        public ZO OutputFile { get; set; }
        // Methods

        protected override ZO RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO(Core.Objects.QuaberiaObjectType.FileValue);
            // The three counters are reset to zero at the start of every run.
            this.OutCount = this.ErrorCount = this.InCount = 0;
            // GetTempFileName creates an empty file and returns its path, so the first pass writes
            // to a file that already exists.
            string tempFile = System.IO.Path.GetTempFileName();
            try
            {
                // CsvToXml is driven as an ordinary task object: its properties are set, then Run
                // is called, and its return value is not used.
                CsvToXml toXmlTask = new CsvToXml { Parent = this.Parent };
                toXmlTask.InputFile = this.InputFile;
                // The temp path is the first pass's output and, further down, the second pass's
                // input.
                toXmlTask.OutputFile = tempFile;

                // Each mapping names the XML root and the element for one CSV row; StockRecords
                // produces Products and Product rather than names taken from the enum value. A
                // mapping with no case leaves Root and Row as CsvToXml has them.
                switch (this.Mapping)
                {
                    case MappingSpecification.Customers:
                        toXmlTask.Root = "Customers";
                        toXmlTask.Row = "Customer";
                        break;
                    case MappingSpecification.Suppliers:
                        toXmlTask.Root = "Suppliers";
                        toXmlTask.Row = "Supplier";
                        break;
                    case MappingSpecification.SalesOrders:
                        toXmlTask.Root = "SalesOrders";
                        toXmlTask.Row = "SalesOrder";
                        break;
                    case MappingSpecification.PurchaseOrders:
                        toXmlTask.Root = "PurchaseOrders";
                        toXmlTask.Row = "PurchaseOrder";
                        break;
                    case MappingSpecification.Invoices:
                        toXmlTask.Root = "Invoices";
                        toXmlTask.Row = "Invoice";
                        break;
                    case MappingSpecification.Transactions:
                        toXmlTask.Root = "Transactions";
                        toXmlTask.Row = "Transaction";
                        break;
                    case MappingSpecification.StockTransactions:
                        toXmlTask.Root = "StockTransactions";
                        toXmlTask.Row = "StockTransaction";
                        break;
                    case MappingSpecification.StockRecords:
                        toXmlTask.Root = "Products";
                        toXmlTask.Row = "Product";
                        break;
                }

                // A fresh empty ZO is passed as input, so the workflow input given to this task is
                // not handed on.
                toXmlTask.Run(new NullProgress(), log, new ZO());

                XsltTransform xsltTask = new XsltTransform { Parent = this.Parent };
                xsltTask.InputFile = tempFile;
                // OutputFile goes straight to the second pass, so its value, not the temp file,
                // names the final result.
                xsltTask.OutputFile = OutputFile;
                // The stylesheet comes from embedded resources; Transactions and StockTransactions
                // share the same one.
                switch (this.Mapping)
                {
                    case MappingSpecification.Customers:
                        // The resource text is wrapped in a StaticValue ZO, converted to a string,
                        // then wrapped again, so XsltFile holds the stylesheet text itself rather
                        // than a path.
                        string customersXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.QuaberiaCSVToQuaberiaCustomer);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, customersXslt);
                        break;
                    case MappingSpecification.Suppliers:
                        string suppliersXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.QuaberiaCSVToQuaberiaSupplier);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, suppliersXslt);
                        break;
                    case MappingSpecification.SalesOrders:
                        string salesOrdersXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.QuaberiaCSVToQuaberiaSO);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, salesOrdersXslt);
                        break;
                    case MappingSpecification.PurchaseOrders:
                        string purchaseOrdersXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.QuaberiaCSVtoQuaberiaPO);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, purchaseOrdersXslt);
                        break;
                    case MappingSpecification.Invoices:
                        string invoicesXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.QuaberiaCSVToQuaberiaInvoices);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, invoicesXslt);
                        break;
                    case MappingSpecification.Transactions:
                        string transactionsXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.QuaberiaCSVToQuaberia);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, transactionsXslt);
                        break;
                    case MappingSpecification.StockTransactions:
                        string stockTransactionsXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.QuaberiaCSVToQuaberia);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, stockTransactionsXslt);
                        break;
                    case MappingSpecification.StockRecords:
                        string stockRecordsXslt = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, Properties.Resources.CSVToQuaberiaProducts);
                        xsltTask.XsltFile = new ZO(Core.Objects.QuaberiaObjectType.StaticValue, stockRecordsXslt);
                        break;
                }

                // Success here means both Run calls returned without throwing; this method reads
                // no result from the child tasks.
                xsltTask.Run(new NullProgress(), log, new ZO());

                this.LastResult = Core.Objects.ResultCode.Success;
            }
            catch (Exception ex)
            {
                // An exception from either pass lands here, and the finally block still deletes
                // the temp file.
                log.Error(ex);
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            finally
            {
                // File.Delete does not throw when the file is missing, and placing it in finally
                // removes the temp file on both success and failure.
                System.IO.File.Delete(tempFile);
            }
            progress.Complete();
            // This is the FileValue created at the start; neither pass assigns to it.
            return output;
        }
    }
}
