/*
 * Result of loading a workflow; Success depends only on Workflow being set, not on Error or
 * XmlException.
 */
using System.Xml;
using Quaberia.Core.Helpers;

namespace Quaberia.Core.Objects {
    public class WorkflowLoadResult {
        public Workflow Workflow { get; set; }

        public string   Error  { get; set; }

        public XmlException XmlException { get; set; }

        public bool Success => Workflow != null;
    }
}
