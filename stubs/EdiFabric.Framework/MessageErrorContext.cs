// Stand-in for EdiFabric's validation result (EdiFabric.Framework, which no registry serves): the
// rules one message, or the interchange envelope, breaks.
using System.Collections.Generic;

namespace EdiFabric.Framework.Entities
{
    public class MessageErrorContext
    {
        /// <summary>The 1-based position of the message in the interchange; empty for the envelope.</summary>
        public string MessagePosition { get; set; }

        public List<string> BrokenRules { get; } = new List<string>();

        public bool IsValid => BrokenRules.Count == 0;
    }
}
