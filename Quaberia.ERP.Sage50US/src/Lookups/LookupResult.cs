using System;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Defines a generic result for entity-type lookups.
    /// </summary>
    abstract class LookupResult<T>
        where T : Entity
    {
        internal Sage.Peachtree.API.Company Company { get; set; }

        /// <summary>
        /// A null reference means no match; HasValue depends only on this field.
        /// </summary>
        private EntityReference m_EntityReference = null;
        private string m_Id = null;

        /// <summary>
        /// Returns the abstract entity factory for the associated entity type.
        /// </summary>
        internal abstract EntityFactoryBase<T> Factory { get; }

        ~LookupResult()
        {
            this.m_EntityReference = null;
            this.m_Id = null;
            this.Company = null;
        }

        /// <summary>
        /// Returns the <see cref="P:EntityReference"/> as a <see cref="T:Sage.Peachtree.API.EntityReference"/> object of type <typeparamref name="T"/>.
        /// </summary>
        internal EntityReference<T> Reference
        {
            get
            {
                // Throws InvalidCastException if the stored reference is not for type T.
                return (EntityReference<T>)m_EntityReference;
            }
        }

        /// <summary>
        /// The <see cref="T:Sage.Peachtree.API.EntityReference"/> for a Sage object of type <typeparamref name="T"/>.
        /// </summary>
        internal EntityReference EntityReference
        {
            get { return m_EntityReference; }
            set { m_EntityReference = value; }
        }

        /// <summary>
        /// True if the associated type of <typeparamref name="T"/> exists within the Sage database.
        /// </summary>
        internal bool HasValue
        {
            get { return m_EntityReference != null; }
        }

        /// <summary>
        /// Returns the actual object from Sage based on the <see cref="P:EntityReference"/> provided to the lookup.
        /// </summary>
        internal virtual T Value
        {
            get
            {
                T value = null;

                if (this.HasValue)
                {
                    // Each read of Value loads the record from Sage again, with no caching.
                    value = this.Factory.Load(this.Reference);
                }

                return value;
            }
        }

        /// <summary>
        /// Returns the string identifier of the object.
        /// </summary>
        internal string Id
        {
            get
            {
                // The ID is cached once it is found, but a null result is looked up again on the
                // next read.
                if (this.m_Id == null)
                {
                    if (this.HasValue)
                    {
                        this.m_Id = this.GetId(this.Value);
                    }
                }

                return m_Id;
            }
        }

        internal virtual string GetId(T record)
        {
            // Unless overridden, the identifier is the record's Guid key as a string.
            return record.Key.Guid.ToString();
        }

    }
}
