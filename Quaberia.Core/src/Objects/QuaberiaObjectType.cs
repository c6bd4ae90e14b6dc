/*
 * Kinds of source for a Quaberia object value, from fixed text or files to variables, lists,
 * previous task output and other task settings; each Description attribute gives the member's
 * readable label.
 */
namespace Quaberia.Core.Objects
{
    using System.ComponentModel;

    /// <summary>
    /// Indicates the type of a Quaberia object
    /// </summary>
    public enum QuaberiaObjectType
    {
        [Description("Text or script")]
        StaticValue,
        [Description("File")]
        FileValue,
        [Description("Folder, HTTP or FTP location")]
        UriValue,
        [Description("Variable")]
        VariableValue,
        [Description("List")]
        ListValue,
        [Description("Output from the previous task")]
        PreviousValue,
        [Description("Setting from another task")]
        TaskProperty
    }
}
