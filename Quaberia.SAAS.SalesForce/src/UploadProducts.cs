/*
 * Imports products from an XML file into Salesforce Product2 records, then sets their prices in
 * the standard pricebook. RunInternal matches each product's SKU against existing ProductCode
 * values. Matches go, with their Id, into an update document; the rest go into an insert document.
 * UploadSalesforceProducts transforms each non-empty document with the XSLT and sends it through a
 * BulkSalesforce task. Products are then fetched again, and prices are written as PricebookEntry
 * creates or updates over SOAP in batches of 200. The paged fetch methods share the queryLocater
 * cursor, so each fetch has to run to completion before the next one starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Xml;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.com.salesforce;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable]
    [Task("Import Products", "Workflow")]
    [HelpLink("salesforce/import-products-bulk.html")]
    public class UploadProducts : SalesforceSoapBase
    {
        private IProgress _progress;
        private ILog _log;

        /// <summary>
        /// Query cursor shared by both paged fetch methods. When it is empty, the next page call
        /// starts a new SOQL query; otherwise it continues with queryMore. Each fetch loop runs
        /// until the result reports done, which empties it again, so two fetches must not be
        /// interleaved.
        /// </summary>
        private string queryLocater = string.Empty;

        [Category("Salesforce Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the raw product data to upload to Salesforce. The contents of this file will be transformed using the XSLT file provided before being uploaded to Salesforce.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Salesforce Settings")]
        [DisplayName("XPath Query")]
        [Description("The XPath query to get individual product records from the input file.")]
        public QuaberiaObject XPathQuery { get; set; }

        /// <summary>
        /// Its value must match Product2.ProductCode on Salesforce, because both the insert/update
        /// split and the pricebook matching look SKUs up by ProductCode.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("XML SKU Field")]
        [Description("The XPath query (relative to the one provided in the XPath Query setting) to get the SKU code from a product record in the input file.")]
        public QuaberiaObject XmlSkuField { get; set; }

        [Category("Salesforce Settings")]
        [DisplayName("XML Price Field")]
        [Description("The XPath query (relative to the one provided in the XPath Query setting) to get the price from a product record in the input file.")]
        public QuaberiaObject XmlPriceField { get; set; }

        [Category("Salesforce Settings")]
        [DisplayName("XSLT File")]
        [Description("The XSLT file to use to transform the input file to Product2 objects in the Salesforce XML format.")]
        public QuaberiaObject XsltFile { get; set; }

        /// <summary>
        /// Changes two things: the PricebookEntry query also filters by the corporate currency, and
        /// new entries carry a fifth CurrencyIsoCode field.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Multi-currency")]
        [Description("Set to true if your Salesforce organisation has multi-currency enabled.")]
        public bool MultiCurrency { get; set; }
        
        /// <summary>
        /// The input and XSLT settings are file values, the XPath settings are static values, and
        /// multi-currency starts off.
        /// </summary>
        public UploadProducts()
        {
            Name = "Import Products";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            XPathQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            XmlSkuField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            XmlPriceField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            XsltFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            MultiCurrency = false;
        }

        /// <summary>
        /// Runs the whole import: splits products into inserts and updates, uploads both through
        /// the bulk task, then creates or updates standard pricebook prices. Any exception is
        /// logged and turns the result into Fail. Progress is completed either way, and the
        /// returned object is always a new empty one.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject rtnVal = new QuaberiaObject();
            _progress = progress;
            _log = log;
            try
            {
                // The stream is read twice, once into a DOM and once by a forward reader, so it
                // must be seekable. It is opened before connecting and disposed when the block
                // ends.
                using (Stream s = InputFile.OpenRead("Input File"))
                {
                    if (Connect())
                    {
                        string xpathQuery = XPathQuery;
                        string xmlSkuField = XmlSkuField;
                        string xmlPriceField = XmlPriceField;
                        XmlDocument srcDoc = new XmlDocument();
                        srcDoc.Load(s);
                        // Load leaves the stream at its end; rewinding lets the XmlReader read the
                        // same content from the start.
                        s.Position = 0;
                        XmlReader reader = XmlReader.Create(s);
                        // Products are recognised by element name only. With a query such as
                        // /Catalog/Products/Product, prodNode is Product, and a Product element at
                        // any depth counts.
                        string prodNode = XmlHelper.GetLastXPathPart(xpathQuery);
                        int newCount = 0;
                        XmlDocument newDoc = XmlHelper.CreateXmlDocument();
                        // The three documents share the wrapper structure built from the XPath.
                        // sourceDoc holds every product as read, while newDoc and updateDoc
                        // receive imported copies, so the XSLT sees the same layout for inserts
                        // and updates.
                        XmlNode newNode = XmlHelper.CreateXmlStructure(newDoc, srcDoc, xpathQuery);
                        int updateCount = 0;
                        XmlDocument updateDoc = XmlHelper.CreateXmlDocument();
                        XmlNode updateNode = XmlHelper.CreateXmlStructure(updateDoc, srcDoc, xpathQuery);
                        XmlDocument sourceDoc = XmlHelper.CreateXmlDocument();
                        XmlNode sourceNode = XmlHelper.CreateXmlStructure(sourceDoc, srcDoc, xpathQuery);
                        Hashtable priceList = new Hashtable();
                        // Maps ProductCode to Product2 Id for every existing product; SKUs absent
                        // from this table become inserts.
                        Hashtable productIds = FetchSalesforceProducts();
                        // The loop ends when Read returns false at the end of input. Products that
                        // follow each other directly are caught by the first test, without an
                        // extra Read that would step past them.
                        while ((reader.NodeType == XmlNodeType.Element && reader.Name == prodNode) || reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == prodNode)
                            {
                                // ReadNode advances the reader past the whole element, onto the node
                                // after this product, which the loop looks at before reading on.
                                XmlNode product = sourceNode.AppendChild(sourceDoc.ReadNode(reader));
                                XmlNode skuNode = product.SelectSingleNode(xmlSkuField);
                                if (skuNode == null)
                                {
                                    // A product without a SKU stops the whole run before anything
                                    // is uploaded, since uploads happen only after the loop; the
                                    // catch below turns it into Fail.
                                    throw new Exception("Sku node cannot be null.");
                                }
                                // Attribute and text nodes carry the SKU in Value; an element has
                                // a null Value, so its InnerText is used instead.
                                string sku = skuNode.Value ?? skuNode.InnerText;
                                // The Hashtable indexer gives null for an unknown SKU, which
                                // routes the product to the insert document.
                                string productId = (string)productIds[sku];
                                if (!string.IsNullOrEmpty(productId))
                                {
                                    // The Id element is added before importing, so the update copy
                                    // carries the Salesforce Id the bulk update needs; insert
                                    // copies never get one.
                                    XmlNode id = sourceDoc.CreateElement("Id");
                                    id.InnerText = productId;
                                    product.AppendChild(id);
                                    updateNode.AppendChild(updateDoc.ImportNode(product, true));
                                    updateCount++;
                                }
                                else
                                {
                                    newNode.AppendChild(newDoc.ImportNode(product, true));
                                    newCount++;
                                }
                                // Prices are optional: when no price XPath is set, or a product
                                // has no price node, that product gets no pricebook entry.
                                if (!string.IsNullOrEmpty(xmlPriceField))
                                {
                                    XmlNode priceNode = product.SelectSingleNode(xmlPriceField);
                                    if (priceNode != null)
                                    {
                                        string price = priceNode.Value ?? priceNode.InnerText;
                                        // Hashtable.Add throws on a SKU that already has a price,
                                        // so two priced products with the same SKU fail the run
                                        // before anything is uploaded.
                                        priceList.Add(sku, price);
                                    }
                                }
                            }
                        }
                        // Counts every product element read, inserts plus updates.
                        InCount = newCount + updateCount;
                        if (newCount > 0)
                        {
                            // UploadSalesforceProducts throws when the bulk task fails, so a
                            // failed insert skips the update and all pricing.
                            UploadSalesforceProducts(newDoc, OperationTypeEnum.insert, progress, log);
                        }
                        else
                        {
                            log.Debug("No products were found to insert into Salesforce", LogLevelEnum.Task);
                        }
                        if (updateCount > 0)
                        {
                            UploadSalesforceProducts(updateDoc, OperationTypeEnum.update, progress, log);
                        }
                        else
                        {
                            log.Debug("No products were found to update on Salesforce", LogLevelEnum.Task);
                        }
                        // Reached only when each upload either succeeded or was skipped, since a
                        // failed one throws.
                        OutCount = InCount;
                        if (priceList.Count > 0)
                        {
                            // The pricebook Id is empty when no standard pricebook is found, and
                            // the base currency is null unless multi-currency is on.
                            string pricebookId = FetchStandardPricebookId();
                            string baseCurrency = FetchBaseCurrency();
                            Hashtable pricebookEntries = FetchSalesforcePricebookEntries(pricebookId, baseCurrency);
                            // Products are fetched again so that the ones inserted above now have
                            // Ids for their pricebook entries. queryLocater is empty again because
                            // the earlier fetch loops ran to completion.
                            productIds = FetchSalesforceProducts();
                            ArrayList newPriceBookEntries = new ArrayList();
                            ArrayList updatePriceBookEntries = new ArrayList();
                            foreach (string sku in priceList.Keys)
                            {
                                // A priced SKU that still has no Product2 record is skipped
                                // without a message.
                                string productId = (string)productIds[sku];
                                if (!string.IsNullOrEmpty(productId))
                                {
                                    string priceEntryId = (string)pricebookEntries[sku];
                                    sObject sfPriceBook = new sObject();
                                    sfPriceBook.type = "PricebookEntry";
                                    // If there is no entry for this SKU in the standard pricebook
                                    // (and base currency), a create is built with price,
                                    // pricebook, product and UseStandardPrice false. Otherwise an
                                    // update is built against the existing entry Id.
                                    if (string.IsNullOrEmpty(priceEntryId))
                                    {
                                        if (MultiCurrency)
                                        {
                                            // Five slots when multi-currency is on, so that index
                                            // 4 can hold CurrencyIsoCode; otherwise four, matching
                                            // the fields filled below.
                                            sfPriceBook.Any = new XmlElement[5];
                                        }
                                        else
                                        {
                                            sfPriceBook.Any = new XmlElement[4];
                                        }
                                        // Elements are created from sourceDoc only to fill the
                                        // SOAP Any array; the price text is passed on exactly as
                                        // read from the input.
                                        XmlElement unitPrice = sourceDoc.CreateElement("UnitPrice");
                                        unitPrice.InnerText = (string)priceList[sku];
                                        sfPriceBook.Any[0] = unitPrice;
                                        unitPrice = sourceDoc.CreateElement("Pricebook2Id");
                                        unitPrice.InnerText = pricebookId;
                                        sfPriceBook.Any[1] = unitPrice;
                                        unitPrice = sourceDoc.CreateElement("Product2Id");
                                        unitPrice.InnerText = productId;
                                        sfPriceBook.Any[2] = unitPrice;
                                        unitPrice = sourceDoc.CreateElement("UseStandardPrice");
                                        unitPrice.InnerText = "false";
                                        sfPriceBook.Any[3] = unitPrice;
                                        if (MultiCurrency)
                                        {
                                            unitPrice = sourceDoc.CreateElement("CurrencyIsoCode");
                                            unitPrice.InnerText = baseCurrency;
                                            sfPriceBook.Any[4] = unitPrice;
                                        }
                                        newPriceBookEntries.Add(sfPriceBook);
                                    }
                                    else
                                    {
                                        // Updates send only the entry Id, the new price and
                                        // UseStandardPrice.
                                        sfPriceBook.Any = new XmlElement[3];
                                        XmlElement unitPrice = sourceDoc.CreateElement("Id");
                                        unitPrice.InnerText = priceEntryId;
                                        sfPriceBook.Any[0] = unitPrice;
                                        unitPrice = sourceDoc.CreateElement("UnitPrice");
                                        unitPrice.InnerText = (string)priceList[sku];
                                        sfPriceBook.Any[1] = unitPrice;
                                        unitPrice = sourceDoc.CreateElement("UseStandardPrice");
                                        unitPrice.InnerText = "false";
                                        sfPriceBook.Any[2] = unitPrice;
                                        updatePriceBookEntries.Add(sfPriceBook);
                                    }
                                }
                            }
                            // progressValue is a float so the ratio is not truncated to zero by
                            // integer division. With 450 new entries and none to update, the
                            // batches are 200, 200 and 50, and progress reads 44, 88 and 100.
                            float progressValue = 0;
                            int total = newPriceBookEntries.Count + updatePriceBookEntries.Count;
                            while (newPriceBookEntries.Count > 0)
                            {
                                // Each SOAP create call takes up to 200 records. The loop moves
                                // them out of the list, so it ends once the list is empty.
                                int batchSize = 200;
                                if (newPriceBookEntries.Count < batchSize)
                                {
                                    batchSize = newPriceBookEntries.Count;
                                }
                                sObject[] salesForceObjects = new sObject[batchSize];
                                for (int i = 0; i < batchSize; i++)
                                {
                                    // Always takes index 0 and removes it, so entries go out in
                                    // the order they were added.
                                    salesForceObjects[i] = (sObject)newPriceBookEntries[0];
                                    newPriceBookEntries.RemoveAt(0);
                                }
                                Connection.SFService.create(salesForceObjects);
                                progressValue += batchSize;
                                progress.Update((int)((progressValue / total) * 100));
                            }
                            // Updates go out in the same 200-record batches after all creates, and
                            // they continue the same progress count toward total.
                            while (updatePriceBookEntries.Count > 0)
                            {
                                int batchSize = 200;
                                if (updatePriceBookEntries.Count < batchSize)
                                {
                                    batchSize = updatePriceBookEntries.Count;
                                }
                                sObject[] salesForceObjects = new sObject[batchSize];
                                for (int i = 0; i < batchSize; i++)
                                {
                                    salesForceObjects[i] = (sObject)updatePriceBookEntries[0];
                                    updatePriceBookEntries.RemoveAt(0);
                                }
                                Connection.SFService.update(salesForceObjects);
                                progressValue += batchSize;
                                progress.Update((int)((progressValue / total) * 100));
                            }
                            // Pricing ran, so the run counts as Success.
                            LastResult = ResultCode.Success;
                        }
                        else if (InCount > 0)
                        {
                            // Products were uploaded, but none had a price.
                            LastResult = ResultCode.Success;
                        }
                        else
                        {
                            // No product element matched, so nothing was sent.
                            LastResult = ResultCode.SuccessNoData;
                        }
                    }
                    else
                    {
                        LastResult = LastResult;
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers the SKU and duplicate-price errors above, failed bulk uploads and failing
                // SOAP calls alike.
                log.Error(ex);
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return rtnVal;
        }

        /// <summary>
        /// Returns the Id of the first standard Pricebook2 record, or an empty string when the
        /// query returns none.
        /// </summary>
        private string FetchStandardPricebookId()
        {
            string rtnVal = string.Empty;
            string query = "SELECT Id from Pricebook2 WHERE IsStandard = TRUE";
            QueryResult queryResult = Connection.SFService.query(query);
            if (queryResult.size > 0)
            {
                rtnVal = queryResult.records[0].Id;
            }
            return rtnVal;
        }

        /// <summary>
        /// Calls the page method until it reports done, collecting ProductCode to PricebookEntry Id
        /// pairs from every page into one table.
        /// </summary>
        private Hashtable FetchSalesforcePricebookEntries(string id, string baseCurrency)
        {
            Hashtable rtnVal = new Hashtable();
            while (!FetchSalesforcePricebookEntries(id, rtnVal, baseCurrency))
            {
            }
            return rtnVal;
        }

        /// <summary>
        /// Fetches one page of entries: a new query when queryLocater is empty, otherwise the next
        /// page from it. Returns true when there are no more pages; otherwise it stores the locator
        /// for the following call.
        /// </summary>
        private bool FetchSalesforcePricebookEntries(string id, Hashtable rtnVal, string baseCurrency)
        {
            QueryResult queryResult = null;
            if (string.IsNullOrEmpty(queryLocater))
            {
                // Limited to entries in the given pricebook. Values are escaped because they are
                // placed inside SOQL string literals.
                string query = $"SELECT Id, ProductCode FROM PricebookEntry WHERE PricebookEntry.Pricebook2Id = '{EscapeSoql(id)}'";
                if (MultiCurrency)
                {
                    query += $" AND PricebookEntry.CurrencyIsoCode = '{EscapeSoql(baseCurrency)}'";
                }
                queryResult = Connection.SFService.query(query);
            }
            else
            {
                queryResult = Connection.SFService.queryMore(queryLocater);
            }
            // An empty result ends paging without touching queryLocater.
            if (queryResult.size == 0)
            {
                return true;
            }
            foreach (sObject sObject in queryResult.records)
            {
                string productCode = sObject.Any.Search("ProductCode");
                if (!string.IsNullOrEmpty(productCode))
                {
                    // Keyed by ProductCode to line up with the input SKUs. A later record with the
                    // same code overwrites an earlier one, and records without a code are left
                    // out.
                    rtnVal[productCode] = sObject.Id;
                }
            }
            // Emptying the locator when done lets the next fetch, of either kind, start with a new
            // query.
            queryLocater = queryResult.done ? string.Empty : queryResult.queryLocator;
            return queryResult.done;
        }

        /// <summary>
        /// Escapes a value for a single-quoted SOQL literal. Backslashes are doubled first, so the
        /// backslashes added before quotes are not doubled again: O'Brien becomes O\'Brien, and a\b
        /// becomes a\\b. Null is returned as null.
        /// </summary>
        private static string EscapeSoql(string value)
        {
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Builds a ProductCode to Product2 Id table across all pages of the product query.
        /// </summary>
        private Hashtable FetchSalesforceProducts()
        {
            Hashtable rtnVal = new Hashtable();
            while (!FetchSalesforceProducts(rtnVal))
            {
            }
            return rtnVal;
        }

        /// <summary>
        /// Fetches one page of Product2 records, following the same queryLocater protocol as the
        /// pricebook page method and sharing its field.
        /// </summary>
        private bool FetchSalesforceProducts(Hashtable rtnVal)
        {
            QueryResult queryResult = null;
            if (string.IsNullOrEmpty(queryLocater))
            {
                string query = "SELECT Id, ProductCode FROM Product2";
                queryResult = Connection.SFService.query(query);
            }
            else
            {
                queryResult = Connection.SFService.queryMore(queryLocater);
            }
            if (queryResult.size == 0)
            {
                return true;
            }
            foreach (sObject sObject in queryResult.records)
            {
                string productCode = sObject.Any.Search("ProductCode");
                if (!string.IsNullOrEmpty(productCode))
                {
                    rtnVal[productCode] = sObject.Id;
                }
            }
            queryLocater = queryResult.done ? string.Empty : queryResult.queryLocator;
            return queryResult.done;
        }

        /// <summary>
        /// Returns the corporate currency ISO code when MultiCurrency is set, otherwise null; it is
        /// also null when no corporate currency is found.
        /// </summary>
        private string FetchBaseCurrency()
        {
            string rtnVal = null;
            if (MultiCurrency)
            {
                QueryResult queryResult = Connection.SFService.query("SELECT IsoCode FROM CurrencyType WHERE IsCorporate = true");
                if (queryResult.size > 0)
                {
                    rtnVal = queryResult.records[0].Any.Search("IsoCode");
                }
            }
            return rtnVal;
        }

        /// <summary>
        /// Transforms the product document with the XSLT into a Salesforce XML file and sends it to
        /// Product2 through a BulkSalesforce task that uses this task's connection and settings. A
        /// failed upload throws, so the caller stops and reports Fail.
        /// </summary>
        private void UploadSalesforceProducts(XmlDocument productDoc, OperationTypeEnum operationType, IProgress progress, ILog log)
        {
            string productData = SalesforceHelper.GenerateSalesforceDocument(productDoc, XsltFile, progress, log);
            BulkSalesforce uploadTask = new BulkSalesforce
            {
                ConnectionPointer = ConnectionPointer,
                OperationType = operationType,
                InputFiles = new List<string> { productData },
                ContentType = ContentTypeEnum.XML,
                ObjectType = "Product2",
                ConcurrencyMode = ConcurrencyMode,
                Parent = Parent,
                DebugLoggingEnabled = DebugLoggingEnabled
            };
            uploadTask.Run(progress, log, new QuaberiaObject(), null);
            // The generated file is deleted before the outcome is checked, so a failed upload does
            // not leave it behind.
            File.Delete(productData);
            if (!uploadTask.Success)
            {
                throw new Exception("Failed to upload the records to Salesforce. See error above.");
            }
        }
    }
}
