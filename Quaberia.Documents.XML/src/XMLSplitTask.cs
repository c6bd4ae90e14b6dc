using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Threading;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using SystemAttribute = Quaberia.Core.Attributes.SystemAttribute;

namespace Quaberia.Documents.XML
{
    [Serializable]
    [SystemAttribute("Files", "XML and XSLT")]
    [TaskAttribute("XML Split", "Workflow")]
    [HelpLink("xml-and-xslt/xml-split.html")]
    public class XMLSplitTask : Task
    {
        [XmlIgnore] private ILog m_Log;
        [XmlIgnore] private IProgress m_Progress;
        [XmlIgnore] private int m_RecordLimit;
        [XmlIgnore] private string m_OutputTemplate;

        private string _outputFileName = "";
        private string _previousFileName = "";

        [Category("Split Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the XML to process")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Split Settings")]
        [DisplayName("XPath Query")]
        [Description("The XPath query to use for the task.")]
        public QuaberiaObject XPathQuery { get; set; }

        [Category("Split Settings")]
        [DisplayName("Record Limit")]
        [Description("The maximum number of records per output file.")]
        public int RecordLimit
        {
            get
            {
                return m_RecordLimit;
            }
            set
            {
                if (value < 1)
                    value = Consts.XmlSplitRecordLimit;

                m_RecordLimit = value;
            }
        }
        
        [Category("Split Settings")]
        [DisplayName("Output Folder")]
        [Description("Where the XML documents will be saved to.")]
        public QuaberiaObject OutputFolder { get; set; }

        [Category("Split Settings")]
        [DisplayName("Output Files Format")]
        [Description("Output Files Format")]
        public XmlSplitOutputFileNameFormatEnum OutputFileNameFormat { get; set; }


        public XMLSplitTask()
        {
            Name = "XML Split";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            XPathQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, "XML Splits");
            RecordLimit = Consts.XmlSplitRecordLimit;

            OutputFileNameFormat = XmlSplitOutputFileNameFormatEnum.Number;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject outputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue);
            m_Log = log;
            m_Progress = progress;

