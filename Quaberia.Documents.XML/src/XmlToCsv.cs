/*
 * Converts an XML file into a CSV file. The whole input is loaded into an XmlDocument, the
 * configured namespaces are registered, and the XPath selects the row nodes. Each mapping's From
 * expression is then evaluated against each row node to produce one cell. Mappings come from the
 * Mappings property, or are derived from the first row node's leaf child elements and attributes
 * when that property is empty. A header row of the mappings' To names is written first, then one
 * line per row node; values are optionally reformatted by type and wrapped in the quotation
 * string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using SystemAttribute = Quaberia.Core.Attributes.SystemAttribute;
using SystemException = System.Exception;

namespace Quaberia.Documents.XML 
{
    [Serializable]
    [SystemAttribute("Files", "XML and XSLT")]
    [SystemAttribute("Files", "CSV")]
    [TaskAttribute("XML To CSV", "Workflow")]
    [HelpLink("xml-and-xslt/xml-to-csv.html")]
    public class XmlToCsv : Task
    {

        /// <summary>
        /// Starting value of Separator; the user can replace it, and any string is accepted as the
        /// separator.
        /// </summary>
        private const string DefaultSeparator = ",";
        /// <summary>
        /// Starting value of Delimeter, which wraps every data cell; copies of it inside a value
        /// are doubled before wrapping.
        /// </summary>
        private const string DefaultDelimiter = "\"";

        /// <summary>
        /// Rebuilt on every run from the loaded document's NameTable and shared with GetMappings
        /// for prefix lookups, so it must be set before GetMappings is called.
        /// </summary>
        protected XmlNamespaceManager _xmlNamespaceManager;

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the XML to process")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to CSV records to")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("XML Settings")]
        [DisplayName("XPath")]
        [Description(
            "The XPath used to read the value from the XML Input. E.g. /Root/Rows")]
        public QuaberiaObject XPath { get; set; }

        [Category("CSV Settings")]
        [DisplayName("Separator")]
        [Description(
            "The separator to use between each of the values in the created CSV file. This is required and will be defaulted to a ,")]
        public QuaberiaObject Separator { get; set; }

        /// <summary>
        /// When this evaluates to an empty string, cells are written bare and no doubling is done.
        /// </summary>
        [Category("CSV Settings")]
        [DisplayName("Quotation Characters")]
        [Description(
            "The delimeter to use for the created CSV file. This is not required, but advised if your data contains special characters such as the character chosen for your separator, this will be defaulted to a \" around each value")]
        public QuaberiaObject Delimeter { get; set; }

        /// <summary>
        /// When empty, columns are derived on each run from the first selected node; the derived
        /// list is returned separately and is not stored back here.
        /// </summary>
        [Category("XSLT Settings")]
        [DisplayName("Mapping Fields")]
        [Description("The collection of mappings to use for the conversion.")]
        [TypeConverter(typeof(MappingFieldListTypeConverter))]
        [Editor(typeof(MappingFieldListTypeEditor), typeof(UITypeEditor))]
        public List<MappingField> Mappings { get; set; }

        /// <summary>
        /// Each entry's Key is registered as a prefix for its Value URI, so prefixed names in the
        /// XPath and in mapping From expressions can resolve.
        /// </summary>
        [Category("XSLT Settings")]
        [DisplayName("Namespaces")]
        [Description("Namespaces to use within the XSLT.")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> Namespaces { get; set; }

        public XmlToCsv()
        {
            Name = "XML To CSV";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "xml_to_csv.csv");
            XPath = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Separator = new QuaberiaObject(QuaberiaObjectType.StaticValue, DefaultSeparator);
            Delimeter = new QuaberiaObject(QuaberiaObjectType.StaticValue, DefaultDelimiter);
            Mappings = new List<MappingField>();
            Namespaces = new List<Variable>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // An empty FileValue object is what the caller gets back if anything below throws.
            QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                // The usings dispose in reverse order, so the StreamWriter flushes its buffer
                // before the output stream is closed.
                using (Stream inputStream = InputFile.OpenRead("Input File"))
                using (Stream outputStream = OutputFile.OpenWrite("Output File"))
                using (var sw = new StreamWriter(outputStream))
                {
                    string xPath = (string)XPath;
                    string separator = (string)Separator;
                    string delimeter = (string)Delimeter;

                    XmlDocument xmlDocumentSource = new XmlDocument();
                    xmlDocumentSource.Load(inputStream);
                    // The manager is tied to this document's NameTable, which is why it is created
                    // only after Load rather than kept between runs.
                    _xmlNamespaceManager = new XmlNamespaceManager(xmlDocumentSource.NameTable);

                    // Register the XPath namespaces..
                    if (Namespaces != null)
                    {
                        foreach (Variable ns in Namespaces)
                        {
                            _xmlNamespaceManager.AddNamespace(ns.Key, (string)ns.Value);
                        }
                    }

                    // Get a collection of Source Nodes using the XPath given...
                    XmlNodeList nodes = xmlDocumentSource.SelectNodes(xPath, _xmlNamespaceManager);

                    // Get mappings. If mappings are empty, auto generate from names of elements.
                    List<MappingField> mappings = GetMappings(nodes);

                    // Write out headers...
                    OutputHeaders(sw, mappings, separator);


                    // Either use the list of mapping fields specified, or go through the nodes provided...
                    foreach (XmlNode node in nodes)
                    {
                        List<string> values = new List<string>();
                        string value = string.Empty;
                        foreach (MappingField field in mappings)
                        {
                            value = string.Empty;
                            // From is evaluated relative to the current row node, so "Name" reads
                            // a child element and "@id" reads an attribute. A missing node leaves
                            // the value empty, and it is still quoted and written as a cell so the
                            // columns stay aligned.
                            XmlNode valueNode = node.SelectSingleNode(field.From, _xmlNamespaceManager);
                            if (valueNode != null)
                            {
                                value = valueNode.InnerText;

                                // Conversion runs only when a Format is given and the type is not
                                // String. TryParse results are ignored, so unparsable text becomes
                                // the type's default; for example, "abc" with Int32 and Format
                                // "000" is written as "000", and a bad date becomes
                                // DateTime.MinValue. Types missing from the switch, such as
                                // Boolean, keep their original text.
                                if (field.Format != null && field.Type != TypeCode.String)
                                {
                                    switch (field.Type)
                                    {
                                        case TypeCode.Byte:
                                            byte dbyte = 0;
                                            byte.TryParse(value, out dbyte);
                                            value = dbyte.ToString(field.Format);
                                            break;
                                        case TypeCode.DateTime:
                                            DateTime ddate = DateTime.MinValue;
                                            DateTime.TryParse(value, out ddate);
                                            value = ddate.ToString(field.Format);
                                            break;
                                        case TypeCode.Decimal:
                                            decimal ddecimal = 0;
                                            decimal.TryParse(value, out ddecimal);
                                            value = ddecimal.ToString(field.Format);
                                            break;
                                        case TypeCode.Double:
                                            double ddouble = 0;
                                            double.TryParse(value, out ddouble);
                                            value = ddouble.ToString(field.Format);
                                            break;
                                        case TypeCode.Int16:
                                            short dint16 = 0;
                                            short.TryParse(value, out dint16);
                                            value = dint16.ToString(field.Format);
                                            break;
                                        case TypeCode.Int32:
                                            int dint32 = 0;
                                            int.TryParse(value, out dint32);
                                            value = dint32.ToString(field.Format);
                                            break;
                                        case TypeCode.Int64:
                                            Int64 dint64 = 0;
                                            Int64.TryParse(value, out dint64);
                                            value = dint64.ToString(field.Format);
                                            break;
                                        case TypeCode.SByte:
                                            sbyte ddbyte = 0;
                                            sbyte.TryParse(value, out ddbyte);
                                            value = ddbyte.ToString(field.Format);
                                            break;
                                        case TypeCode.Single:
                                            float ffloat = 0;
                                            float.TryParse(value, out ffloat);
                                            value = ffloat.ToString(field.Format);
                                            break;
                                        case TypeCode.UInt16:
                                            UInt16 dUint16 = 0;
                                            UInt16.TryParse(value, out dUint16);
                                            value = dUint16.ToString(field.Format);
                                            break;
                                        case TypeCode.UInt32:
                                            UInt32 dUint32 = 0;
                                            UInt32.TryParse(value, out dUint32);
                                            value = dUint32.ToString(field.Format);
                                            break;
                                        case TypeCode.UInt64:
                                            UInt64 dUint64 = 0;
                                            UInt64.TryParse(value, out dUint64);
                                            value = dUint64.ToString(field.Format);
                                            break;
                                    }

                                }
                            }
                            if (!string.IsNullOrEmpty(delimeter) && value.Contains(delimeter))
                            {
                                value = value.Replace(delimeter, delimeter + delimeter);
                            }
                            values.Add($"{delimeter}{value}{delimeter}");
                        }

                        // The separator is placed between cells as is; only the quotation string
                        // protects values that contain it.
                        sw.WriteLine(string.Join(separator, values.ToArray()));
                    }
                }

                // Set after the using block has flushed and closed the output, so Success is
                // reported only once the file has been fully written.
                LastResult = ResultCode.Success;
                outputFile = OutputFile.ToTaskReturnFile();
            }
            catch (SystemException ex)
            {
                // SystemException is aliased to System.Exception at the top of the file, so every
                // failure, including bad XPath or XML, is logged here instead of propagating.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return outputFile;
        }

        /// <summary>
        /// Chooses the CSV columns. Configured mappings win. Otherwise the columns are built from
        /// the first selected node: one for each leaf child element, followed by one for each
        /// attribute.
        /// </summary>
        private List<MappingField> GetMappings(XmlNodeList nodes)
        {
            List<MappingField> fields;
            if (Mappings.Count > 0)
            {
                // The configured list itself is returned, not a copy.
                fields = Mappings;
            }
            else if (nodes.Count > 0)
            {
                fields = new List<MappingField>();
                // Only the first row node is inspected, so elements or attributes that appear only
                // on later rows get no column.
                XmlNode parentNode = nodes[0];
                // Add mapping fields for elements without child elements
                foreach (XmlNode node in parentNode.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        // A child counts as a leaf if it has no children or its first child is
                        // text. For example, <Name>Bob</Name> and <Empty/> become columns, but
                        // <Address><Street/></Address> does not.
                        if (node.ChildNodes.Count == 0 || (node.ChildNodes.Count > 0 && node.ChildNodes[0].NodeType == XmlNodeType.Text))
                        {
                            string prefix = string.Empty;
                            if (!string.IsNullOrEmpty(node.NamespaceURI))
                            {
                                // LookupPrefix finds a prefix only for URIs registered through
                                // Namespaces. For an unregistered namespace the prefix stays empty
                                // and From is the bare local name, which XPath matches only
                                // against elements in no namespace.
                                prefix = _xmlNamespaceManager.LookupPrefix(node.NamespaceURI);
                            }
                            // From holds the XPath-ready name, while To keeps the element's
                            // qualified name as it appears in the source as the header, e.g.
                            // "ns:Price".
                            fields.Add(new MappingField
                            {
                                From = string.Format("{0}{1}", !string.IsNullOrEmpty(prefix) ? prefix + ":" : string.Empty, node.LocalName),
                                To = node.Name
                            });
                        }
                    }
                }
                // Add mapping fields for attributes
                foreach (XmlAttribute attribute in parentNode.Attributes)
                {
                    string prefix = string.Empty;
                    if (!string.IsNullOrEmpty(attribute.NamespaceURI))
                    {
                        prefix = _xmlNamespaceManager.LookupPrefix(attribute.NamespaceURI);
                    }
                    // The leading "@" makes From select the attribute; for example, id="7" on the
                    // row node yields From "@id" and header "id".
                    fields.Add(new MappingField
                    {
                        From = string.Format("@{0}{1}", !string.IsNullOrEmpty(prefix) ? prefix + ":" : string.Empty, attribute.LocalName),
                        To = attribute.Name
                    });
                }
            }
            else
            {
                // With no mappings and no matching nodes, the list is empty, so neither a header
                // nor any cells are written and only empty lines are produced, one per selected
                // node.
                fields = new List<MappingField>();
            }
            return fields;
        }

        /// <summary>
        /// Writes the To names joined by the separator. Unlike data cells, headers are neither
        /// quoted nor escaped. Returns whether a header line was written.
        /// </summary>
        private bool OutputHeaders(StreamWriter sw, List<MappingField> fields, string separator)
        {
            bool result = false;
            if (fields.Count > 0)
            {
                // Add Headers to new CSV file output
                List<string> headers = new List<string>();
                foreach (MappingField field in fields)
                {
                    headers.Add(field.To);
                }
                sw.WriteLine(string.Join(separator, headers.ToArray()));
                result = true;
            }
            return result;
        }

    }
}
