namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for AttributeCollection.
    /// </summary>
    public class AttributeCollection : BaseCollection<Attribute>
    {
        /// <summary>
        /// Determines whether the specified attribute is contained in this AttributeCollection.
        /// </summary>
        /// <param name="name">The name to check.</param>
        /// <returns>Returns true if the attribute is contained, false otherwise.</returns>
        public bool Contains(string name)
        {
            // Matches by exact, case-sensitive name; a null name matches only attributes whose
            // Name is null. The first match wins, so duplicates do not change the result.
            bool found = false;

            foreach (Attribute attribute in this)
            {
                // Throws if the collection holds a null entry.
                if (attribute.Name == name)
                {
                    found = true;
                    // One match is enough, so the scan stops here.
                    break;
                }
            }

            // An empty collection returns false.
            return found;
        }
    }
}