            try
            {
                using (Stream inputStream = InputFile.OpenRead("Input File"))
                {

                    // Extract out the relevant values
                    string xPath = (string)XPathQuery;
                    string inputPath = (string)InputFile;

                    if (!File.Exists(inputPath))
                    {
                        // set default file name to xml_split.xml because we couldn't determine the actual one from the input path
                        _outputFileName = "xml_split.xml";
                    }
                    else
                    {
                        _outputFileName = Path.GetFileName(inputPath);
                    }

                    // Leading and trailing slashes are stripped so "/Root/Rows/Row/" and
                    // "Root/Rows/Row" split into the same parts; an absolute query is treated like
                    // a relative one.
                    xPath = xPath.TrimStart('/').TrimEnd('/');

                    // Do some quick checks to ensure that we're not generating a split that would basically return
                    // the exact same thing as the source document.
                    string[] xPathParts = xPath.Split('/');
                    // A single level such as "Root" would select the document element itself, so
                    // every output file would just be the source again; at least two levels are
                    // required.
                    if (xPathParts.Length > 1)
                    {
                        string lastXPath = xPathParts[xPathParts.Length - 1];
                        m_Log.Debug(string.Format("Splitting '{0}' to {1} records per file", InputFile, RecordLimit), LogLevelEnum.Task);
                        // The template holds only the opening ancestor elements (and their
                        // attributes) taken from the first match, so each output file can be
                        // wrapped in the same hierarchy as the source.
                        BuildOutputTemplate(inputStream, xPathParts);
                        // Each pass wraps the same stream in a new XmlReader, so the position must
                        // go back to the start before the next pass or that reader would begin at
                        // the end.
                        inputStream.Position = 0; //reset stream
                        // The count is taken in a separate pass so that progress can be reported
                        // as a percentage while splitting.
                        int total = CountXPathMatches(inputStream, xPathParts, lastXPath);
                        inputStream.Position = 0; //reset stream
                        int fileCount = SplitXmlDocument(inputStream, (string)OutputFolder, xPathParts, lastXPath, total, RecordLimit);

                        m_Log.Debug(string.Format("Saved '{0}' files to '{1}'", fileCount, OutputFolder), LogLevelEnum.Task);
                        // InCount and OutCount both report the number of files written, not the
                        // number of records.
                        OutCount = InCount = fileCount;
                        outputFolder.Value = OutputFolder;
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        log.Error("XPath query must contain more than one level.");
                        LastResult = ResultCode.Fail;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            m_Progress.Complete();
            return outputFolder;
        }

        /// <summary>
        /// The writer is closed once the ancestors are written, so the template ends up as a
        /// complete but empty nested document, e.g. "&lt;Root&gt;&lt;Rows /&gt;&lt;/Root&gt;" for
        /// "Root/Rows/Row".
        /// </summary>
        private void BuildOutputTemplate(Stream inputStream, string[] xPathParts)
        {
            // build the output template in memory
            using (XmlReader xmlReader = XmlReader.Create(inputStream))
            {
                StringBuilder output = new StringBuilder();
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                {
                    CloseOutput = true,
                    Indent = true
                };

                using (XmlWriter xmlWriter = XmlWriter.Create(output, xmlWriterSettings))
                {
                    xmlWriter.WriteStartDocument();

                    if (xPathParts.Length > 0)
                    {
                        // Only Length - 1 levels are opened, so the record element itself never
                        // goes into the template.
                        int backTrackCount = InitializeWriter(xmlReader, xmlWriter, xPathParts);
                        while (backTrackCount-- > 0)
                            xmlWriter.WriteEndElement();
                    }
                }

                m_OutputTemplate = output.ToString();
                output = null;

            }
        }

        /// <summary>
        /// This must walk the nodes exactly as SplitXmlDocument does; otherwise the total used for
        /// progress will not match the records written.
        /// </summary>
        protected int CountXPathMatches(Stream inputStream, string[] xPathParts, string lastXPath)
        {
            int count = 0;
            int depthMatch = 0;
            using (XmlReader xmlReader = XmlReader.Create(inputStream))
            {
                xmlReader.Read();
                // move until it matches the xpath
                while (ReadToNextMatch(xmlReader, ref depthMatch, xPathParts, lastXPath) && !xmlReader.EOF)
                {
                    count++;
                    // Going straight to the next sibling with the same name avoids walking through
                    // the matched record's children; if there is none the reader ends up at the
                    // parent's end tag and ReadToNextMatch continues from there.
                    xmlReader.ReadToNextSibling(lastXPath);
                }
            }
            return count;
        }

        protected int SplitXmlDocument(Stream inputStream, string outputFolder, string[] xPathParts,
            string lastXPath, int total, int recordLimit)
        {
            XmlWriter xmlWriter = null;
            int outputFileNumber = 1;

            //Read through original xml looking for the next desired xpath at our target level
            int depthMatch = 0;

            //How many records we write per file
            int recordsWritten = 0;

            int totalRecords = 0;
            try
            {
                using (XmlReader sourceReader = XmlReader.Create(inputStream))
                {
                    //Read our first node (the main node) to being processing
                    sourceReader.Read();

                    // WriteXml calls WriteNode, which consumes the matched element and moves the
                    // reader past it, so every iteration begins on the node that follows the
                    // record.
                    while (ReadToNextMatch(sourceReader, ref depthMatch, xPathParts, lastXPath) && !sourceReader.EOF)
                    {
                        // recordsWritten counts records in the current file and is reset inside
                        // WriteXml; totalRecords counts records across all files and drives
                        // progress.
                        recordsWritten++;

                        totalRecords++;

                        //Write the xml node to the output
                        if (!WriteXml(outputFolder, sourceReader, ref xmlWriter, xPathParts, ref recordsWritten,
                            recordLimit, ref outputFileNumber)) {
                            break;
                        }

                        // update the progress UI
                        m_Progress.Update(Convert.ToInt32((float)totalRecords / (float)total * 100));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                //Close our writer once we have finished processing, if our writer exists
                if (xmlWriter != null)
                    CloseWriter(ref xmlWriter, xPathParts);
            }

            //return how many files did we process
            //Subtract one because we use a post increment for the outputnumber after we generate the file name
            return (outputFileNumber - 1);
        }

        /// <summary>
        /// This walks the document one level at a time. depthMatch counts how many leading parts of
        /// xPathParts lie on the current path, and a match is only accepted at depth Length - 1.
        /// For "Root/Rows/Row", a Row under Root/Rows is matched and a Row at any other depth is
        /// not.
        /// </summary>
        protected bool ReadToNextMatch(XmlReader xmlReader, ref int depthMatch, string[] xPathParts,
            string lastXPath)
        {
            bool found = false;

            //Ensure that we're not somewhere other than our matching depth (e.g. in a child element).
            readNext:
            while (xmlReader.Depth > depthMatch & !xmlReader.EOF)
                xmlReader.Read();

            //Detect end of chain
            if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == lastXPath &&
                depthMatch == xPathParts.Length - 1)
            {
                //We have found it, we are in a node of the last element, and our depth matches the number of elements minus 1
                //So we've been traversing down the expected node.
                found = true;
            }
            else
            {
                //make sure depthMatch ptr matches xpath parts ptr
                if (xmlReader.NodeType == XmlNodeType.Element && !xmlReader.IsEmptyElement &&
                    xPathParts[depthMatch] == xmlReader.Name)
                {
                    // depthMatch is only advanced when the element sits exactly at the next
                    // expected level, so an element of the same name nested deeper cannot extend
                    // the prefix.
                    if (xmlReader.Depth == depthMatch)
                        depthMatch++;
                }

                //if something goes bonkers, reprime the pump. hopefully fixed now, but protecting against it.
                if (xmlReader.NodeType == XmlNodeType.EndElement && depthMatch > 0 && depthMatch - 1 == xmlReader.Depth)
                {
                    depthMatch--;
                }

                if (!xmlReader.EOF)
                {
                    xmlReader.Read();
                    // This goes back to the top once for every node it skips, without growing
                    // the stack.
                    goto readNext;
                }
                else
                {
                    found = false;
                }
            }

            return found;
        }

        protected bool WriteXml(string outputFolder, XmlReader xmlReader
            , ref XmlWriter xmlWriter, string[] xPathParts, ref int recordCounter, int recordLimit, ref int outputFileNumber)
        {
            bool retVal = true;

            // The caller has already incremented the counter, so with a limit of 200 the 201st
            // record closes the file and starts a new one, and that record is counted as the first
            // of the new file.
            if (recordCounter > recordLimit)
            {
                CloseWriter(ref xmlWriter, xPathParts);

                // Cancellation is only checked at a file boundary; the record in hand is still
                // written to a new file before the loop stops.
                if (m_Progress.Cancelled)
                {
                    retVal = false;
                }

                recordCounter = 1;
            }

            //Reset our output writer if there is nothing to write to
            if (xmlWriter == null)
                xmlWriter = OpenWriter(outputFolder, xPathParts, outputFileNumber++);

            //A small extra check to ensure that our writer is valid. 
            if (xmlWriter != null)
                xmlWriter.WriteNode(xmlReader, true);

            return retVal;
        }

        /// <summary>
        /// Each file is opened with the template's ancestor elements already started; CloseWriter
        /// later closes exactly xPathParts.Length - 1 of them.
        /// </summary>
        protected XmlWriter OpenWriter(string outputFolder, string[] xPathParts, int outputFileNumber)
        {
            XmlWriter xmlWriter = null;
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
            {
                CloseOutput = true,
                Indent = true
            };

            string newFileName = GenerateNextFileName(outputFolder, outputFileNumber);
            xmlWriter = XmlWriter.Create(newFileName, xmlWriterSettings);

            m_Log.Debug(string.Format("Saving file #{0} to '{1}'", outputFileNumber, newFileName), LogLevelEnum.Task);
            xmlWriter.WriteStartDocument();

            // figure out how many levels of the target node there were parsing the fragment, so we can use it to close them later...
            XmlReader xmlReader = XmlReader.Create(new StringReader(m_OutputTemplate));
            InitializeWriter(xmlReader, xmlWriter, xPathParts);
            xmlReader.Close();

            return xmlWriter;
        }

        private int InitializeWriter(XmlReader xmlReader, XmlWriter xmlWriter, string[] xPathParts)
        {
            int backTrackCount = 0;

            // build scaffolding from inMemory template document (assumes opening element tags match the xpath order)
            List<string> xPathStack = new List<string>();
            xPathStack.Add(xPathParts[0]);

            int depthMatch = 0;
            // The stack grows one part at a time, so ReadToNextMatch always looks for the next
            // ancestor in the template and its attributes can be copied.
            while (ReadToNextMatch(xmlReader, ref depthMatch, xPathStack.ToArray(), xPathStack[xPathStack.Count - 1]))
            {
                if (xmlReader.NamespaceURI.Length > 0)
                {
                    xmlWriter.WriteStartElement(xmlReader.Prefix, xmlReader.LocalName, xmlReader.NamespaceURI);
                }
                else
                {
                    xmlWriter.WriteStartElement(xmlReader.Name);
                }
                xmlWriter.WriteAttributes(xmlReader, true);
                backTrackCount++;

                // Stops after Length - 1 elements have been started; for "Root/Rows/Row" that is
                // Root and Rows.
                if (xPathParts.Length - 1 <= xPathStack.Count)
                {
                    break;
                }
                else
                {
                    xPathStack.Add(xPathParts[xPathStack.Count]);
                    continue;
                }
            }

            return backTrackCount;
        }

        /// <summary>
        /// This assumes the writer was opened through InitializeWriter with the same xPathParts, so
        /// the count of end elements matches the count of start elements.
        /// </summary>
        protected void CloseWriter(ref XmlWriter xmlWriter, string[] xPathParts)
        {
            //close unmatched elements (hierarchy)
            for (int i = 0; i < xPathParts.Length - 1; i++)
                xmlWriter.WriteEndElement();

            //Close the writer
            xmlWriter.Close();

            //Reinitialize this variable
            xmlWriter = null;
        }

        /// <summary>
        /// Numbered names look like "orders_1.xml"; timestamp names look like
        /// "orders_20240101120000" plus seven fraction digits and then ".xml".
        /// </summary>
        protected string GenerateNextFileName(string outputFolder, int outputFileNumber)
        {
            // build the output filename
            string outputFileName = $"{Path.GetFileNameWithoutExtension(_outputFileName)}_{(OutputFileNameFormat == XmlSplitOutputFileNameFormatEnum.Number ? outputFileNumber.ToString() : $"{DateTime.Now:yyyyMMddHHmmssfffffff}")}{Path.GetExtension(_outputFileName)}";
            if (OutputFileNameFormat == XmlSplitOutputFileNameFormatEnum.Timestamp)
            {
                // If the clock has not moved since the last name, the same timestamp would
                // overwrite the previous file, so the method waits a second and builds the name
                // again.
                if (_previousFileName.Equals(outputFileName))
                {
                    m_Log.Debug($"Implementing 1 second delay writing the file to prevent overwriting the previously generated file.", LogLevelEnum.Task);
                    Thread.Sleep(new TimeSpan(0, 0, 1));
                    outputFileName = $"{Path.GetFileNameWithoutExtension(_outputFileName)}_{DateTime.Now:yyyyMMddHHmmssfffffff}{Path.GetExtension(_outputFileName)}";
                }
                _previousFileName = outputFileName;
            }

            return Path.Combine(outputFolder, outputFileName);
        }
    }
}
