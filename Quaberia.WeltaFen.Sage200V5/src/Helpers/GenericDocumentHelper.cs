/*
 * Finds the Sage document that matches a Quaberia document and builds readable identifiers for it.
 * All field names, type mappings and per-document reads are left to subclasses through abstract
 * members. GetSageDocumentFromQuaberiaDocument tries three keys in order: the UniqueId, then a
 * document number, then an external document number. The document number comes from the document,
 * or failing that is mapped from its Id through the ITruth store. Each attempt queries the
 * collection by that field value together with the Sage document type, and all attempts share one
 * collection.
 */
using WeltaFen.Objects;
using Sage.Common.Data;
using Sage.ObjectStore;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;
using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class GenericDocumentHelper<QuaberiaDocumentType, QuaberiaDocumentTypeEnum, SageDocumentType, SageDocumentTypeEnum, SageDocumentCollectionType> : GenericHelper
        where QuaberiaDocumentType : BaseObject
        where SageDocumentType : PersistentObject, new()
        where SageDocumentCollectionType : PersistentObjectCollection, new()
    {
        public GenericDocumentHelper(ILog log, ITruth truth, string workflowId) : base(log, truth, workflowId) { }

        public abstract DbKey GetSageDocumentIdFromSageDocument(SageDocumentType sageDocument);

        /// <summary>
        /// The first step that finds a document wins, because later steps run only while the result
        /// is still null. Null is returned if no step matches.
        /// </summary>
        public SageDocumentType GetSageDocumentFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument, SageDocumentCollectionType documents = null)
        {
            SageDocumentType sageDocument = null;
            SageDocumentTypeEnum sageDocumentTypeEnum = GetSageDocumentTypeEnumFromQuaberiaDocument(quaberiaDocument);

            if (documents == null)
            {
                // A new collection is created when none is passed, and that one instance is reused
                // for every query below.
                documents = new SageDocumentCollectionType();
            }

            // first see if there's a UniqueId
            if (!string.IsNullOrEmpty(quaberiaDocument.UniqueId))
            {
                sageDocument = GetSageDocument(GetSageDocumentIdFieldName(), quaberiaDocument.UniqueId, sageDocumentTypeEnum, documents);
            }

            // then try with a document number in case it's an existing record being updated
            if (sageDocument == null)
            {
                string documentNumber = GetDocumentNumberFromQuaberiaDocument(quaberiaDocument);

                // The Id is mapped through _truth only when the document has no document number of
                // its own but does have an Id.
                if (string.IsNullOrEmpty(documentNumber) && !string.IsNullOrEmpty(quaberiaDocument.Id))
                {
                    var collection = GetCollectionFromQuaberiaDocument(quaberiaDocument);
                    if (collection != null)
                    {
                        // First asks with the collection name from
                        // GetCollectionFromQuaberiaDocument, which is null by default and then
                        // skips this call. If that yields nothing, it retries below with a null
                        // collection.
                        documentNumber = _truth.GetInternalId(quaberiaDocument, quaberiaDocument.Id, collection, _workflowId);
                    }
                    if (string.IsNullOrEmpty(documentNumber))
                    {
                        documentNumber = _truth.GetInternalId(quaberiaDocument, quaberiaDocument.Id, null, _workflowId);
                    }
                }

                if (!string.IsNullOrEmpty(documentNumber))
                {
                    sageDocument = GetSageDocument(GetSageDocumentNumberFieldName(), documentNumber, sageDocumentTypeEnum, documents);
                }
            }

            // then try the external document number
            if (sageDocument == null)
            {
                string externalDocumentNumber = GetExternalDocumentNumberFromQuaberiaDocument(quaberiaDocument);

                if (!string.IsNullOrEmpty(externalDocumentNumber))
                {
                    sageDocument = GetSageDocument(GetSageExternalDocumentNumberFieldName(), externalDocumentNumber, sageDocumentTypeEnum, documents);
                }
            }

            return sageDocument;
        }

        /// <summary>
        /// Filters on both the given field and the document type field, joined with And. A matching
        /// number on a document of another type is therefore not returned.
        /// </summary>
        public SageDocumentType GetSageDocument(string searchField, object searchValue, SageDocumentTypeEnum sageDocumentType, SageDocumentCollectionType documents)
        {
            var query = new Query();
            query.Filters.LogicalOperator = LogicalOperator.And;
            query.Filters.Add(new Filter(searchField, searchValue));
            query.Filters.Add(new Filter(GetSageDocumentTypeFieldName(), sageDocumentType));
            documents.Find(query);
            // Returns the first record the filtered query loaded into the passed collection.
            return (SageDocumentType)(object)documents.First;
        }

        protected abstract string GetSageDocumentIdFieldName();
        protected abstract string GetSageDocumentNumberFieldName();
        protected abstract string GetSageExternalDocumentNumberFieldName();
        protected abstract string GetSageDocumentTypeFieldName();
        public abstract void CreateConcurrencyLock(LockingCoordinator lockingCoordinator, SageDocumentType sageDocument);

        protected SageDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument)
        {
            // Maps in two steps: the Quaberia document to its Quaberia type enum, then that enum
            // to the Sage type enum.
            return GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(quaberiaDocument));
        }

        protected abstract SageDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(QuaberiaDocumentTypeEnum quaberiaDocumentType);

        public abstract QuaberiaDocumentTypeEnum GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);

        protected abstract string GetDocumentNumberFieldName();

        protected abstract string GetDocumentNumberFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);

        protected abstract string GetExternalDocumentNumberFieldName();

        protected abstract string GetExternalDocumentNumberFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);

        public abstract ItemCollection GetQuaberiaItemsFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);
        public abstract void SetQuaberiaItemsOnQuaberiaDocument(QuaberiaDocumentType quaberiaDocument, ItemCollection items);

        /// <summary>
        /// Returns null by default, so the lookup in GetSageDocumentFromQuaberiaDocument only asks
        /// _truth with a null collection. Subclasses override this to supply a collection name.
        /// </summary>
        public virtual string GetCollectionFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument)
        {
            return null;
        }
        public abstract void SetQuaberiaDocumentTypeOnQuaberiaDocument(QuaberiaDocumentType quaberiaDocument, QuaberiaDocumentTypeEnum quaberiaDocumentType);

        public string GetFriendlyIdentifierStringFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument)
        {
            // Starts from the Quaberia type enum, then appends the first identifier present. The
            // order is Id, document number, external number, UniqueId, which differs from the
            // lookup's order starting with UniqueId. For example, an Id of 42 appends " with Id
            // 42".
            string friendlyString = string.Format("{0}", GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(quaberiaDocument));
            if (!string.IsNullOrEmpty(quaberiaDocument.Id))
            {
                friendlyString += string.Format(" with {0} {1}", nameof(quaberiaDocument.Id), quaberiaDocument.Id);
            }
            else if (!string.IsNullOrEmpty(GetDocumentNumberFromQuaberiaDocument(quaberiaDocument)))
            {
                friendlyString += string.Format(" with {0} {1}", GetDocumentNumberFieldName(), GetDocumentNumberFromQuaberiaDocument(quaberiaDocument));
            }
            else if (!string.IsNullOrEmpty(GetExternalDocumentNumberFromQuaberiaDocument(quaberiaDocument)))
            {
                friendlyString += string.Format(" with {0} {1}", GetExternalDocumentNumberFieldName(), GetExternalDocumentNumberFromQuaberiaDocument(quaberiaDocument));
            }
            else if (!string.IsNullOrEmpty(quaberiaDocument.UniqueId))
            {
                friendlyString += string.Format(" with {0} {1}", nameof(quaberiaDocument.UniqueId), quaberiaDocument.UniqueId);
            }
            else
            {
                friendlyString += " has no identifying fields populated, check the fail file for more detail";
            }
            return friendlyString;
        }

        public abstract DocumentStatusEnum GetSageDocumentStatus(SageDocumentType sageDocument);

        public abstract int GetSageDocumentLineCount(SageDocumentType sageDocument);
    }
}
