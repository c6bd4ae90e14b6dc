/*
 * Holds a template's full and relative paths as settable strings.
 */
namespace Quaberia.Core.Helpers
{
    public class Request
    {
        public string TemplatePath { get; set; }

        public string TemplateRelativePath { get; set; }
    }
}
