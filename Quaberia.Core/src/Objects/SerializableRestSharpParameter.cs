using RestSharp;

namespace Quaberia.Core.Objects
{
    // Serializable wrapper class for RestSharp.Parameter (such as a response header)
    public class SerializableRestSharpParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }

        public SerializableRestSharpParameter()
        {
            // Empty constructor required for serialization
        }

        // Implicit conversion operator to create SerializableRestSharpParameter from a Parameter;
        // the value is kept in its string form
        public static implicit operator SerializableRestSharpParameter(Parameter parameter)
        {
            if (parameter == null)
                return null;

            return new SerializableRestSharpParameter
            {
                Name = parameter.Name,
                Value = parameter.Value?.ToString(),
                Type = parameter.Type.ToString()
            };
        }
    }
}
