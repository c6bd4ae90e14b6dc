using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static CloudCommerceProApi.CloudCommerceProStandIn;

namespace Quaberia.Ecommerce.CloudCommercePro.Tests
{
    public class CustomerTests
    {
        [Fact]
        public void ImportCustomerSageReferencesSetsTheAccountOfEachCustomer()
        {
            var ccp = CloudCommercePro.Start();
            XNamespace t = "http://tempuri.org/";
            foreach (var id in new[] { 11, 12, 13 })
            {
                ccp["customers"].Add(new XElement(t + "APICustomer", new XElement(t + "ID", id), new XElement(t + "Name", "Customer " + id)));
            }
            var import = new ImportCustomerSageAccountIdUpdates
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                InputFile = CloudCommercePro.NewFile("customers.xml", "<CustomerUpdates>"
                    + "<CustomerUpdate><ExternalId>S-11</ExternalId><CustomerID>11</CustomerID><SageAccountID>ACME01</SageAccountID></CustomerUpdate>"
                    + "<CustomerUpdate><ExternalId>S-13</ExternalId><CustomerID>13</CustomerID><SageAccountID>BAKER02</SageAccountID></CustomerUpdate>"
                    + "<CustomerUpdate><ExternalId>S-14</ExternalId><CustomerID>14</CustomerID><SageAccountID>NONE03</SageAccountID></CustomerUpdate>"
                    + "<CustomerUpdate><ExternalId>S-15</ExternalId><CustomerID>12</CustomerID></CustomerUpdate>"
                    + "</CustomerUpdates>"),
                SuccessFile = CloudCommercePro.NewFile("success.xml"),
                FailFile = CloudCommercePro.NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("ccp-import-customer-references", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "ACME01", null, "BAKER02" }, ccp["customers"].Select(c => Value(c, "SageAccountID")));
            Assert.Equal(new[] { "S-11", "S-13" }, CloudCommercePro.Records(import.SuccessFile).Select(r => (string)r.Element("ExternalId")));
            Assert.Equal(new[] { "S-14", "S-15" }, CloudCommercePro.Records(import.FailFile).Select(r => (string)r.Element("ExternalId")));
            Assert.Contains(run.Log.Errors, e => e.Contains("The customer 14 was not found."));
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to update customer 12: Missing SageAccountID."));
        }
    }
}
