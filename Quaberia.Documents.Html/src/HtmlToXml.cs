using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Xsl;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.Documents.Html
{
    /// <summary>
    /// Workflow step that converts an HTML input to XML, optionally through an XSLT with
    /// parameters, and returns the written output file to the next step.
    /// </summary>
    [Serializable]
    [System("Files", Consts.ConnectorName)]
    [Task(Consts.Task.HtmlToXml, "Workflow")]
    [HelpLink(Consts.HelpLink.HtmlToXml)]
    public class HtmlToXml : Core.Task
    {
        #region Properties

        /// <summary>
        /// The setting display names and descriptions come from Consts so the designer text is kept
        /// in one place.
        /// </summary>
        [Category("File Settings")]
        [DisplayName(Consts.Setting.HtmlToXmlInputFile)]
        [Description(Consts.Setting.HtmlToXmlInputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName(Consts.Setting.HtmlToXmlOutputFile)]
        [Description(Consts.Setting.HtmlToXmlOutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        [Category(Consts.Category.TransformSettings)]
        [DisplayName(Consts.Setting.HtmlToXmlXsltFile)]
        [Description(Consts.Setting.HtmlToXmlXsltFileDescription)]
        public QuaberiaObject XsltFile { get; set; }

        [Category(Consts.Category.TransformSettings)]
        [DisplayName(Consts.Setting.HtmlToXmlParameters)]
        [Description(Consts.Setting.HtmlToXmlParametersDescription)]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> Parameters { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Defaults give an empty parameter list so the loop over Parameters never meets null on a
        /// freshly built task.
        /// </summary>
        public HtmlToXml()
        {
            //Set the base properties.
            Name = Consts.Task.HtmlToXml;

            //Create the default values.
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Default output name, used unless the user sets another file.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "html_to_xml.xml");
            // An empty XSLT file means no transform, and the HTML is written straight out as XML.
            XsltFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Parameters = new List<Variable>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Errors are logged and swallowed; on failure the step returns an empty file object and
        /// sets LastResult to Failed rather than throwing.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Make sure we update the progress to indicate the job has started.
            progress.Update(0);

            //Create our return object as we need to reassign it.
            QuaberiaObject ret = new QuaberiaObject(QuaberiaObjectType.FileValue);

            //Get the working xslt file.
            string workingXsltFile = (string)XsltFile;

            //Try to convert the input file.
            try
            {
                //Create the HTML loader.
                HtmlWeb hw = new HtmlWeb();

                //Open the stream ready to write the XML file out.
                using (System.IO.Stream sw = OutputFile.OpenWrite("Output File", false))
                {
                    //Prepare the flat output writer.
                    using (XmlTextWriter writer = new XmlTextWriter(sw, RunTime.DefaultEncoding))
                    {
                        //Set the formatting of the XML.
                        writer.Formatting = Formatting.Indented;

                        //Check if we are going to use a XSL file.
                        if (!string.IsNullOrEmpty(workingXsltFile))
                        {
                            //Create the argument list.
                            XsltArgumentList args = new XsltArgumentList();
                            // Parameters are only read when an XSLT file is set; without one they
                            // are ignored.
                            foreach (Variable v in Parameters)
                            {
                                // Each parameter value is cast to string, so the stylesheet sees
                                // every parameter as a string; parameters are added with an empty
                                // namespace URI.
                                string value = (string)v.Value;
                                //Add the paramter.
                                args.AddParam(v.Key.ToString(), string.Empty, value);
                            }

                            //Load the HTML file and write it out as XML.
                            InputFile.CallFileReadFunction(f => hw.LoadHtmlAsXml(f, workingXsltFile, args, writer));
                        }
                        //Assume by default that the HTML is well formed.
                        else
                        {
                            //Load the HTML file and write it out as XML.
                            InputFile.CallFileReadFunction(f => hw.LoadHtmlAsXml(f, writer));
                        }
                    }
                }

                //Debug out a message saying we have written out the XML files.
                log.Debug($"Written out XML file to '{OutputFile}'");

                //Set the output file.
                progress.Complete();
                // Reassigned only after the writer and stream are disposed, so the next step
                // receives a file whose contents have been flushed.
                ret = OutputFile.ToTaskReturnFile();

                //Update the last result to a success.
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                //Log an error.
                log.Error(ex);

                //Set the last result to a failure.
                LastResult = ResultCode.Fail;
            }

            //Make sure the progress completes.
            progress.Complete();

            //Return our return object.
            return ret;
        }

        #endregion Methods
    }
}
