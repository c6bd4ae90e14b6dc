using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Core.TypeConverters;
using Quaberia.Documents.XML;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.SAAS.SalesForce.Objects;

namespace Quaberia.SAAS.SalesForce {
    /// <summary>
    /// Import Prices Task
    /// </summary>
    [Serializable]
    [TaskAttribute("Import Prices", "Workflow")]
    [HelpLinkAttribute("salesforce/import-prices-bulk.html")]
    public class UploadPrices : SalesforceSoapBase {

        #region Properties (and private member objects to describe them)

        // A cache of the price records already in Salesforce. We need this to determine whether a price is new, or needs to be updated
        private Dictionary<string, string[][]> _pricebookEntries;

        /// <summary>
        /// Gets or sets the input file with the records to be inserted
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("Input File")]
        [DescriptionAttribute("The file containing the raw price data to upload to Salesforce. The contents of this file will be transformed using the XSLT file provided before being uploaded to Salesforce.")]
        [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
        [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Gets or sets the XPath to use in order to get a price item from the input file
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("XPath Query")]
        [DescriptionAttribute("The XPath query to get individual price records from the input file.")]
        [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
        [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject XPathQuery { get; set; }

        /// <summary>
        /// Gets or sets the XML SKU field
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("XML SKU Field")]
        [DescriptionAttribute("The XPath query (relative to the one provided in the XPath Query setting) to get the SKU code from a price record in the input file.")]
        [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
        [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject XmlSkuField { get; set; }

        /// <summary>
        /// Gets or sets the XML pricebook field
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("XML Pricebook Field")]
        [DescriptionAttribute("The XPath query (relative to the one provided in the XPath Query setting) to get the Pricebook name from a price record in the input file.")]
        [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
        [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject XmlPricebookField { get; set; }

        /// <summary>
        /// Gets or sets the XML currency field
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("XML Currency Field")]
        [DescriptionAttribute("The XPath query (relative to the one provided in the XPath Query setting) to get the currency code from a price record in the input file.")]
        [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
        [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject XmlCurrencyField { get; set; }

        /// <summary>
        /// Gets or sets the XSLT file to use for the transformation.
        /// </summary>
        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("XSLT File")]
        [DescriptionAttribute("The XSLT file to use to transform the input file to PricebookEntry objects in the Salesforce XML format.")]
        [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
        [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject XsltFile { get; set; }

        [CategoryAttribute("Salesforce Settings")]
        [DisplayName("Multi-currency")]
        [DescriptionAttribute("Set to true if your Salesforce organisation has multi-currency enabled.")]
        public bool MultiCurrency { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UploadPrices
        /// </summary>
        public UploadPrices() : base() {
            this.Name = "Import Prices";

            // XmlCurrencyField is not initialised here. It is read only when MultiCurrency is
            // true.
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.VariableValue);
            this.XPathQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.XmlSkuField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.XmlPricebookField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.XsltFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.MultiCurrency = false;
        }
        #endregion

        /// <summary>
        /// The run logic for the upload task
        /// </summary>
        /// <param name="progress">The progress object for the task</param>
        /// <param name="log">The log object for the task</param>
        /// <param name="input">The object to use as input from the task</param>
        /// <returns>An object containing the results of the task</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input) {
            
            progress.Update(0);

            // The result QuaberiaObject returned by the task
            QuaberiaObject result = new QuaberiaObject();

            try {
                // The stream is opened before connecting, so an unreadable input fails the run
                // without a Salesforce login.
                using (Stream inputFile = this.InputFile.OpenRead("Input File")) {
                    if (this.Connect()) {
                        // Get our input data from the properties
                        string xPath = (string)this.XPathQuery;
                        string xmlSku = (string)this.XmlSkuField;
                        string xmlPricebook = (string)this.XmlPricebookField;
                        string xmlCurrency = null;
                        
                        if (this.MultiCurrency) {
                            xmlCurrency = (string)this.XmlCurrencyField;
                        }

                        // Local variables for tracking progress
                        int numInserts = 0;

                        // Load the document
                        XmlDocument cleanDoc = new XmlDocument();
                        // The same input is loaded twice. cleanDoc becomes the insert set and
                        // workingDoc the update set. Each record is removed from whichever
                        // document does not need it, so each document ends up holding only its own
                        // operation.
                        cleanDoc.Load(inputFile);

                        // Run the XPath query
                        XmlNodeList cleanPriceNodes = cleanDoc.SelectNodes(xPath);

                        // The two documents were loaded from identical input, so both node lists
                        // match by index. Every removal below relies on cleanPriceNodes[i] and
                        // workingPriceNodes[i] being the same record.
                        this.InCount = cleanPriceNodes.Count;

                        // If no records were found in the source, output a message and exit
                        if (this.InCount == 0) {
                            this.LastResult = ResultCode.SuccessNoData;
                            // With no matching records, nothing is uploaded and the result is
                            // NoOutput rather than Success.
                            return new QuaberiaObject();
                        }

                        // Iterate through the source xml, removing nodes as we go (should
                        // provide a better connection to the looping through the results of
                        // the query)
                        int numUpdates = 0;

                        XmlDocument workingDoc = new XmlDocument();
                        // Rewinds the stream, because the first Load left it at the end.
                        inputFile.Position = 0;
                        workingDoc.Load(inputFile);

                        XmlNodeList workingPriceNodes = workingDoc.SelectNodes(xPath);

                        // Load the product data from Salesforce into a hash table
                        Hashtable salesforceProds = Quaberia.SAAS.SalesForce.Helpers.SalesforceHelper.FetchSalesforceRecords(this.Connection.SFService, "Product2", "ProductCode");
                        Hashtable salesforcePricebooks = Quaberia.SAAS.SalesForce.Helpers.SalesforceHelper.FetchSalesforceRecords(this.Connection.SFService, "Pricebook2", "Name");

                        this._pricebookEntries = new Dictionary<string, string[][]>();

                        // SelectNodes returns a snapshot list, so removing nodes from the document
                        // does not shift the indexes used here.
                        for (int index = 0; index < cleanPriceNodes.Count; index++) {
                            

                            // If the backgroundWorker thread receives a cancellation message,
                            // we abort the loop
                            if (progress.Cancelled) {
                                // Breaking here leaves the remaining records in both documents.
                                // The upload is skipped anyway because cancellation is checked
                                // again below.
                                break;
                            }

                            // Get the clean price node
                            XmlNode cleanNode = cleanPriceNodes[index];

                            XmlNode cleanSku = cleanNode.SelectSingleNode(xmlSku);
                            XmlNode cleanPricebook = cleanNode.SelectSingleNode(xmlPricebook);
                            XmlNode cleanCurrency = null;
                            string sku = null;
                            string pricebook = null;
                            string currency = null;

                            // The matching phase covers 0 to 50 percent of progress. For example,
                            // index 300 of 600 gives 25.
                            progress.Update((int)(((double)index / (double)this.InCount) * 50.0));

                            if (cleanSku == null) {
                                string error = string.Format("No Sku node ({0}) was found on the price.", xmlSku);
                                this.ProcessError(error, cleanPriceNodes[index], workingPriceNodes[index]);

                                continue;

                            } else {
                                // An XPath that selects an attribute or text node has a Value,
                                // while an element has a null Value, so InnerText is used instead.
                                sku = cleanSku.Value != null ? cleanSku.Value : cleanSku.InnerText;
                            }

                            if (cleanPricebook == null) {
                                string error = string.Format("No Pricebook node ({0}) found on the price for product with Sku '{1}'.", xmlPricebook, sku);
                                this.ProcessError(error, cleanPriceNodes[index], workingPriceNodes[index]);

                                continue;

                            } else {
                                pricebook = cleanPricebook.Value != null ? cleanPricebook.Value : cleanPricebook.InnerText;
                            }

                            if (this.MultiCurrency) {
                                cleanCurrency = cleanNode.SelectSingleNode(xmlCurrency);

                                if (cleanCurrency == null) {
                                    string error = string.Format("No Currency node ({0}) found on the price for product with Sku '{1}' in pricebook '{2}'.", xmlCurrency, sku, pricebook);
                                    this.ProcessError(error, cleanPriceNodes[index], workingPriceNodes[index]);

                                    continue;
                                }
                                else {
                                    currency = cleanCurrency.Value != null ? cleanCurrency.Value : cleanCurrency.InnerText;
                                }
                            }

                            // Check if a Product2 record exists for this item
                            string prodId = (string)salesforceProds[sku];
                            string pricebookId = (string)salesforcePricebooks[pricebook];

                            // A record stays in the upload only when both the product and the
                            // price book resolve to Ids. Otherwise it is removed from both
                            // documents.
                            if (!string.IsNullOrEmpty(prodId) && !string.IsNullOrEmpty(pricebookId)) {
                                string priceId = this.GetPriceId(prodId, pricebookId, currency);

                                if (workingPriceNodes.Count < this.InCount) {
                                    Console.WriteLine(workingPriceNodes.Count);
                                }

                                // There is no existing entry for this product, price book and
                                // currency, so the record is inserted. It is dropped from the
                                // update document and given the lookup Ids in the insert document.
                                if (string.IsNullOrEmpty(priceId)) {
                                    // The price doesn't already exist, so add it
                                    // First, remove the node from the existing document
                                    workingPriceNodes[index].ParentNode.RemoveChild(workingPriceNodes[index]);

                                    // Second add the node to the clean document
                                    XmlNode prodElement = cleanDoc.CreateElement("Product2Id");
                                    prodElement.InnerText = prodId;
                                    cleanPriceNodes[index].AppendChild(prodElement);

                                    XmlNode pricebookElement = cleanDoc.CreateElement("Pricebook2Id");
                                    pricebookElement.InnerText = pricebookId;
                                    cleanPriceNodes[index].AppendChild(pricebookElement);

                                    // Increment our counts
                                    numInserts++;

                                } else {
                                    // The price already exists, so update the price
                                    // First, remove the node from the cleaned up document
                                    cleanPriceNodes[index].ParentNode.RemoveChild(cleanPriceNodes[index]);

                                    // Second add the node to the existing document
                                    XmlNode idElement = workingDoc.CreateElement("Id");
                                    idElement.InnerText = priceId;
                                    workingPriceNodes[index].AppendChild(idElement);
                                    numUpdates++;
                                }
                            } else {
                                // If the SKU or Pricebook isn't found, we need to remove the item from
                                // both documents and report the error

                                // Variable(s) to hold the error message
                                string error = string.Empty;

                                // Check whether the Product SKU was found
                                if (string.IsNullOrEmpty(prodId)) {
                                    error += string.Format("No product found in Salesforce with Sku {0}. ", sku);
                                }

                                // Check whether the Pricebook was found
                                if (string.IsNullOrEmpty(pricebookId)) {
                                    error += string.Format("No pricebook found in Salesforce with name {0}", pricebook);
                                }

                                this.ProcessError(error, cleanPriceNodes[index], workingPriceNodes[index]);
                            }
                        }
                        
                        // Upload the new and existing prices to Salesforce
                        if (!progress.Cancelled) {
                            // Inserts run before updates. Each UploadSalesforcePrices failure
                            // throws, so a failed insert stops the updates from running.
                            if (numInserts > 0) {
                                // Insert the new prices
                                this.UploadSalesforcePrices(cleanDoc, OperationTypeEnum.insert);

                                // Add to our out count
                                this.OutCount += numInserts;

                            } else {
                                log.Debug("No prices were found to insert into Salesforce", LogLevelEnum.Task);
                            }

                            // Inform the user of our progress
                            progress.Update(75);

                            // Are there any updates to do?
                            if (numUpdates > 0) {
                                // Update the existing prices
                                this.UploadSalesforcePrices(workingDoc, OperationTypeEnum.update);

                                // Add to our out count
                                this.OutCount += numUpdates;

                            } else {
                                log.Debug("No prices were found to update on Salesforce", LogLevelEnum.Task);
                            }

                            // Set the last result
                            this.LastResult = ResultCode.Success;

                        } else {
                            this.LastResult = ResultCode.Cancelled;
                        }

                    } else {
                        this.LastResult = ResultCode.Fail;
                    }
                }

            } catch (Exception ex) {
                log.Error(ex);
                this.ErrorCount++;
                this.LastResult = ResultCode.Fail;
            }

            // Clearing the cache forces the next run to fetch current price book entries.
            this._pricebookEntries = null;

            // Set the count back to 100% progress & return
            progress.Complete();

            return result;
        }

        /// <summary>
        /// Gets the Salesforce ID of the Pricebook Entry if it already exists.
        /// </summary>
        /// <param name="productId">The Product ID</param>
        /// <param name="pricebookId">The Pricebook ID</param>
        /// <param name="currencyCode">The Currency Code</param>
        /// <returns>The Pricebook Entry ID if it exists; otherwise null</returns>
        private string GetPriceId(string productId, string pricebookId, string currencyCode) {

            // Check whether we already have the details for this price book cached
            if (!this._pricebookEntries.ContainsKey(pricebookId)) {

                List<string> fields = new List<string>() {
                    "Id",
                    "Product2Id"
                };

                if (this.MultiCurrency) {
                    fields.Add("CurrencyIsoCode");
                }

                // The whole price book is loaded with a single filter on its Id. Later lookups in
                // the same price book are answered from memory.
                this._pricebookEntries[pricebookId] = SalesforceHelper.FetchSalesforceRecords(Connection.SFService, "PricebookEntry", fields, "Pricebook2.Id = '" + pricebookId + "'");
            }

            string[][] pricebookInformation = this._pricebookEntries[pricebookId];

            string[] priceInformation = null;

            if (this.MultiCurrency) {
                // Filter for the product id and currency
                priceInformation = pricebookInformation.FirstOrDefault(p => p[1] == productId && p[2] == currencyCode);
            } else {
                // Filter for just the product id
                priceInformation = pricebookInformation.FirstOrDefault(p => p[1] == productId);
            }

            if (priceInformation != null) {
                return priceInformation[0];
            }

            return null;
        }
        
        /// <summary>
        /// Removes the record from both documents, so it is neither inserted nor updated. Both
        /// nodes must still be attached to their parents when this is called.
        /// </summary>
        private void ProcessError(string error, XmlNode insertNode, XmlNode updateNode) {
            this.Parent.Log.Error(error);
            insertNode.ParentNode.RemoveChild(insertNode);
            updateNode.ParentNode.RemoveChild(updateNode);
            this.ErrorCount++;
        }

        private void UploadSalesforcePrices(XmlDocument priceDoc, OperationTypeEnum operationType) {
            string transformedFile = string.Empty;
            string splitOutputFolder = string.Empty;

            try {
                // Transform into Salesforce format
                transformedFile = SalesforceHelper.GenerateSalesforceDocument(priceDoc, this.XsltFile, this.Parent.Progress, this.Parent.Log);

                // Split into concurrent batches
                splitOutputFolder = (string)new QuaberiaObject(QuaberiaObjectType.UriValue, "Salesforce Import Price Splits");

                // Splits the transformed sObjects into files of at most 5000 records each. Every
                // file becomes one input to the bulk job.
                XMLSplitTask splitTask = new XMLSplitTask() {
                    InputFile = (QuaberiaObject)transformedFile,
                    XPathQuery = (QuaberiaObject)"sObjects/sObject",
                    OutputFolder = (QuaberiaObject)splitOutputFolder,
                    RecordLimit = 5000,
                    Parent = this.Parent,
                    DebugLoggingEnabled = this.DebugLoggingEnabled
                };

                splitTask.Run(new NullProgress(), this.Parent.Log, new QuaberiaObject());

                if(splitTask.Success) {

                    // Insert into Salesforce as a batch process.
                    BulkSalesforce uploadTask = new BulkSalesforce() {
                        ConnectionPointer = this.ConnectionPointer,
                        OperationType = operationType,
                        InputFiles = (QuaberiaObject)Directory.GetFiles(splitOutputFolder).ToList(),
                        ContentType = ContentTypeEnum.XML,
                        ObjectType = (QuaberiaObject)"PricebookEntry",
                        ConcurrencyMode = this.ConcurrencyMode,
                        Parent = this.Parent,
                        DebugLoggingEnabled = this.DebugLoggingEnabled
                    };
                

                    uploadTask.Run(new NullProgress(), this.Parent.Log, new QuaberiaObject());

                    if (!uploadTask.Success) {
                        throw new Exception("Failed to upload the records to Salesforce. See error above.");
                    }

                } else {
                    // Throwing lets the finally block remove the temporary files. RunInternal then
                    // records the run as Failed.
                    throw new Exception("Failed to split the records to be uploaded to Salesforce. See error above.");
                }

            } finally {
                // Both temporary paths start empty, so these checks skip cleanup when
                // transformation or folder creation failed first.
                if(File.Exists(transformedFile)) File.Delete(transformedFile);
                if(Directory.Exists(splitOutputFolder)) Directory.Delete(splitOutputFolder, true);
            }
        }
    }
}
