/*
 * Holds the outcome of one lookup as just an entity reference, and that reference alone decides
 * HasValue. Value loads the record through the subclass's factory on every read, while Id is
 * derived once from that record and then kept. Subclasses pick the factory and may replace GetId,
 * which by default returns the record's GUID.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    abstract class LookupResult<T> where T : Entity
    {
        private EntityReference m_EntityReference;
        private string m_Id;

        internal Company Company { get; set; }

        internal EntityReference<T> Reference
        {
            get { return (EntityReference<T>)m_EntityReference; }
        }

        internal EntityReference EntityReference
        {
            get { return m_EntityReference; }
            set { m_EntityReference = value; }
        }

        internal bool HasValue
        {
            get { return (m_EntityReference != null); }
        }

        internal virtual T Value
        {
            get 
            {
                T value = default(T);
                if (HasValue) value = Factory.Load(Reference);
                return value;
            }
        }

        internal string Id
        {
            get
            {
                if (m_Id == null && HasValue)
                {
                    // Reading Id therefore loads the record once, and later reads reuse the stored
                    // string.
                    m_Id = GetId(Value);
                }
                return m_Id;
            }
        }


        internal virtual string GetId(T record)
        {
            return record.Key.Guid.ToString();
        }

        internal abstract EntityFactoryBase<T> Factory { get; }
	
		~LookupResult()
        {
			m_EntityReference = null;
			m_Id = null;
			Company = null;
		}	
    }
}
