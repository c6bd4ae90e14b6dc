namespace Lorletor.DomainDrivenDesign
{
    /// <summary>
    /// Provides a base entity that uses an int as the ID type. This class is meant to be a DRYer way
    /// to satisfy all the repetitive needs of an Entity.
    /// </summary>
    public abstract class Entity : Entity<int>
    {
    }

    /// <summary>
    /// Provides a base entity that you can inherit from instead of reimplementing all the intricate detail behind
    /// an entity. This way you can focus on the important, unique aspects of your classes instead of reinventing
    /// (and rewriting) infrastructure.
    /// </summary>
    public abstract class Entity<IdType> : IEntity<IdType>
    {
        /// <summary>
        /// Entity base keyed by IdType; the Id is set only by derived types, and the version has no
        /// public or protected setter.
        /// </summary>
        private IdType _id;
        private int _version;

        /// <summary>
        ///   Returns whether the entity is transient.
        /// </summary>
        /// <returns>true if the entity is transient; false otherwise.</returns>
        public virtual bool IsTransient()
        {
            // Transient means the Id still has its default value, such as 0 for int or null for
            // reference types. An entity that is really stored with Id 0 would also count as
            // transient.
            return Equals(Id, default(IdType));
        }

        /// <summary>
        ///   Provides access to the ID field for this object.
        /// </summary>
        public virtual IdType Id
        {
            get { return _id; }
            // Protected so that only derived types, or persistence code working through them, can
            // assign the identifier.
            protected set { _id = value; }
        }

        /// <summary>
        /// Indicates how many times the data for this entity has changed
        /// since it was created.
        /// </summary>
        public virtual int EntityVersion
        {
            get { return _version; }
            // Private, so this class and its subclasses never change it; it can only be set from
            // outside by reflection, for example by a persistence mapper.
            private set { _version = value; }
        }
    }
}
