namespace Quaberia.Common.Model
{
    /// <summary>
    /// An add-on listed in the downloaded extensions.xml; the list is shown sorted by name.
    /// </summary>
    public class Extension
    {
        public string Name { get; set; }
    }
}
