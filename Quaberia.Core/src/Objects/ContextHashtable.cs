using System.Collections;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// A named scope of context variables (Application, Workflow, Current or Template) that
    /// templates read as Context.Workflow["Key"].
    /// </summary>
    public class ContextHashtable : Hashtable
    {
        public ContextHashtable(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The scope name, for example "Workflow".
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// A shallow copy that keeps the scope name and type, so Context can cast it back.
        /// </summary>
        public override object Clone()
        {
            ContextHashtable clone = new ContextHashtable(Name);
            foreach (DictionaryEntry entry in this)
            {
                clone.Add(entry.Key, entry.Value);
            }
            return clone;
        }
    }
}
