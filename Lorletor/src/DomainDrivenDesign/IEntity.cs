namespace Lorletor.DomainDrivenDesign
{
    /// <summary>
    /// Internal, so only this assembly can use the contract; outside code depends on Entity
    /// instead.
    /// </summary>
    internal interface IEntity<IdType>
    {
        /// <summary>
        ///   Provides access to the ID field for this object.
        /// </summary>
        IdType Id { get; }

        /// <summary>
        /// Indicates how many times the data for this entity has changed
        /// since it was created.
        /// </summary>
        int EntityVersion { get; }

        /// <summary>
        ///   Returns whether the entity is transient.
        /// </summary>
        /// <returns>true if the entity is transient; false otherwise.</returns>
        bool IsTransient();
    }
}
