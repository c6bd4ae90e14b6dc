namespace Quaberia.Core.Interfaces
{
    /// <summary>
    /// Called after a task has been read from storage, so properties built from strings can be set
    /// up.
    /// </summary>
    public interface ITaskDeserializationCallback
    {
        /// <summary>
        /// Used to initialise task properties object property values after reading in from the database and converting from string.
        /// </summary>
        void OnXmlDeserialization();
    }
}
