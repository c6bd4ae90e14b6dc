/*
 * Runs the child Tasks once for each node that XPathQuery selects in InputFile. Before each run it
 * replaces the active workflow's ContextVariables with variables built from the node's children
 * and attributes, and sets the active workflow's Object to the node; this is the shared state the
 * child tasks read. GetContextVariableNames parses the file and builds the same variables without
 * running anything, returning only their distinct names.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Documents.XML
{
    [Serializable]
    [SystemAttribute("Files", Consts.ConnectorName)]
    [TaskAttribute(Consts.Task.XmlRepeater, "Workflow")]
    [HelpLink(Consts.HelpLink.XmlRepeater)]
    public class XmlRepeaterTask : Quaberia.Core.Task, IRepeater, IContextVariableTask
    {
        [Category(Consts.Categories.RepeaterSettings)]
        [DisplayName(Consts.Settings.InputFile)]
        [Description(Consts.Settings.InputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [Category(Consts.Categories.RepeaterSettings)]
        [DisplayName(Consts.Settings.XPathQuery)]
        [Description(Consts.Settings.XPathQueryDescription)]
        public QuaberiaObject XPathQuery { get; set; }

        [Browsable(false)]
        [XmlArrayItem( "Task", typeof(TaskSerializer))]
        public List<Quaberia.Core.Task> Tasks { get; set; }

        public XmlRepeaterTask()
        {
            this.Name = Consts.Task.XmlRepeater;
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.XPathQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Tasks = new List<Quaberia.Core.Task>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var result = new QuaberiaObject();
            // Starts as Unknown so that an unchanged Unknown after the loop can be promoted to
            // Success. Otherwise LastResult ends as the last child run's result: with
            // BreakOnFailure off, a failure on the first node followed by a success on the last
            // ends as Success with ErrorCount 1.
            this.LastResult = Core.Objects.ResultCode.Unknown;
            try
            {
                using (Stream stream = InputFile.OpenRead(Consts.Settings.InputFile))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(stream);
                    XmlNodeList nodes = xmlDoc.SelectNodes(XPathQuery);
                    // A float so that i / numberOfRepeats below is fractional division rather than
                    // integer division.
                    float numberOfRepeats;
                    int count = 0, i = 0;
                    InCount = count = nodes.Count;
                    numberOfRepeats = count;
                    // When no nodes are selected, no child run happens and the result is
                    // SuccessNoData.
                    if (numberOfRepeats > 0)
                    {
                        foreach (XmlNode node in nodes)
                        {
                            if (progress.Cancelled)
                            {
                                log.Debug("Task cancelled.");
                                this.LastResult = ResultCode.Cancelled;
                                break;
                            }

                            // A fresh list for each node stops one node's variables from leaking
                            // into the next run.
                            Quaberia.Core.RunTime.ActiveWorkflow.ContextVariables = new List<Variable>();
                            NodesToVariables(Quaberia.Core.RunTime.ActiveWorkflow.ContextVariables, node.ChildNodes);
                            AttributesToVariables(Quaberia.Core.RunTime.ActiveWorkflow.ContextVariables, node.Attributes);

                            Quaberia.Core.RunTime.ActiveWorkflow.Object = node;

                            this.LastResult = Tasks.Run(this.Parent, progress, log, input, this.ChildTasksCanResume());

                            // A sub-task asking to stop ends the loop as a Success, and that
                            // iteration adds to neither OutCount nor ErrorCount.
                            if(this.LastResult == ResultCode.Break)
                            {
                                log.Debug("Stop repeater called explicitly by a sub-task.");
                                this.LastResult = ResultCode.Success;
                                break;
                            }

                            if (this.LastResult.Success())
                                this.OutCount++;
                            else
                            {
                                this.ErrorCount++;
                                // With BreakOnFailure the loop stops at the first failing node,
                                // and LastResult keeps that failure.
                                if (this.BreakOnFailure)
                                    break;
                            }
                            
                            // i is incremented after use, so each node reports the share that was
                            // done before it. With 3 nodes the updates are 0, 33 and 67, and
                            // Complete marks the end.
                            progress.Update(Convert.ToInt32(((i++) / numberOfRepeats) * 100));
                        }

                        Quaberia.Core.RunTime.ActiveWorkflow.Object = null;
                        if(this.LastResult == ResultCode.Unknown)
                            this.LastResult = ResultCode.Success;
                    }
                    else
                        this.LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            // Cleared on every path, failures included, so the last node's variables do not stay
            // visible after the repeater.
            Quaberia.Core.RunTime.ActiveWorkflow.ContextVariables = new List<Variable>();
            progress.Complete();

            // Returns the empty object created at the start; outcomes are reported through
            // LastResult and the counts.
            return result;
        }

        /// <summary>
        /// Adds one variable per child node, keyed by Name and valued by Value, or by InnerText for
        /// elements, whose Value is null. It also adds one variable per attribute of each child.
        /// Only one level is read, and repeated names are all added. For example, &lt;Row
        /// id="7"&gt;&lt;Code&gt;A1&lt;/Code&gt;&lt;/Row&gt; gives Code=A1, and the caller adds
        /// id=7.
        /// </summary>
        private void NodesToVariables(List<Variable> variables, XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                variables.Add(new Variable() { Key = node.Name , Value = node.Value ?? node.InnerText});

                if (node.Attributes != null)
                    AttributesToVariables(variables, node.Attributes);
            }
        }

        /// <summary>
        /// Attributes is null for nodes that are not elements, hence the early return.
        /// </summary>
        private void AttributesToVariables(List<Variable> variables, XmlAttributeCollection attributes)
        {
            if (attributes == null)
                return;

            foreach (XmlAttribute attbr in attributes)
                variables.Add(new Variable() { Key = attbr.Name, Value = attbr.Value ?? attbr.InnerText });
        }

        public IEnumerable<string> GetContextVariableNames()
        {
            // A HashSet, so a name that occurs under many nodes is listed only once.
            HashSet<string> names = new HashSet<string>();
            using (Stream stream = InputFile.OpenRead(Consts.Settings.InputFile))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(stream);
                XmlNodeList nodes = xmlDoc.SelectNodes(XPathQuery);

                foreach (XmlNode node in nodes)
                {
                    List<Variable> variables = new List<Variable>();
                    NodesToVariables(variables, node.ChildNodes);
                    AttributesToVariables(variables, node.Attributes);

                    foreach(Variable v in variables)
                    {
                        names.Add(v.Key);
                    }
                    
                }
            }

            return names;
        }

    }
}
