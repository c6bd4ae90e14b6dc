/*
 * Posts products one product line at a time. Each product_line is sent wrapped in new product and
 * product_lines elements, and is written the same way in the success and fail files.
 */
using System;
using Quaberia.Core.Attributes;
using System.Xml;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ImportProducts, "Workflow")]
    [HelpLink(Consts.HelpLinks.ImportProducts)]
    public class ImportProducts : ProSKUBaseImport
    {
        public ImportProducts() : base(Consts.Endpoints.Products)
        {
            this.Name = Consts.Tasks.ImportProducts;
        }

        protected override string GetEndpoint()
        {
            return Consts.Endpoints.Products;
        }

        protected override string GetXPath()
        {
            return "products/product/product_lines/product_line";
        }
        
        protected override void WriteStartDocumentHeaders(XmlWriter writer)
        {
            // The new product element holds only product_lines, so other children of the product
            // in the input file are not sent with the line.
            writer.WriteStartElement("product");
            writer.WriteStartElement("product_lines");
        }

        protected override void WriteEndDocumentHeaders(XmlWriter writer)
        {
            writer.WriteEndElement(); // product_lines
            writer.WriteEndElement(); // product
        }
    }
}
