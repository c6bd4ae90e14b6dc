namespace Quaberia.Core.Connections
{
    /// <summary>
    /// The connection editor used when a connection type names none of its own: the generic
    /// editor, with one input row per connection setting.
    /// </summary>
    public class DefaultConnectionEditor : GenericConnectionEditor
    {
        /// <summary>
        /// Optional args by position: [0] prompt message (string), [1] resource class (Type), [2]
        /// logo resource name (string).
        /// </summary>
        public DefaultConnectionEditor(params object[] args)
            : base(args)
        {
        }
    }
}
