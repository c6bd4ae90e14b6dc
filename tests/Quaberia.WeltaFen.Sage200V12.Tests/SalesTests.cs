using System.Linq;
using Quaberia.Tests.Shared;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V12.Tests.TradingCompany;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// The v12 sales order update writes the priority and the header and line analysis codes of open
    /// orders (a line named by its id, not an earlier line of its SKU) and puts back their status;
    /// an order on hold, a numeric priority and an unknown order go to the fail file (an order on
    /// hold whose update fails stays on hold), and an unmatched item only gets an error.
    /// </summary>
    public class SalesTests
    {
        [Fact]
        public void UpdateSalesOrders()
        {
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "UPD12"), ("CustomerAccountName", "Update Customer"), ("DefaultTaxCodeID", StandardRate));
            long Order(string number, DocumentStatusEnum status)
            {
                var type = Add("DocumentType", ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));
                return Add("SOPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("DocumentTypeID", type),
                    ("DocumentStatus", (long)status), ("SLCustomerAccountID", customer), ("DocumentPrintStatus", Sage.Accounting.Common.DocumentPrintStatusEnum.prnPrinted));
            }
            var region = Add("AnalysisCode", ("Name", "Region"), ("AllowOvertype", true));
            var project = Add("AnalysisCode", ("Name", "Project"), ("AllowOvertype", true));
            Add("AnalysisCodeMapping", ("EntityTable", "SOPOrderReturn"), ("FriendlyPropertyName", "Region"), ("PropertyName", "AnalysisCode1"), ("AnalysisCodeID", region));
            Add("AnalysisCodeMapping", ("EntityTable", "SOPOrderReturnLine"), ("FriendlyPropertyName", "Project"), ("PropertyName", "AnalysisCode2"), ("AnalysisCodeID", project));
            var first = Order("SO1201", DocumentStatusEnum.EnumDocumentStatusLive);
            Order("SO1202", DocumentStatusEnum.EnumDocumentStatusOnHold);
            Order("SO1203", DocumentStatusEnum.EnumDocumentStatusLive);
            Order("SO1204", DocumentStatusEnum.EnumDocumentStatusOnHold);
            Order("SO1205", DocumentStatusEnum.EnumDocumentStatusOnHold);
            var boltLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "BOLT-12"), ("LineQuantity", 4m), ("PrintSequenceNumber", 1L));
            var nutLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "NUT-12"), ("LineQuantity", 2m), ("PrintSequenceNumber", 2L));
            var pinLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "PIN-12"), ("LineQuantity", 1m), ("PrintSequenceNumber", 3L));
            var secondPinLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "PIN-12"), ("LineQuantity", 1m), ("PrintSequenceNumber", 4L));

            SalesOrder Update(string number, string priority, string area)
            {
                var order = new SalesOrder { Id = number, SalesOrderNumber = number, Priority = priority };
                order.AnalysisCodes.Add(new AnalysisCode { Name = "Region", Value = area });
                return order;
            }
            var input = new WeltaFen.Objects.Company();
            var updated = Update("SO1201", "c", "North");
            var nut = new Item { Sku = "nut-12" };
            nut.AnalysisCodes.Add(new AnalysisCode { Name = "Project", Value = "P-12" });
            updated.SalesOrderItems.Add(nut);
            var washer = new Item { Sku = "WASHER" };
            washer.AnalysisCodes.Add(new AnalysisCode { Name = "Project", Value = "P-1" });
            updated.SalesOrderItems.Add(washer);
            // The second of two lines of the same SKU, named by its line id.
            var pin = new Item { UniqueId = secondPinLine.ToString(), Sku = "PIN-12" };
            pin.AnalysisCodes.Add(new AnalysisCode { Name = "Project", Value = "P-7" });
            updated.SalesOrderItems.Add(pin);
            input.SalesOrders.Add(updated);
            var held = Update("SO1202", null, "South");
            held.IgnoreOrderOnHold = true;
            input.SalesOrders.Add(held);
            input.SalesOrders.Add(Update("SO1203", "7", "East"));
            input.SalesOrders.Add(Update("SO1204", null, "West"));
            input.SalesOrders.Add(Update("SO9999", null, "West"));
            // An order on hold whose update fails after it was set live.
            var heldAndInvalid = Update("SO1205", "9", "West");
            heldAndInvalid.IgnoreOrderOnHold = true;
            input.SalesOrders.Add(heldAndInvalid);
            var files = Files("v12-soupdates", input);
            var task = new UpdateSalesOrders { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-soupdates", null, task);

            var orders = Rows("SOPOrderReturn").ToDictionary(r => (string)r["DocumentNo"]);
            Assert.True(orders["SO1201"].TryGetValue("AnalysisCode1", out var north) && "North".Equals(north), log.All);
            Assert.Equal("C", orders["SO1201"]["Priority"]);
            Assert.Equal((long)DocumentStatusEnum.EnumDocumentStatusLive, orders["SO1201"]["DocumentStatus"]);
            Assert.Equal("South", orders["SO1202"]["AnalysisCode1"]);
            Assert.Equal((long)DocumentStatusEnum.EnumDocumentStatusOnHold, orders["SO1202"]["DocumentStatus"]);
            Assert.False(orders["SO1204"].ContainsKey("AnalysisCode1"));
            Assert.Equal((long)DocumentStatusEnum.EnumDocumentStatusOnHold, orders["SO1205"]["DocumentStatus"]);
            var lines = Rows("SOPOrderReturnLine").ToDictionary(r => r["SOPOrderReturnLineID"]);
            Assert.Equal("P-12", lines[nutLine]["AnalysisCode2"]);
            Assert.False(lines[boltLine].ContainsKey("AnalysisCode2"));
            Assert.Equal("P-7", lines[secondPinLine]["AnalysisCode2"]);
            Assert.False(lines[pinLine].ContainsKey("AnalysisCode2"));
            var done = Output(files.Success).SalesOrders;
            Assert.Equal(new[] { "SO1201", "SO1202" }, done.Select(o => o.Id));
            Assert.Contains(done[0].SalesOrderItems[1].Errors, e => e.Description.StartsWith("Unable to find a matching item line with Sku WASHER"));
            var failed = Output(files.Fail).SalesOrders.ToDictionary(o => o.Id);
            Assert.Equal(new[] { "SO1203", "SO1204", "SO9999", "SO1205" }, failed.Keys);
            Assert.Contains(failed["SO1203"].Errors, e => e.Description.StartsWith("Value provided for Priority '7'") && e.Description.EndsWith("is invalid as a number was used"));
            Assert.Contains(failed["SO1204"].Errors, e => e.Description.EndsWith("is on hold in Sage therefore cannot be updated."));
            Assert.Contains(failed["SO9999"].Errors, e => e.Description.StartsWith("Could not find"));
        }
    }
}
