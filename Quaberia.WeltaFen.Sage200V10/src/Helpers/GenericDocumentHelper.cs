using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;
using Sage.Common.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;
using System;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Base for finding the accounting document that matches an incoming document; subclasses
    /// supply the field names and type mappings, so the lookup order below stays the same for every
    /// document type.
    /// </summary>
    public abstract class GenericDocumentHelper<QuaberiaDocumentType,QuaberiaDocumentTypeEnum,SageDocumentType,SageDocumentTypeEnum,SageDocumentCollectionType> : GenericHelper where QuaberiaDocumentType : BaseObject where SageDocumentType : PersistentObject,new() where SageDocumentCollectionType : PersistentObjectCollection,new()
    {
        // Sage doesn't have a standard interface to implement this, simply abstract and expose the Id field we search on instead
        public abstract DbKey GetSageDocumentIdFromSageDocument(SageDocumentType sageDocument);

        /// <summary>
        /// Subclasses register the document with the given coordinator so it is held for the length
        /// of an adjustment.
        /// </summary>
        public abstract void CreateConcurrencyLock(LockingCoordinator lockingCoordinator, SageDocumentType sageDocument);

        protected abstract string GetSageDocumentIdFieldName();

        protected abstract string GetSageDocumentNumberFieldName();

        protected abstract string GetSageExternalDocumentNumberFieldName();

        protected abstract string GetSageDocumentTypeFieldName();

        protected abstract SageDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(QuaberiaDocumentTypeEnum quaberiaDocumentType);

        protected abstract string GetDocumentNumberFieldName();

        protected abstract string GetDocumentNumberFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);

        protected abstract string GetExternalDocumentNumberFieldName();

        protected abstract string GetExternalDocumentNumberFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);

        public abstract QuaberiaDocumentTypeEnum GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);

        public abstract ItemCollection GetQuaberiaItemsFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument);

        public abstract void SetQuaberiaItemsOnQuaberiaDocument(QuaberiaDocumentType quaberiaDocument, ItemCollection items);

        public abstract void SetQuaberiaDocumentTypeOnQuaberiaDocument(QuaberiaDocumentType quaberiaDocument, QuaberiaDocumentTypeEnum quaberiaDocumentType);

        public abstract DocumentStatusEnum GetSageDocumentStatus(SageDocumentType sageDocument);

        public abstract int GetSageDocumentLineCount(SageDocumentType sageDocument);

        public GenericDocumentHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId)
            : base(log, truth, workflowId)
        {

        }

        /// <summary>
        /// Tries three keys in turn and stops at the first hit: unique id, then order number, then
        /// external reference. Returns null if none match. A caller may pass a collection to reuse;
        /// otherwise a new one is made.
        /// </summary>
        public SageDocumentType GetSageDocumentFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument, SageDocumentCollectionType documents = null)
        {
            SageDocumentType retVal = null;

            // Define our document type for use in our queries below
            SageDocumentTypeEnum sageDocumentType = GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(quaberiaDocument));

            // Instantiate a document collection object in the event one isn't passed in
            if (documents == null)
                documents = new SageDocumentCollectionType();

            // Try and fetch the Sage document with the same ID uploaded from Quaberia, in theory this should always then give us our matching Quaberia
            if (!String.IsNullOrEmpty(quaberiaDocument.UniqueId))
            {
                // The search also filters on the mapped document type, so a record of another type
                // with the same id is never returned.
                retVal = GetSageDocument(GetSageDocumentIdFieldName(), quaberiaDocument.UniqueId, sageDocumentType, documents);
            }

            // Next, Try and fetch the Sage document with the same Order Number stored against it, providing someone hasn't automatically edited the number in Sage
            if (retVal == null)
            {
                // An empty order number here is filled in from the truth store when the document
                // has an Id.
                string orderNumber = GetDocumentNumberFromQuaberiaDocument(quaberiaDocument);
                // If this doesn't show the ID in the Truth db then it didn't come from Sage, so won't have an order number when the item creates in Sage!
                if (String.IsNullOrEmpty(orderNumber) && !String.IsNullOrEmpty(quaberiaDocument.Id))
                {
                    // The collection-scoped lookup runs first; the lookup with no collection is
                    // only a fallback when that gives nothing.
                    string collection = GetCollectionFromQuaberiaDocument(quaberiaDocument);
                    if (collection != null)
                        orderNumber = _truth.GetInternalId(quaberiaDocument, quaberiaDocument.Id, collection, _workflowId);

                    if (String.IsNullOrEmpty(orderNumber))
                        orderNumber = _truth.GetInternalId(quaberiaDocument, quaberiaDocument.Id, null, _workflowId);
                }
                // Skipped when no order number could be found, so an empty value is never used as
                // a search term.
                if (!String.IsNullOrEmpty(orderNumber))
                {
                    retVal = GetSageDocument(GetSageDocumentNumberFieldName(), orderNumber, sageDocumentType, documents);
                }
            }

            // Finally, try and fetch the corresponding Sage document using the External Document Number
            if (retVal == null)
            {
                string externalDocumentNumber = GetExternalDocumentNumberFromQuaberiaDocument(quaberiaDocument);
                if (!String.IsNullOrEmpty(externalDocumentNumber))
                {
                    retVal = GetSageDocument(GetSageExternalDocumentNumberFieldName(), externalDocumentNumber, sageDocumentType, documents);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Matches on both the search field and the document type. Returns the first match, or null
        /// when nothing is found. If several records match, which one comes first is up to the
        /// collection.
        /// </summary>
        public SageDocumentType GetSageDocument(string searchField, object searchValue, SageDocumentTypeEnum sageDocumentType, SageDocumentCollectionType documents)
        {
            SageDocumentType retVal = null;

            // Instantinate a query object to use in our find operation
            Query query = new Query();
            // Both filters must hold, so the type narrows the field match rather than widening it.
            query.Filters.LogicalOperator = LogicalOperator.And;
            query.Filters.Add(new Filter(searchField, searchValue));
            query.Filters.Add(new Filter(GetSageDocumentTypeFieldName(), sageDocumentType));

            documents.Find(query);

            retVal = (SageDocumentType)documents.First;

            return retVal;
        }

        // By default there is no collection on Quaberia Documents, so we won't worry about this for other document types
        public virtual string GetCollectionFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument)
        {
            return null;
        }

        protected SageDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument)
        {
            return GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(quaberiaDocument));
        }

        /// <summary>
        /// Builds a label for log messages that uses the first populated identifier, in this order:
        /// Id, order number, external reference, unique id. For example, "PurchaseOrder with Id
        /// 42".
        /// </summary>
        public string GetFriendlyIdentifierStringFromQuaberiaDocument(QuaberiaDocumentType quaberiaDocument)
        {
            string returnString = String.Format("{0}", GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(quaberiaDocument));
            if (!String.IsNullOrEmpty(quaberiaDocument.Id))
                returnString += String.Format(" with {0} {1}", "Id", quaberiaDocument.Id);
            else if (!String.IsNullOrEmpty(GetDocumentNumberFromQuaberiaDocument(quaberiaDocument)))
                returnString += String.Format(" with {0} {1}", GetDocumentNumberFieldName(), GetDocumentNumberFromQuaberiaDocument(quaberiaDocument));
            else if (!String.IsNullOrEmpty(GetExternalDocumentNumberFromQuaberiaDocument(quaberiaDocument)))
                returnString += String.Format(" with {0} {1}", GetExternalDocumentNumberFieldName(), GetExternalDocumentNumberFromQuaberiaDocument(quaberiaDocument));
            else if (!String.IsNullOrEmpty(quaberiaDocument.UniqueId))
                returnString += String.Format(" with {0} {1}", "UniqueId", quaberiaDocument.UniqueId);
            else
                returnString += " has no identifying fields populated, check the fail file for more detail";

            return returnString;
        }
    }
}
