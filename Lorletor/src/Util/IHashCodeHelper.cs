namespace Lorletor.Util
{
    /// <summary>
    /// Builds a combined hash code step by step; read HashCode after adding every part.
    /// </summary>
    public interface IHashCodeHelper
    {
        int HashCode { get; }

        /// <summary>
        /// Adds an object to the hash (assuming not null).
        /// </summary>
        void AddObjectToHashCode(object obj);

        /// <summary>
        /// Mixes in a hash that was already computed, such as one from a value type, without boxing
        /// it.
        /// </summary>
        void AddHashCodeValueToHashCode(int hashCode);
    }
}
