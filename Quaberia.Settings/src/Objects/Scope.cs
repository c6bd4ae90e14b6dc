/*
 * Pairs a scope name with a value; with a setting name they select one stored setting.
 */
namespace Quaberia.Settings.Objects
{
    public class Scope
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public Scope()
        {

        }

        public Scope(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
