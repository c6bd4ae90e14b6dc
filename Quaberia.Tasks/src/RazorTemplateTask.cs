/*
 * Renders a Razor template file against the workflow's data and returns the rendered text, either
 * written to an output file or handed back as a static value. A Context bundles the runtime,
 * workflow and task variables with the workflow's object and context connections. The template
 * text, that context, the referenced assemblies and any extra namespaces go to a RazorHelper,
 * whose Render call produces the content. Success is judged by the helper's ErrorMessage after
 * rendering, while thrown exceptions are caught separately, and both paths report Fail.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Xml;
using Quaberia.Core.Attributes;
using System.ComponentModel;
using Quaberia.Core.Editors;
using System.Drawing.Design;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Helpers;

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Runs the given Razor Template and writes the output to either a return value or to a new file.
    /// </summary>
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("Razor Template", "Workflow")]
    [HelpLink("quaberia-core/razor-template.html")]
    public class RazorTemplateTask : Task
    {
        #region Properties

        /// <summary>
        /// The file containg the template to use.
        /// </summary>
        [Category("Template Settings"), DisplayName("Template File"), Description("The file containg the template to use.")]
        public QuaberiaObject TemplateFile { get; set; }

        /// <summary>
        /// Choose whether to output the Template to a return value or to a file.
        /// </summary>
        [Category("Template Settings"), DisplayName("Output File"), Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// The assemblies that your content of your template file requires.
        /// </summary>
        [Category("Template Settings"), DisplayName("Referenced Assemblies"), Description("The assemblies that your content of your template file requires.")]
        public QuaberiaObject ReferencedAssemblies { get; set; }


        /// <summary>
        /// The custom variables to use within the template.
        /// </summary>
        [Category("Template Settings"), DisplayName("Template Variables"), Description("The custom variables to use within the template.")]
        [Editor(typeof(VariableTypeEditor), typeof(UITypeEditor)), TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> Variables { get; set; }


        /// <summary>
        /// Add a timestamp to the filename.
        /// </summary>
        [Category("Template Settings"), DisplayName("Prepend Timestamp"), Description("Add a timestamp to the filename.")]
        public bool PrependTimestamp { get; set; }

        /// <summary>
        /// Format to use for the timestamp.
        /// </summary>
        [Category("Template Settings"), DisplayName("Timestamp Format"), Description("Format to use for the timestamp.")]
        public string TimestampFormat { get; set; }

        /// <summary>
        /// Optionally include extra namespaces to pass into the razor template, e.g System.Xml.XPath
        /// </summary>
        [Category("Template Settings"), DisplayName("Additional Namespaces"), Description("Optionally include extra namespaces to pass into the razor template, e.g System.Xml.XPath")]
        public QuaberiaObject AdditionalNamespaces { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Task Constructor.
        /// </summary>
        public RazorTemplateTask()
            : base()
        {
            Name = "Razor Template";
            Variables = new List<Variable>();
            TemplateFile = new QuaberiaObject() { Type = QuaberiaObjectType.FileValue };
            OutputFile = new QuaberiaObject() { Type = QuaberiaObjectType.FileValue };
            PrependTimestamp = false;
            // The default pattern gives year, month, day, 24-hour hour, minute and second followed
            // by four digits of fractional seconds, eighteen characters in all, so names built
            // from it sort in time order.
            TimestampFormat = "yyyyMMddHHmmssffff";
            // ReferencedAssemblies starts as an empty list, and AdditionalNamespaces starts with
            // the list type but no value set.
            ReferencedAssemblies = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string>());
            AdditionalNamespaces = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }

        #endregion

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            try
            {
                // The task's own Variables are passed alongside the runtime and workflow
                // variables, so the template can reach all three sets. RunTime.ActiveWorkflow is
                // dereferenced here, so running without one throws and the catch below reports
                // Fail.
                var context = new Context(
                                        RunTime.Variables,
                                        RunTime.ActiveWorkflow.Variables,
                                        RunTime.ActiveWorkflow.ContextVariables,
                                        Variables,
                                        RunTime.ActiveWorkflow.Object,
                                        RunTime.ActiveWorkflow.PrimaryContextConnection,
                                        RunTime.ActiveWorkflow.SecondaryContextConnection
                                        );

                string scriptTemplate;

                // The whole template is read into memory with the runtime's default encoding, the
                // same encoding used when the output is written.
                using (Stream stream = TemplateFile.OpenRead("Template File"))
                {
                    using (StreamReader sr = new StreamReader(stream, RunTime.DefaultEncoding))
                    {
                        scriptTemplate = sr.ReadToEnd();
                    }
                }

                // The helper receives the ReferencedAssemblies setting object itself rather than a
                // converted list.
                RazorHelper razor = new RazorHelper()
                {
                    Template = scriptTemplate,
                    Context = context,
                    ReferencedAssemblies = ReferencedAssemblies
                };

                // Namespaces accept two shapes: a list setting adds each of its entries, and a
                // static value adds one namespace. Any other type only logs a warning, and
                // rendering still goes ahead with no extra namespaces.
                if (AdditionalNamespaces.Type == QuaberiaObjectType.ListValue)
                {
                    List<string> namespaces = AdditionalNamespaces;
                    razor.Namespaces.AddRange(namespaces);
                }
                else if (AdditionalNamespaces.Type == QuaberiaObjectType.StaticValue)
                {
                    razor.Namespaces.Add(AdditionalNamespaces);
                }
                else
                {
                    log.Warning("The additional namespaces setting must have a type of list or text/script.");
                }


                // Template errors are read from ErrorMessage after Render, and an empty message is
                // taken as success.
                string content = razor.Render();

                if (string.IsNullOrEmpty(razor.ErrorMessage))
                {
                    // With an output file set, the content is written there and the result refers
                    // to that file. With none, the rendered text itself becomes a static-value
                    // result.
                    if (OutputFile.HasValue)
                    {
                        // The timestamp settings are handed to OpenWrite together with the file
                        // setting.
                        using (Stream stream = OutputFile.OpenWrite("Output File", PrependTimestamp, TimestampFormat))
                        {
                            using (StreamWriter sw = new StreamWriter(stream, RunTime.DefaultEncoding))
                            {
                                sw.Write(content);
                            }
                        }

                        result = OutputFile.ToTaskReturnFile();
                    }
                    else
                    {
                        result.Type = QuaberiaObjectType.StaticValue;

                        result.Value = content;
                    }

                    LastResult = ResultCode.Success;

                }
                else
                {
                    // The render error is wrapped in an Exception only so it can be logged, and
                    // result stays the empty object created at the start.
                    log.Error(new Exception(razor.ErrorMessage));
                    LastResult = ResultCode.Fail;
                }

            }
            catch (Exception e)
            {
                // Failures to build the context, read the template or open the output all end here
                // with Fail and an empty result.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return result;
        }
    }
}
