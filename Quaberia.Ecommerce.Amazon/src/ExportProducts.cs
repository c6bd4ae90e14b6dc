/*
 * Looks up marketplace product matches for products read from the input file and writes them as
 * one indented XML document rooted at MatchingProducts. RunTask opens both files, then for each
 * enabled channel it should process, creates a client and calls GetProducts. GetProducts groups
 * the products by IdType and sends GetMatchingProductForId requests in batches of five IDs through
 * a throttling helper shared by all channels. SerializeResult writes each result as a
 * MatchingProduct element tagged with the channel's marketplace ID and name, and updates OutCount
 * and ErrorCount.
 */
using MarketplaceWebServiceProducts;
using MarketplaceWebServiceProducts.Model;
using MWSClientCsRuntime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Helpers;
using MWSProduct = Quaberia.Ecommerce.Amazon.Objects.Product;

namespace Quaberia.Ecommerce.Amazon
{
    /// <summary>
    /// Exports products from the Amazon marketplaces.
    /// </summary>
    [Serializable, TaskAttribute("Export Products", "Workflow"), HelpLinkAttribute("amazon-marketplace/export-products.html")]
    public class ExportProducts : ProductsBase
    {
        private ThrottlingHelper _throttlingHelper;

        #region Properties

        /// <summary>
        /// Gets or sets the input file.
        /// </summary>
        [Category("Export Settings"), DisplayName("Input File"), Description("The file containing the records you wish to process."), Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject InputFile { get; set; }

        #endregion Properties

        public ExportProducts()
            : base("export_products")
        {
            Name = "Export Products";
            // Passed to the throttling helper created at the start of each run.
            APICallDelay = 100;

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #region Events

        protected override QuaberiaObject RunTask(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            // Created once per run and shared by every channel processed below.
            _throttlingHelper = new ThrottlingHelper(APICallDelay, 100);

            using (Stream reader = InputFile.OpenRead("Input File"))
            using (Stream output_file = OutputFile.OpenWrite("Output File"))
            {
                var products = reader.Deserialize<Objects.ProductCollection>();

                // Counts input products once, not once per channel.
                InCount = products.Count;

                string logFormat = "Exporting from {0}";
                // CloseOutput makes disposing the XmlWriter also close the output stream.
                XmlWriterSettings settings = new XmlWriterSettings() { CloseOutput = true, Indent = true };

                using (XmlWriter writer = XmlWriter.Create(output_file, settings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("MatchingProducts");

                    foreach (var channel in Channels.GetEnabledChannelConnectionDetails(_connection))
                    {
                        if (ShouldProcessChannel(channel.ServiceUrl))
                        {
                            log.Info(string.Format(logFormat, channel.FriendlyChannelName));

                            var client = CreateClient(channel.Url, channel.AccessKey, channel.SecretKey);
                            GetProducts(client, channel.ServiceUrl, products, writer);
                        }
                    }

                    // WriteEndDocument closes any elements still open, so the document is
                    // completed even when GetProducts returns early on cancellation.
                    writer.WriteEndDocument();
                }
            }

            // There is no catch in this method, so an exception from reading, a request or writing
            // propagates out of RunTask and these lines are not reached.
            output.Value = OutputFile.ToTaskReturnFile();

            LastResult = !progress.Cancelled ? ResultCode.Success : ResultCode.Cancelled;

            return output;
        }

        /// <summary>
        /// The processed counter is local, so progress starts again from 0 for each channel and is
        /// measured against the total input count, including skipped products.
        /// </summary>
        public void GetProducts(MarketplaceWebServiceProductsClient client, ServiceUrl channel, List<MWSProduct> products, XmlWriter xmlWriter)
        {
            double processed = 0;
            string marketplaceId = _connection.GetMarketplaceId(channel);
            string marketplaceName;

            // Any channel not listed here, including UK, gets the UK marketplace name.
            switch (channel)
            {
                case ServiceUrl.CA:
                    marketplaceName = "Amazon.ca";
                    break;

                case ServiceUrl.DE:
                    marketplaceName = "Amazon.de";
                    break;

                case ServiceUrl.EG:
                    marketplaceName = "Amazon.eg";
                    break;

                case ServiceUrl.ES:
                    marketplaceName = "Amazon.es";
                    break;

                case ServiceUrl.FR:
                    marketplaceName = "Amazon.fr";
                    break;

                case ServiceUrl.IT:
                    marketplaceName = "Amazon.it";
                    break;

                case ServiceUrl.NL:
                    marketplaceName = "Amazon.nl";
                    break;

                case ServiceUrl.SA:
                    marketplaceName = "Amazon.sa";
                    break;

                case ServiceUrl.TR:
                    marketplaceName = "Amazon.tr";
                    break;

                case ServiceUrl.US:
                    marketplaceName = "Amazon.com";
                    break;

                default:
                    marketplaceName = "Amazon.co.uk";
                    break;
            }

            foreach (var productGroup in products.GroupBy((p) => p.IdType))
            {
                // Number of five-ID batches, rounded up; for example, 12 products give (12 - 1) /
                // 5 + 1 = 3 batches of 5, 5 and 2.
                int loopCount = (productGroup.Count() - 1) / 5 + 1;
                // Products with no IdType cannot be requested, so the whole group is logged and
                // added to ErrorCount, once for each channel processed.
                if (string.IsNullOrEmpty(productGroup.Key))
                {
                    Parent.Log.Error("Skipping the following products, no IdType was specified: " +
                        string.Join(", ", productGroup.Select((p) => p.Id)));
                    ErrorCount += productGroup.Count();
                }
                else
                {
                    for (int i = 0; i < loopCount; i++)
                    {
                        if (Parent.Progress.Cancelled)
                        {
                            // Leaves all groups at once; RunTask still ends the document.
                            return;
                        }

                        // Batch i takes items i*5 to i*5+4 of the group.
                        List<string> ids = productGroup.Skip<MWSProduct>(i * 5).Take(5).Select(p => p.Id).ToList();
                        GetMatchingProductForIdRequest request;

                        request = new GetMatchingProductForIdRequest();
                        request.MWSAuthToken = _connection.GetAuthToken(channel);
                        request.MarketplaceId = marketplaceId;
                        request.SellerId = _connection.GetSellerId(channel);
                        request.IdList = new IdListType() { Id = ids };
                        request.IdType = productGroup.Key;

                        var result = _throttlingHelper.SendRequest(r => client.GetMatchingProductForId(r), request, Parent.Log);

                        // Every result in the response is serialized, whether it holds products,
                        // an error or both.
                        foreach (GetMatchingProductForIdResult data in result.GetMatchingProductForIdResult)
                        {
                            SerializeResult(data, marketplaceId, marketplaceName, xmlWriter);
                        }

                        processed += ids.Count;

                        // For example, 10 of 40 products processed gives an update of 25.
                        Parent.Progress.Update((int)((processed / products.Count) * 100));
                    }
                }
            }
        }

        /// <summary>
        /// Writes one MatchingProduct element: the identifying attributes first, because attributes
        /// must come before child content, then a Products element if any products came back, then
        /// the error XML if present. OutCount grows by one per result with products, not per
        /// product, and ErrorCount by one per result with an error; a single result can add to
        /// both.
        /// </summary>
        private void SerializeResult(GetMatchingProductForIdResult result, string marketplaceId, string marketplaceName, XmlWriter writer)
        {
            writer.WriteStartElement("MatchingProduct");
            {
                writer.WriteAttributeString("Id", result.Id);
                writer.WriteAttributeString("IdType", result.IdType);
                writer.WriteAttributeString("Status", result.status);

                writer.WriteAttributeString("MarketplaceId", marketplaceId);
                writer.WriteAttributeString("MarketplaceName", marketplaceName);

                if (result.Products != null && result.Products.Product != null && result.Products.Product.Count > 0)
                {
                    writer.WriteStartElement("Products");
                    foreach (Product product in result.Products.Product)
                    {
                        WriteIndentedXml(((AbstractMwsObject)product).ToXML(), writer);
                    }
                    writer.WriteEndElement();

                    OutCount++;
                }

                if (result.Error != null)
                {
                    WriteIndentedXml(((AbstractMwsObject)result.Error).ToXML(), writer);
                    ErrorCount++;
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Parses the XML string into an element and writes it as real nodes, so it is nested and
        /// indented instead of escaped as text. Malformed XML makes XElement.Parse throw.
        /// </summary>
        private void WriteIndentedXml(string xml, XmlWriter writer)
        {
            var element = XElement.Parse(xml);
            element.WriteTo(writer);
        }

        #endregion Events
    }
}
