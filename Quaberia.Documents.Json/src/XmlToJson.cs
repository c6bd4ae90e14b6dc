/*
 * Loads an XML file into an XmlDocument and writes Json.NET's indented JSON rendering of it to the
 * output file. The constructor keeps the root element by default and names the output
 * "xml_to_json.json". On success the output file becomes the task's result with a Success code.
 * Any exception is logged, the result code is set to Fail, and an empty file-type object is
 * returned.
 */
using Newtonsoft.Json;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Documents.Json
{
    [Serializable]
    [Quaberia.Core.Attributes.System("Files", "JSON")]
    [Quaberia.Core.Attributes.System("Files", "XML")]
    [Task("XML To JSON", "Workflow")]
    [HelpLink("json/xml-to-json.html")]
    public class XmlToJson : Core.Task
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The source XML file.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The destination Json file.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Convert Settings")]
        [DisplayName("Omit Root Object")]
        [Description("Set to true to ignore the root element of the XML file when converting to JSON.")]
        public bool OmitRootObject { get; set; }

        public XmlToJson() : base()
        {
            Name = "XML To Json";

            InputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "xml_to_json.json");
            // With false, the root element stays the top-level property, so <a><b>1</b></a> gives
            // {"a":{"b":"1"}}. Any XML declaration also appears as a "?xml" property.
            OmitRootObject = false;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var taskResult = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                using (var inputStream = InputFile.OpenRead("Input File"))
                using (var outputStream = OutputFile.OpenWrite("Output File"))
                using (var writer = new StreamWriter(outputStream))
                {
                    var doc = new XmlDocument();
                    // The whole document is held in memory. Malformed XML throws here and is
                    // handled by the catch below.
                    doc.Load(inputStream);
                    // When OmitRootObject is true the document element is dropped, so an XML root
                    // wrapping one child yields just that child's object in the JSON. The element is
                    // passed then, since the document's XML declaration would be written beside it.
                    writer.WriteLine(JsonConvert.SerializeXmlNode(OmitRootObject ? doc.DocumentElement : (XmlNode)doc, Newtonsoft.Json.Formatting.Indented, OmitRootObject));
                }
                log.Debug($"Written out Json file to '{OutputFile}'");
                progress.Update(100);

                // Reached only after the writer has been disposed, so the JSON is fully flushed
                // before the file is returned as the result.
                taskResult = OutputFile.ToTaskReturnFile();
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return taskResult;
        }      
    }
}
