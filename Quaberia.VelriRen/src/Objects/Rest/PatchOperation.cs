/*
 * One patch step: an operation, the path it targets and a value of any type.
 */
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest
{
    public class PatchOperation
    {
        public OperationEnum op { get; set; }
        public string path { get; set; }
        public object value { get; set; }
    }
}
