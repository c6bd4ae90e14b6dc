namespace Quaberia.Core.Interfaces
{
    /// <summary>
    /// Objects that need an explicit initialisation step after they are created.
    /// </summary>
    public interface IInitialize
    {
        /// <summary>
        /// Initialize the object
        /// </summary>
        void Initialize();
    }
}
