/*
 * Runs an XSLT stylesheet over an input XML file and writes the result to an output file as a
 * workflow task. RunInternal first warns about stylesheet parameters that have no value supplied.
 * It then opens the three files and passes the configured Parameters plus a set of extension
 * objects to an XslCompiledTransform. xsl:message output goes to the parent log, and also to an
 * optional log file whose stream and writer fields exist only during one transform. Any failure is
 * logged and sets LastResult to Fail; an empty file object is returned instead of the output.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Xml.XPath;
using Quaberia.Documents.XML.Editors;
using Quaberia.XsltFunctions;
using Quaberia.XsltFunctions.Mappings;
using Quaberia.XsltFunctions.Connectors.Ecommerce;
using Quaberia.XsltFunctions.Connectors.Ecommerce.WooCommerce;

namespace Quaberia.Documents.XML
{
    [Serializable]
    [SystemAttribute("Files", "XML and XSLT")]
    [Task("XSLT Transform", "Workflow")]
    [HelpLink("xml-and-xslt/xslt-transform.html")]
    public class XsltTransform : Task
    {
        /// <summary>
        /// Set just before the transform and cleared in its finally, so args_XsltMessageEncountered
        /// writes to the file only while a run is in progress.
        /// </summary>
        private Stream _logFileStream;
        private StreamWriter _logFileWriter;

        [Category("XSLT Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the XML to process")]
        public QuaberiaObject InputFile { get; set; }

        [Category("XSLT Settings")]
        [DisplayName("XSLT File")]
        [Description("The transform file to use.")]
        [Editor(typeof(XsltTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject XsltFile { get; set; }

        [Category("XSLT Settings")]
        [DisplayName("Output File")]
        [Description("The file to save XML records to")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("XSLT Settings")]
        [DisplayName("Parameters")]
        [Description("Input parameters to use within the XSLT.")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> Parameters { get; set; }

        [Category("XSLT Settings")]
        [DisplayName("Log File")]
        [Description("")]
        public QuaberiaObject LogFile { get; set; }

        [Category("XSLT Settings")]
        [DisplayName("Enable XSLT Debugging")]
        [Description(
            "Allows the XSLT to be debugged via Visual Studio. You must ensure that the 'Enable Just My Code' setting in the Visual Studio options " +
            "is not checked, load the XSLT file in Visual Studio, and then attach Visual Studio to the Quaberia.exe process. " +
            "Following which you can place breakpoints in the XSLT file, which will be hit when the Workflow is run."
        )]
        public bool EnableXsltDebugging { get; set; }

        public XsltTransform()
        {
            Name = "XSLT Transform";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            XsltFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Unlike the other files, the output gets a default name; LogFile starts empty, so no
            // log file is written unless one is set.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "transformed_xml.xml");
            LogFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            EnableXsltDebugging = false;
            Parameters = new List<Variable>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // This empty object is returned if anything fails before the output is handed back
            // after a successful transform.
            var returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            // Declared outside the try so the outer finally can dispose it even when the failure
            // comes after it was created.
            XmlReader transformReader = null;

            try
            {
                var xslReaderSettings = new XmlReaderSettings();
                // This reads the XSLT file a first time, before any stream below is opened;
                // malformed XSLT throws here and fails the task with the output untouched.
                ValidateParameters(log);

                using (var inputStream = InputFile.OpenRead("Input File"))
                using (var outputStream = OutputFile.OpenWrite("Output File", false, null, true))
                using (var transformStream = XsltFile.OpenRead("XSLT File"))
                {
                    // The path given as base URI is also what lets XmlUrlResolver resolve relative
                    // xsl:import and document() references; a StaticValue that is not an existing
                    // file path gets no base URI.
                    transformReader = XsltFile.Type == QuaberiaObjectType.FileValue ||
                                      (XsltFile.Type == QuaberiaObjectType.StaticValue && File.Exists((string)XsltFile))
                        ? XmlReader.Create(transformStream, xslReaderSettings, (string)XsltFile) // allows <xsl:include>
                        : XmlReader.Create(transformStream, xslReaderSettings);

                    LogParameters(log);
                    var arguments = new XsltArgumentList();

                    // Each value is cast to string and added with an empty namespace URI, so the
                    // stylesheet sees a plain string xsl:param; XsltArgumentList.AddParam throws
                    // on a duplicate name, which fails the whole task.
                    foreach (var parameter in Parameters)
                    {
                        var value = (string)parameter.Value;
                        arguments.AddParam(parameter.Key.ToString(), "", value);
                    }

                    // The stylesheet reaches each object by binding a prefix to its URN; the hash
                    // and log helpers receive this task's log, so their calls write into it.
                    arguments.AddExtensionObject("urn:DateFunctions", new DateFunctions());
                    arguments.AddExtensionObject("urn:FileFunctions", new FileFunctions());
                    arguments.AddExtensionObject("urn:MappingFunctions", new MappingFunctions());
                    arguments.AddExtensionObject("urn:NodeFunctions", new NodeFunctions());
                    arguments.AddExtensionObject("urn:HashFunctions", new HashFunctions(log));
                    arguments.AddExtensionObject("urn:ShopifyFunctions", new ShopifyXsltConnector());
                    arguments.AddExtensionObject("urn:MagentoFunctions", new MagentoXsltConnector());
                    arguments.AddExtensionObject("urn:WooCommerceFunctions", new WooCommerceXsltConnector());
                    arguments.AddExtensionObject("urn:QuaberiaLogFunctions", new LogFunctions(log));

                    try
                    {
                        // Opened inside this try so the finally below closes it even if loading or
                        // transforming throws.
                        if (LogFile.HasValue)
                        {
                            _logFileStream = LogFile.OpenWrite("Log File", false, null, true);
                            _logFileWriter = new StreamWriter(_logFileStream);
                        }

                        // Attached to this run's own argument list, so handlers don't pile up
                        // across runs.
                        arguments.XsltMessageEncountered += args_XsltMessageEncountered;

                        using (var inputReader = XmlReader.Create(inputStream, xslReaderSettings))
                        using (var outputWriter = new StreamWriter(outputStream))
                        {
                            // document() may load other XML, and embedded script blocks are
                            // compiled; both go through the XmlUrlResolver passed to Load.
                            var settings = new XsltSettings { EnableDocumentFunction = true, EnableScript = true };
                            // With true, the stylesheet is compiled with debug information so a
                            // debugger attached to the process can stop on breakpoints in it.
                            var transform = new XslCompiledTransform(EnableXsltDebugging);
                            transform.Load(transformReader, settings, new XmlUrlResolver());
                            outputWriter.AutoFlush = true;
                            transform.Transform(inputReader, arguments, outputWriter);
                            // Success is set only after Transform returns; a throw anywhere skips
                            // this, and the outer catch sets Fail.
                            LastResult = ResultCode.Success;
                        }
                    }
                    finally
                    {
                        // Runs whether the transform succeeded or threw: the log file is flushed
                        // and closed before the exception reaches the outer catch, and the fields
                        // are nulled so late messages skip the file.
                        if (_logFileWriter != null)
                        {
                            _logFileWriter.Flush();
                            _logFileWriter.Dispose();
                            _logFileWriter = null;
                        }

                        if (_logFileStream != null)
                        {
                            _logFileStream.Dispose();
                            _logFileStream = null;
                        }
                    }

                    // Reached only when the transform completed; otherwise returnFile stays the
                    // empty object created at the start.
                    returnFile = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed: the caller sees Fail in LastResult, and progress
                // still completes below.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                if (transformReader != null)
                {
                    transformReader.Dispose();
                }
            }

            progress.Complete();
            return returnFile;
        }

        /// <summary>
        /// Loads the XSLT as an XDocument and checks only the xsl:param elements directly under an
        /// xsl:stylesheet root; template-level params and an xsl:transform root are not examined.
        /// It only logs warnings, but a read or parse error throws to the caller.
        /// </summary>
        private void ValidateParameters(ILog log)
        {
            using (var fs = XsltFile.OpenRead("XSLT File"))
            using (var xReader = XmlReader.Create(fs))
            {
                var transform = XDocument.Load(xReader);

                var namespaceManager = new XmlNamespaceManager(xReader.NameTable);
                // The query matches elements by this namespace URI, so the check works whatever
                // prefix the file itself uses.
                namespaceManager.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");

                var parameters = transform.XPathSelectElements("xsl:stylesheet/xsl:param", namespaceManager);

                foreach (var param in parameters)
                {
                    var nameAttribute = param.Attribute("name");

                    // Params without a usable name can't be supplied, so they are skipped.
                    if (nameAttribute == null || string.IsNullOrEmpty(nameAttribute.Value)) continue;

                    var selectAttribute = param.Attribute("select");
                    var value = param.Value;

                    // A param counts as having a default if it has a select attribute or any text
                    // content. For example, an empty param named customerId warns unless
                    // Parameters holds that key, while one with select="1" never warns.
                    if (selectAttribute == null && string.IsNullOrEmpty(value) && !Parameters.ContainsKey(nameAttribute.Value))  // check that we have this parameter
                    {
                        log.Warning("Your XSLT file has a paramater by the name of '" + nameAttribute.Value + "' and this has not been provided in the Parameters task setting. Your transform may not work as expected.");
                    }
                }
            }
        }

        /// <summary>
        /// Writes each parameter at task debug level before the transform runs; nothing is logged
        /// when the list is empty.
        /// </summary>
        private void LogParameters(ILog log)
        {
            if (Parameters.Count > 0)
            {
                log.Debug("Parameter Variables", LogLevelEnum.Task);
                foreach (var var in Parameters)
                {
                    log.Debug($"{var.Key}: {var.Value}", LogLevelEnum.Task);
                }
            }
        }

        /// <summary>
        /// Each xsl:message text goes to the parent's log and, while a log file is open, to that
        /// file as one line.
        /// </summary>
        private void args_XsltMessageEncountered(object sender, XsltMessageEncounteredEventArgs e)
        {
            Parent.Log.Debug(e.Message, LogLevelEnum.Task);
            if (_logFileWriter != null)
                _logFileWriter.WriteLine(e.Message);
        }
    }
}
