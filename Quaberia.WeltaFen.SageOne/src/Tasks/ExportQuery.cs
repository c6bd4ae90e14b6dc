/*
 * Exports any API resource named at run time as one XML file, without using the typed company
 * collections. RunSageOneInternal fetches page 0 of the resource and converts its JSON to XML
 * under the Root element. If the response carries a parseable _x0024_total, it keeps requesting
 * the next page and appends that page's _x0024_items nodes to the first document. This stops when
 * the item count reaches the total, a page comes back empty or the run is cancelled. The merged
 * document is saved to OutputFile, and that path is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Newtonsoft.Json;
using WeltaFen.SageOne.Api.Objects;
using Quaberia.Core;
using Quaberia.Core.Objects;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Query", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-query.html")]
    public class ExportQuery : SageOneBaseExport<BaseSageOneFilterableObject>
    {
        [Category("Sage Business Cloud Accounting Settings")]
        [DisplayName("Resource")]
        [Description("The resource you'd like to return from the Sage Business Cloud Accounting API")]
        public QuaberiaObject Resource { get; set; }

        [Category("Sage Business Cloud Accounting Settings")]
        [DisplayName("Root")]
        [Description("")]
        public QuaberiaObject Root { get; set; }

        public ExportQuery()
            : base("query")
        {
            Name = "Export Query";
            Resource = new QuaberiaObject(QuaberiaObjectType.StaticValue, "products");
            Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Root");
        }

        protected override string GetResource()
        {
            return Resource;
        }
        
        protected override System.Collections.Generic.List<BaseSageOneFilterableObject> GetCollection(Api.Objects.SageOneCompany company)
        {
            // RunSageOneInternal is overridden below and does not call this; a resource chosen at
            // run time has no typed list on the company.
            throw new NotSupportedException();
        }

        protected override QuaberiaObject RunSageOneInternal()
        {
            string outputToFile = OutputFile;
            string rootElementName = Root;

            int pageNumber = 0;
            // Pages are numbered from 0 here, and later pages are requested as 1, 2, 3 and so on
            // through the pre-increment below.
            string results = Client.Get(GetResource(), null, pageNumber);
            XmlDocument document = JsonConvert.DeserializeXmlNode(results, rootElementName);

            // If this element is missing, or its text is not an integer, only the first page is
            // saved and InCount is not set here.
            XmlNode totalNode = document.SelectSingleNode(rootElementName + "/_x0024_total");
            if (totalNode != null)
            {
                var objectCount = document.SelectNodes(rootElementName + "/_x0024_items").Count;
                
                int count;
                if (int.TryParse(totalNode.InnerText, out count))
                {
                    InCount = count;

                    // Example: with a total of 45 and 20 items per page, page 0 gives 20, page 1
                    // brings the count to 40, page 2 brings it to 45, and the loop ends.
                    // Cancellation is checked before each further request.
                    while (objectCount < count)
                    {
                        if (Parent.Progress.Cancelled)
                        {
                            break;
                        }

                        results = Client.Get(GetResource(), null, ++pageNumber);
                        XmlDocument document2 = JsonConvert.DeserializeXmlNode(results, rootElementName);

                        var itemNodes = document2.SelectNodes(rootElementName + "/_x0024_items");
                        // An empty page ends the loop even when fewer items than the total have
                        // arrived, so a total that is never reached cannot keep the loop running.
                        if (itemNodes.Count == 0)
                        {
                            break;
                        }
                        foreach (XmlNode itemNode in itemNodes)
                        {
                            // Nodes from document2 cannot be appended to another document
                            // directly; ImportNode makes a deep copy owned by document, including
                            // child elements.
                            XmlNode importNode = document.ImportNode(itemNode, true);
                            document.DocumentElement.AppendChild(importNode);
                            // Recounting after each append keeps objectCount equal to the number
                            // of items now held in the merged document.
                            objectCount = document.SelectNodes(rootElementName + "/_x0024_items").Count;
                        }

                        // With 40 of 45 items this is (40 / 45) * 100 = 88.9, which the int cast
                        // truncates to 88. InCount is above zero here, because the loop only runs
                        // while objectCount is below a positive count.
                        Parent.Progress.Update((int)(((float)objectCount / InCount) * 100));
                    }
                }
            }

            document.Save(outputToFile);
            // OutCount copies InCount, the reported total, not the number of items actually
            // written.
            OutCount = InCount;
            Parent.Log.Debug(string.Format("Exported {0} records from {1}", OutCount, "Sage Business Cloud Accounting"));
            // A cancelled run has still saved the pages fetched so far, and is marked Cancelled
            // rather than Success.
            LastResult = (Parent.Progress.Cancelled ? Quaberia.Core.Objects.ResultCode.Cancelled : Quaberia.Core.Objects.ResultCode.Success);
            return OutputFile;
        }
    }
}
