/*
 * Runs a configured XML-to-XML mapping as a single file transformation. RunInternal wraps Map,
 * which first checks that the mapping is configured and that its XSLT files can be prepared, then
 * hands the input file, output file, mapping parameters and XSLT path to a nested XsltTransform
 * task that does the actual work. The nested task's result and output become this task's result
 * and output. Clone gives each copy its own mapping and copies the mapping's files into the copy's
 * directory, and Upgrade renames legacy format names and moves the matching XSLT file.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Documents.XML;
using Quaberia.Tasks.Helpers;
using Quaberia.Tasks.Objects;
using Quaberia.Tasks.UI;

namespace Quaberia.Tasks
{
    [Serializable]
    [System(SystemEnum.Other, SystemEnum.Quaberia)]
    [Task("Auto Mapper", TaskCategory.Workflow)]
    [HelpLink("quaberia-core/auto-mapper.html")]
    public class AutoMapperTask : Core.Task
    {
        /// <summary>
        /// A QuaberiaObject containing the file input.
        /// </summary>
        [Category("Auto Mapper Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// A QuaberiaObject containing the file to output to.
        /// </summary>
        [Category("Auto Mapper Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// The mapping used for the transformation.
        /// </summary>
        [Category("Auto Mapper Settings")]
        [DisplayName("Mapping")]
        [Description("This setting determines the mapping configuration from A to B.")]
        [Editor(typeof(AutoMappingTypeEditor), typeof(UITypeEditor))]
        public AutoMapperConfig Mapping { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AutoMapperTask()
        {
            Name = "Auto Mapper";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Mapping is built from the task's Id as it stands when the constructor body runs;
            // Clone later points a copied mapping at the copy's own Id.
            Mapping = new AutoMapperConfig(Id);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "transformed_xml.xml");
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="log"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            // Starts as an empty file value, so if Map throws, the caller still gets a non-null
            // object.
            var output = new QuaberiaObject(QuaberiaObjectType.FileValue);

            progress.Update(0);

            try
            {
                // Map sets LastResult itself on every path that returns; only an exception reaches
                // the catch, which overrides the result with Fail.
                output = Map(progress, log);
            }
            catch (Exception oEx)
            {
                log.Error(oEx);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return output;
        }

        public QuaberiaObject Map(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log)
        {
            var output = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // The whole input file counts as one item: InCount is 1, and each path that returns
            // sets at most one of OutCount or ErrorCount to 1.
            InCount = 1;

            // Each early return hands back an empty file value together with ErrorCount 1 and a
            // Fail result, without running any transform.
            if (!Mapping.IsConfigured())
            {
                log.Error("The auto mapper has not been configured.");
                ErrorCount = 1;
                LastResult = ResultCode.Fail;
                return output;
            }

            string errorMessage;
            // GetXslts reports its failure only through errorMessage, which is logged as it comes
            // back.
            if (!AutoMapperXsltHelper.GetXslts(Mapping, out errorMessage))
            {
                log.Error(errorMessage);
                ErrorCount = 1;
                LastResult = ResultCode.Fail;
                return output;
            }

            //XSLT file already exists. Do Transformation
            var oXslt = new XsltTransform
            {
                Parent = Parent,
                InputFile = InputFile,
                OutputFile = OutputFile,
                Parameters = ConvertToVariableList(Mapping.Parameters),
                XsltFile = Mapping.XsltPath
            };

            // The nested transform shares this task's Parent, files and parameters, and its output
            // is passed back unchanged.
            output = oXslt.Run(progress, log);

            //Assign counts
            if (oXslt.LastResult == ResultCode.Success)
            {
                OutCount = 1;
            }
            else
            {
                ErrorCount = 1;
            }

            // The nested task's result becomes this task's result, so a partial or failed
            // transform is reported exactly as the transform reported it.
            LastResult = oXslt.LastResult;
            return output;
        }     

        /// <summary>
        /// Clones the task.
        /// </summary>
        /// <param name="clonedTask"></param>
        protected override void Clone(ref Core.Task clonedTask)
        {
            // The cast throws for a task of another type, while a null reference passes through
            // and is skipped by the check below.
            var clone = (AutoMapperTask)clonedTask;

            if (clone != null)
            {
                // The copy gets its own Mapping before its TaskId is changed, so the two tasks no
                // longer share one configuration object; the copy's directory is read only after
                // that step.
                clone.Mapping = (AutoMapperConfig)Mapping.Clone();
                clone.Mapping.TaskId = clonedTask.Id;

                // Files are copied only when the mapping is configured and its XSLTs exist;
                // otherwise the copy carries the settings alone.
                if (Mapping.IsConfigured() && Mapping.XsltsExist())
                {
                    //Explicitly copy the XSLT and XSD files from the old mappings folder to the new one
                    var sourceDir = new System.IO.DirectoryInfo(Mapping.AutoMapperDirectory);
                    var destDir = clone.Mapping.AutoMapperDirectory;
                    sourceDir.CopyTo(destDir, true);
                }
            }
        }

        /// <summary>
        /// Builds a new list, so adding or removing items in it leaves Mapping.Parameters
        /// untouched; each parameter is added as a Variable.
        /// </summary>
        private System.Collections.Generic.List<Variable> ConvertToVariableList(System.Collections.Generic.List<VariableWithDescription> parameters)
        {
            var variables = new System.Collections.Generic.List<Variable>();

            foreach (var parameter in parameters)
            {
                variables.Add(parameter);
            }

            return variables;
        }

        public override void Upgrade(Version serializedVersion)
        {
            var v218 = new Version("2.1.8");

            // Only tasks saved by a version that ShouldUpgrade accepts against 2.1.8 are changed.
            if (ShouldUpgrade(serializedVersion, v218))
            {
                //Upgrade Magento V1
                var xsltPath = Mapping.XsltPath;
                var renameXslt = false;

                // Only one side is renamed: if both formats are "Magento", only InputFormat
                // becomes "Magento V1".
                if (Mapping.InputFormat == "Magento")
                {
                    Mapping.InputFormat = "Magento V1";
                    renameXslt = true;
                }
                else if (Mapping.OutputFormat == "Magento")
                {
                    Mapping.OutputFormat = "Magento V1";
                    renameXslt = true;
                }

                if (renameXslt)
                {
                    // The file moves only when it exists at the old path and nothing is at the new
                    // one, so an existing target is kept and File.Move never meets a file in its
                    // way; if both paths are the same, the second check fails and nothing moves.
                    if (System.IO.File.Exists(xsltPath) && !System.IO.File.Exists(Mapping.XsltPath))
                    {
                        System.IO.File.Move(xsltPath, Mapping.XsltPath);
                    }
                }
            }
        }
    }
}
