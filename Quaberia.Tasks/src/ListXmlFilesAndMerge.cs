/*
 * Lists XML files through ListFilesBase and merges them into one output file with XmlMergeTask.
 * Initialise makes the search pattern end in .xml. ProcessFiles hands the whole list to a single
 * merge run. When nothing matched, ProcessNoFiles still runs the merge with an empty list.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml.XPath;
using System.Xml.Serialization;
using Quaberia.Core.PropertyValidators;
using Quaberia.Core.Extensions;
using Quaberia.Documents.XML;

namespace Quaberia.Tasks
{
    [Serializable]
    [System(@"Files", @"XML and XSLT")]
    [Task(@"List and Merge XML Files", @"Workflow")]
    [HelpLink(@"xml-and-xslt/list-and-merge-xml.html")]
    public class ListXmlFilesAndMerge : ListFilesBase
    {
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description(@"The file to save XML records to")]
        public QuaberiaObject OutputFile
        {
            get;
            set;
        }
        public ListXmlFilesAndMerge() : base() 
        {
            Name = @"List and Merge XML Files";
            // Replaces the base default of *.* so that only XML files are listed.
            Search = new QuaberiaObject(QuaberiaObjectType.StaticValue, @"*.xml");
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"merged_xml.xml");
        }
        /// <summary>
        /// Forces the pattern to end in ".xml"; a pattern such as "*.XML" is kept as is,
        /// because the comparison ignores case.
        /// </summary>
        protected override void Initialise()
        {
            //Add file extension if its missing
            if (!_workingSearch.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                // For example, "data_*" becomes "data_*.xml", the fallback "*" becomes "*.xml",
                // and "*.*" becomes "*.*.xml".
                _workingSearch += ".xml";
            }
        }
        protected override void ProcessFiles(List<string> fileList, IProgress progress, ILog log, QuaberiaObject input)
        {
            // All listed files go to the merge in one call, so per-file progress is left to the
            // merge task.
            var _mergeTask = new XmlMergeTask();
            _mergeTask.InputFiles = (QuaberiaObject)fileList;
            _mergeTask.OutputFile = OutputFile;

            log.Debug(@"Running XML Merge task...");
            _mergeTask.Run(progress, log, input);
        }

        protected override void ProcessNoFiles(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Routes the empty case through the same merge call, so the merge task runs even when
            // no file matched.
            ProcessFiles(new List<string>(), progress, log, input);
        }
    }
}
