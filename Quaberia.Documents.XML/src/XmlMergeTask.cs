/*
 * Merges XML files into one output document under a single root element. RunInternal first drops
 * inputs that are missing or equal to the output path, then streams each remaining file through an
 * XmlReader. The first root element met is written with its name, namespace and attributes, and
 * every element below a root in any file is copied whole beneath it, apart from empty ones without
 * attributes. Later roots, and text directly under roots, are skipped. The output file object is
 * returned, converted by ToTaskReturnFile on success.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Quaberia.Documents.XML
{
    [Serializable]
    [SystemAttribute("Files", Consts.ConnectorName)]
    [TaskAttribute(Consts.Task.XmlMerge, "Workflow")]
    [HelpLink(Consts.HelpLink.XmlMerge)]
    public class XmlMergeTask : Quaberia.Core.Task
    {
        [Category(Consts.Categories.MergeSettings)]
        [DisplayName(Consts.Settings.InputFiles)]
        [Description(Consts.Settings.InputFilesDescription)]
        public QuaberiaObject InputFiles { get; set; }

        [Category(Consts.Categories.MergeSettings)]
        [DisplayName(Consts.Settings.OutputFile)]
        [Description(Consts.Settings.OutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }


        public XmlMergeTask()
        {
            Name = Consts.Task.XmlMerge;
            InputFiles = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "merged_xml.xml");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // The object returned if anything below throws; on success it is replaced by
            // OutputFile.ToTaskReturnFile().
            var outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, OutputFile);

            try
            {
                var outputFileName = (string)OutputFile;
                var inputFiles = (List<QuaberiaObject>)InputFiles;
                outputFileName = Quaberia.Core.Helpers.FilePathHelper.NormalisePath(outputFileName);

                // Each rejected entry is removed with RemoveAt(i--) so that the next entry, which
                // moves into slot i, is still checked. For [missing.xml, b.xml], index 0 is
                // removed, i drops to -1, the loop raises it back to 0, and b.xml is tested.
                for (int i = 0; i < inputFiles.Count; i++)
                {
                    string inputFileName = (string)inputFiles[i];
                    if (!File.Exists(inputFileName))
                    {
                        log.Warning($"The input file '{inputFiles[i]}' is not valid as it does not exist and will not be processed.");
                        inputFiles.RemoveAt(i--);
                        continue;
                    }
                    // Both paths go through NormalisePath before comparing, so the output path and
                    // an input path are compared in the same form.
                    if (Core.Helpers.FilePathHelper.NormalisePath(inputFileName).Equals(outputFileName))
                    {
                        log.Warning($"The input file list cannot contain the output file, it will not be processed.");
                        inputFiles.RemoveAt(i--);
                        continue;
                    }
                }

                // CloseOutput makes disposing the writer close the underlying stream as well.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Indent = true,
                    CloseOutput = true
                };

                using (var outputStream = OutputFile.OpenWrite(Consts.Settings.OutputFile, false, null, true))
                using (XmlWriter writer = XmlWriter.Create(outputStream, settings))
                {

                    // With no usable inputs the output still gets a root element, an empty
                    // SuccessNoData element, and the result is SuccessNoData.
                    if (inputFiles.Count == 0)
                    {
                        writer.WriteStartElement("SuccessNoData");
                        writer.WriteEndElement();

                        log.Info($"No input files were provided, an empty file has been created");
                        LastResult = Core.Objects.ResultCode.SuccessNoData;
                    }
                    else
                    {
                        // Shared across all files: false until the first root element has been
                        // written, then true for the rest of the merge.
                        bool hasOpenedElement = false;

                        foreach (QuaberiaObject inputFile in inputFiles)
                        {
                            try
                            {
                                using (Stream stream = inputFile.OpenRead(Consts.Settings.InputFile))
                                using (XmlReader reader = XmlReader.Create(stream))
                                {
                                    while (!reader.EOF)
                                    {
                                        if (reader.NodeType == XmlNodeType.Element)
                                        {
                                            // Once the root is open, an empty element with no
                                            // attributes is dropped when this loop meets it. For
                                            // example, merging <Orders id="1"><Order/><Order
                                            // n="2"/></Orders> with <Orders><Order
                                            // n="3"/></Orders> gives <Orders id="1"><Order
                                            // n="2"/><Order n="3"/></Orders>.
                                            if (hasOpenedElement && reader.IsEmptyElement && !reader.HasAttributes)
                                            {
                                                reader.Read();
                                                continue;
                                            }
                                            else
                                            {
                                                // An element that falls through both branches below
                                                // is a depth-0 element in a later file. Its root is
                                                // stepped into without being written, so its name
                                                // and attributes never reach the output.
                                                if (!hasOpenedElement)
                                                {
                                                    string elementName = reader.LocalName;
                                                    string elementNs = reader.NamespaceURI;
                                                    if (String.IsNullOrEmpty(elementNs))
                                                        writer.WriteStartElement(elementName);
                                                    else
                                                        writer.WriteStartElement(reader.Prefix, elementName, elementNs);

                                                    // Copies the attributes of the current element,
                                                    // defaulted ones included, then moves into its
                                                    // children without writing an end tag; that end tag
                                                    // is written once, after all files.
                                                    writer.WriteAttributes(reader, true);
                                                    reader.Read();
                                                    hasOpenedElement = true;
                                                    continue;
                                                }
                                                else if (hasOpenedElement && reader.Depth > 0)
                                                {
                                                    // WriteNode copies the element with its whole
                                                    // subtree and leaves the reader after it. Nested
                                                    // elements are therefore never visited by this loop,
                                                    // and the loop must not call Read again here.
                                                    writer.WriteNode(reader, true);
                                                    continue;
                                                }
                                                else
                                                    reader.Read();
                                            }
                                        }
                                        else
                                            reader.Read();
                                    }
                                }

                            }

                            catch (Exception ex)
                            {
                                log.Error($"An error occurred while merging the file '{inputFile}'", ex);

                                // Rethrown after the file has been named, so the outer catch logs
                                // again and sets Fail; the remaining files are not merged.
                                throw;
                            }
                        }

                        // The counts are set only once a root has been written: InCount is the
                        // number of files kept after filtering, and OutCount is the single output.
                        if (hasOpenedElement)
                        {
                            writer.WriteEndElement();
                            this.LastResult = Core.Objects.ResultCode.SuccessData;
                            this.InCount = inputFiles.Count;
                            this.OutCount = 1;
                        }
                    }
                }

                outputFile = OutputFile.ToTaskReturnFile();
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = Core.Objects.ResultCode.Fail;
            }
            progress.Complete();
            return outputFile;
        }
    }
}
