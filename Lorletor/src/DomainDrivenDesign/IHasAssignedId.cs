namespace Lorletor.DomainDrivenDesign
{
    /// <summary>
    /// Provides a way for an IdentifiedEntity to have its identifier set. Such entities may use an Id 
    /// generator to create a new identifier whenever the Id is accessed for the first time. Some situations
    /// require the developer to manually assign an Id.
    /// </summary>
    public interface IHasAssignedId<IdT>
    {
        /// <summary>
        /// Lets the caller supply the identifier instead of relying on a generator. The contract
        /// sets no rule on calling it more than once.
        /// </summary>
        void SetAssignedIdTo(IdT assignedId);
    }
}
