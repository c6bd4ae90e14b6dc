/*
 * Converts a JSON file into an indented XML file as a workflow task. The constructor sets default
 * settings. RunInternal reads the whole input into memory and wraps a top-level array under the
 * configured root name. Json.NET then builds an XmlDocument from it, which is saved through an
 * XmlWriter to the output stream. On success the output file becomes the task's result; any
 * exception is logged instead, the result code is set to Fail and an empty file-type object is
 * returned.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Xml;
using Newtonsoft.Json;
using System.IO;
namespace Quaberia.Documents.Json
{
    [Serializable]
    [Quaberia.Core.Attributes.System("Files", "JSON")]
    [Quaberia.Core.Attributes.System("Files", "XML")]
    [Task("JSON To XML", "Workflow")]
    [HelpLink("json/json-to-xml.html")]
    public class JsonToXml : Core.Task
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The source Json file.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The destination XML file.")]
        public QuaberiaObject OutputFile { get; set; }       

        [Category("Convert Settings")]
        [DisplayName("Root Element Name")]
        [Description("Root element name to use when converting JSON to XML.  Only required when the JSON does not have a single root property.")]
        public QuaberiaObject RootElementName { get; set; }     
        
        public JsonToXml() : base()
        {
            Name = "Json To XML";

            InputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "json_to_xml.xml");
            // The default "Root" serves two purposes: it names the wrapper property for top-level
            // arrays, and it names the XML document element.
            RootElementName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Root");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var taskResult = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                // Relies on the implicit conversion from QuaberiaObject to string.
                string rootName = RootElementName;
                var xmlWriterSettings = new XmlWriterSettings()
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = true,
                };
                using (var inputStream = InputFile.OpenRead("Input File"))
                using (var outputStream = OutputFile.OpenWrite("Output File"))
                {
                    // WORK OUT ROOT NODE
                    string inputJson;

                    // Disposing this reader also closes inputStream, because StreamReader does not
                    // leave the stream open by default.
                    using (StreamReader reader = new StreamReader(inputStream))
                    {
                        inputJson = reader.ReadToEnd();
                    }

                    // Trimming lets arrays with surrounding whitespace or newlines still be
                    // detected by the bracket checks below.
                    inputJson = inputJson?.Trim();

                    // For example, "[1,2]" with root "Root" becomes {"Root":[1,2]}. Json.NET then
                    // nests that under the document element, giving
                    // <Root><Root>1</Root><Root>2</Root></Root>.
                    if (inputJson != null && inputJson.StartsWith("[") && inputJson.EndsWith("]"))
                    {
                        // did not start with a root node so add it
                        inputJson = "{\"" + rootName + "\":" + inputJson + "}";
                    }
                    
                    // Because CloseOutput is true, disposing this writer also closes outputStream.
                    using (var xmlWriter = System.Xml.XmlWriter.Create(outputStream, xmlWriterSettings))
                    {
                        // Passing rootName makes Json.NET wrap the content in one element of that
                        // name. JSON objects with several top-level properties still form a
                        // single-rooted document that way.
                        var doc = JsonConvert.DeserializeXmlNode(inputJson, rootName);
                        inputJson = null; // free memory asap just in case
                        
                        // Saving through the configured writer applies the indentation and
                        // RunTime.DefaultEncoding chosen above.
                        doc.Save(xmlWriter);
                    }
                }
                log.Debug($"Written out XML file to '{OutputFile}'");
                progress.Update(100);

                // taskResult is replaced only after the save completes; if anything throws, the
                // empty object created earlier is returned.
                taskResult = OutputFile.ToTaskReturnFile();
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            // Runs after both success and a caught failure, so progress is always closed off.
            progress.Complete();
            return taskResult;
        }

       
    }
}
