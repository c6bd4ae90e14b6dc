/*
 * Uploads records from an XML file to a chosen Salesforce object. Records whose key already exists
 * on Salesforce are sent as updates carrying their Id; the rest are sent as inserts. RunInternal
 * first loads a key table from Salesforce, then streams the input with two XmlReaders kept on
 * matching nodes. The first reader finds records along the XPath and reads their key; the second
 * copies each whole record into one of two temp files. The wrapping elements are written to both
 * files, so each stays a complete document. Each non-empty file is then XSLT-transformed and sent
 * through a BulkSalesforce task, inserts first, and the temp files are deleted.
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
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.SalesForce.Objects;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable]
    [Task("Import Records", "Workflow")]
    [HelpLink("salesforce/import-records-bulk.html")]
    public class UploadRecords : SalesforceSoapBase
    {
        [Category("Import Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the raw data to upload to Salesforce. The contents of this file will be transformed using the XSLT file provided before being uploaded to Salesforce.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("XPath Query")]
        [Description("The XPath query to get the individual records to upload from the input file.")]
        public QuaberiaObject XPathQuery { get; set; }

        /// <summary>
        /// A leading @ marks an attribute of the record element; otherwise the value names an
        /// element searched for after the record's start.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("XML Key Field")]
        [Description("The XPath query (relative to the one provided in the XPath Query setting) to get the field in the XML to use as the foreign key.")]
        public QuaberiaObject XmlKeyField { get; set; }

        [Category("Import Settings")]
        [DisplayName("XSLT File")]
        [Description("The XSLT file to transform the source data to Salesforce format.")]
        public QuaberiaObject XsltFile { get; set; }

        [Category("Salesforce Settings")]
        [DisplayName("Salesforce Object")]
        [Description("The object type to upload to on Salesforce.")]
        public QuaberiaObject SalesforceObject { get; set; }

        /// <summary>
        /// Its values on Salesforce are the keys matched against each record's XML key field.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Salesforce Key Field")]
        [Description("The field on Salesforce to use as the foreign key.")]
        public QuaberiaObject SalesforceKeyField { get; set; }

        public UploadRecords()
        {
            Name = "Import Records";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            XPathQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            XmlKeyField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            XsltFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SalesforceObject = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            SalesforceKeyField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Builds the insert and update files in one pass over the input, then uploads each
        /// non-empty one. Any exception is logged and marks Fail, and the returned object is always
        /// a new empty one.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject rtnVal = new QuaberiaObject();
            try
            {
                if (Connect())
                {
                    string xpathQuery = XPathQuery;

                    string xmlKeyField = XmlKeyField;
                    // "@sku" means the attribute sku; the prefix is stripped so the bare name can
                    // be passed to GetAttribute.
                    bool xmlKeyIsAttr = xmlKeyField.StartsWith("@");
                    xmlKeyField = xmlKeyIsAttr ? xmlKeyField.Substring(1, xmlKeyField.Length - 1) : xmlKeyField;

                    string sfObject = SalesforceObject;
                    string sfObjectKeyField = SalesforceKeyField;

                    // tempFile1 gathers records to insert and tempFile2 records to update; each
                    // keeps the document's wrapping elements so the XSLT can run on either.
                    string tempFile1 = Path.GetTempFileName();
                    string tempFile2 = Path.GetTempFileName();

                    string funcNode = XmlHelper.GetLastXPathPart(xpathQuery);
                    // For /Catalog/Items/Item this gives Catalog, Items and Item, and a record is
                    // an Item element at depth 2 reached through the first two.
                    string[] pathElements = xpathQuery.TrimStart('/').TrimEnd('/').Split('/');

                    // for removing parent nodes
                    int xpathDepth = 0;

                    // Loaded once before reading; the value found for a key is written as the Id
                    // of the matching update record.
                    Hashtable keyResults = SalesforceHelper.FetchSalesforceRecords(Connection.SFService, sfObject, sfObjectKeyField, null);

                    // include means the insert side (reader and writer) copies the current
                    // non-element node, and mirror means the update side (reader1 and writer1)
                    // does. Both start true and change only right after a record.
                    bool include = true, mirror = true;
                    int newCount = 0, updateCount = 0;

                    // CloseOutput makes disposing each writer also close its temp file.
                    XmlWriterSettings settings = new XmlWriterSettings { CloseOutput = true, Indent = true };

                    // The input is opened twice. reader finds records and reads their keys, which
                    // consumes part of each record, while reader1 stays on the record's start so
                    // the untouched record can still be copied to either file.
                    using (Stream s = InputFile.OpenRead("Input File"))
                    using (Stream s1 = InputFile.OpenRead("Input File"))
                    using (XmlReader reader = XmlReader.Create(s))
                    using (XmlReader reader1 = XmlReader.Create(s1))
                    using (XmlWriter writer = XmlWriter.Create(tempFile1, settings))
                    using (XmlWriter writer1 = XmlWriter.Create(tempFile2, settings))
                    {
                        // Both readers step onto the first node together; the loop keeps them on
                        // matching nodes.
                        reader.Read();
                        reader1.Read();
                        string foreignKey = null;

                        // Stops as soon as either reader reaches the end of input.
                        while (!reader.EOF && !reader1.EOF)
                        {
                            // find node to process (remove parent nodes)
                            if (reader.NodeType != XmlNodeType.Element || reader.Name != funcNode || xpathDepth != pathElements.Length - 1 || reader.Depth != xpathDepth)
                            {
                                // track the position along the xpath query
                                if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement && pathElements[xpathDepth] == reader.Name && reader.Depth == xpathDepth)
                                {
                                    // Entering the next element of the path moves one step deeper.
                                    // Empty elements are not counted, as they have no end tag to
                                    // step back out of.
                                    xpathDepth++;
                                }
                                if (reader.NodeType == XmlNodeType.EndElement && xpathDepth > 0 && (xpathDepth - 1) == reader.Depth)
                                {
                                    // Leaving an element on the path steps back out, so an element
                                    // with the record name counts as a record only when it is
                                    // reached along the full path.
                                    xpathDepth--;
                                }
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    // Every element outside a record is started in both files, so
                                    // wrapping elements and non-record siblings appear in each.
                                    writer.WriteStartElement(reader.Name);
                                    writer1.WriteStartElement(reader1.Name);
                                    // add any attributes
                                    if (reader.HasAttributes)
                                    {
                                        writer.WriteAttributes(reader, true);
                                        writer1.WriteAttributes(reader1, true);
                                    }
                                    // close node if it's an empty element
                                    if (reader.IsEmptyElement)
                                    {
                                        writer.WriteEndElement();
                                        writer1.WriteEndElement();
                                    }

                                    include = true;
                                    mirror = true;

                                    // Both readers advance one node, keeping them on matching
                                    // nodes.
                                    reader.Read();
                                    reader1.Read();
                                }
                                else
                                {
                                    // 0 means both sides copy the node, 1 only the update side, 2
                                    // only the insert side, 3 neither. After an update record this
                                    // is 1 and after an insert it is 2, so the node right after a
                                    // record goes only to the file that received that record.
                                    int lastStates = mirror && include ? 0 : mirror ? 1 : include ? 2 : 3;
                                    if (mirror)
                                    {
                                        // WriteNode copies the current node and moves reader1 past
                                        // it.
                                        writer1.WriteNode(reader1, true);
                                    }
                                    if (include)
                                    {
                                        writer.WriteNode(reader, true);
                                    }
                                    include = mirror = true;
                                    // A reader that did not copy is skipped forward until it
                                    // matches the other in depth and node type, which brings the
                                    // two streams back into line.
                                    switch (lastStates)
                                    {
                                        case 1:
                                        case 3:
                                            while (reader.Depth > reader1.Depth || reader.NodeType != reader1.NodeType)
                                            {
                                                reader.Skip();
                                            }
                                            break;
                                    }
                                    switch (lastStates)
                                    {
                                        case 2:
                                        case 3:
                                            while (reader1.Depth > reader.Depth || reader1.NodeType != reader.NodeType)
                                            {
                                                reader1.Skip();
                                            }
                                            break;
                                    }
                                    // continue to next node
                                }
                            }
                            else
                            {
                                // process node
                                if (xmlKeyIsAttr)
                                {
                                    // GetAttribute gives null when the attribute is missing, and a
                                    // null key makes the Hashtable lookup below throw, which fails
                                    // the run.
                                    try
                                    {
                                        foreignKey = reader.GetAttribute(xmlKeyField);
                                    }
                                    catch
                                    {
                                        throw new Exception("XML key field attribute cannot be null.");
                                    }
                                    // Moves reader off the record's start element; the skip loop
                                    // below brings it level with reader1 again.
                                    reader.Read();
                                }
                                else
                                {
                                    // find the key field node
                                    if (!reader.ReadToFollowing(xmlKeyField))
                                    {
                                        // Reached when no element of that name follows anywhere in
                                        // the rest of the input; the search is not limited to the
                                        // current record.
                                        throw new Exception($"XML key field node '{xmlKeyField}' cannot be null.");
                                    }
                                    // ReadString returns the key element's text. An empty key
                                    // fails the run; otherwise ReadEndElement steps past the key's
                                    // end tag.
                                    foreignKey = reader.ReadString();
                                    if (!string.IsNullOrEmpty(foreignKey))
                                    {
                                        reader.ReadEndElement();
                                    }
                                    else
                                    {
                                        throw new Exception($"XML key field node '{xmlKeyField}' cannot be empty.");
                                    }
                                }
                                // A key missing from keyResults gives null, and the record becomes
                                // an insert.
                                string keyValue = (string)keyResults[foreignKey];
                                if (!string.IsNullOrEmpty(keyValue))
                                {
                                    // update record, add the salesforce record id
                                    writer1.WriteStartElement(reader1.Name);
                                    // The record is rebuilt from reader1 with its attributes and
                                    // inner XML plus a trailing Id element. For example, <Item
                                    // sku="A"><Name>x</Name></Item> with key value K1 becomes
                                    // <Item sku="A"><Name>x</Name><Id>K1</Id></Item>; ReadInnerXml
                                    // moves reader1 past the record.
                                    writer1.WriteAttributes(reader1, true);
                                    writer1.WriteRaw(reader1.ReadInnerXml());
                                    writer1.WriteStartElement("Id");
                                    writer1.WriteValue(keyValue);
                                    writer1.WriteEndElement();
                                    writer1.WriteEndElement();

                                    // Only the update file receives this record and the node after
                                    // it.
                                    mirror = true;
                                    include = false;
                                    updateCount++;
                                }
                                else
                                {
                                    // insert record
                                    writer.WriteNode(reader1, true);
                                    // The insert copy comes from reader1, which is still at the
                                    // untouched record start; reader has already consumed part of
                                    // the record while reading the key.
                                    include = true;
                                    mirror = false;
                                    newCount++;
                                }
                                // skip to next node but maintain parent node
                                while (reader.Depth > reader1.Depth || reader.NodeType != reader1.NodeType)
                                {
                                    reader.Skip();
                                }
                            }
                        }
                    }
                    settings = null;

                    // Every record seen counts as input, split between the two files.
                    InCount = newCount + updateCount;
                    if (newCount > 0)
                    {
                        // The insert file is transformed with the XSLT into a working file, after
                        // which the raw temp file is no longer needed.
                        string working = SalesforceHelper.GenerateSalesforceDocument(tempFile1, XsltFile, progress, log);
                        File.Delete(tempFile1);

                        BulkSalesforce uploadTask = new BulkSalesforce
                        {
                            ConnectionPointer = ConnectionPointer,
                            OperationType = OperationTypeEnum.insert,
                            InputFiles = new List<string> { working },
                            ContentType = ContentTypeEnum.XML,
                            ObjectType = SalesforceObject,
                            ConcurrencyMode = ConcurrencyMode,
                            Parent = Parent,
                            DebugLoggingEnabled = DebugLoggingEnabled
                        };
                        // Bulk insert into the configured object. A failure throws after the
                        // working file is deleted, so the update file is not sent.
                        uploadTask.Run(progress, log, new QuaberiaObject(), null);
                        File.Delete(working);
                        if (!uploadTask.Success)
                        {
                            throw new Exception("Failed to upload the records to Salesforce. See error above.");
                        }
                        // OutCount grows only once the insert upload has succeeded.
                        OutCount += newCount;
                    }
                    else
                    {
                        // An unused temp file is deleted as well.
                        File.Delete(tempFile1);
                        log.Debug("No records were found to insert into Salesforce", LogLevelEnum.Task);
                    }

                    
                    if (updateCount > 0)
                    {
                        // The same steps for the update file, run after inserts; each record here
                        // already carries its Salesforce Id.
                        string working = SalesforceHelper.GenerateSalesforceDocument(tempFile2, XsltFile, progress, log);
                        File.Delete(tempFile2);

                        BulkSalesforce uploadTask = new BulkSalesforce
                        {
                            ConnectionPointer = ConnectionPointer,
                            OperationType = OperationTypeEnum.update,
                            InputFiles = new List<string> { working },
                            ContentType = ContentTypeEnum.XML,
                            ObjectType = SalesforceObject,
                            ConcurrencyMode = ConcurrencyMode,
                            Parent = Parent,
                            DebugLoggingEnabled = DebugLoggingEnabled
                        };
                        uploadTask.Run(progress, log, new QuaberiaObject(), null);
                        File.Delete(working);
                        if (!uploadTask.Success)
                        {
                            throw new Exception("Failed to upload the records to Salesforce. See error above.");
                        }
                        // OutCount grows only once the update upload has succeeded.
                        OutCount += updateCount;
                    }
                    else
                    {
                        File.Delete(tempFile2);
                        log.Debug("No records were found to update on Salesforce", LogLevelEnum.Task);
                    }
                    // Success is set even when no records matched.
                    LastResult = ResultCode.Success;
                }
                else
                {
                    // Connect returned false, so nothing was read or sent.
                    LastResult = ResultCode.Fail;
                }
            }
            catch(Exception ex)
            {
                // Any exception, including the key errors above and failed uploads, is logged and
                // marks the run as Fail.
                log.Error(ex);
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return rtnVal;
        }
    }
}
