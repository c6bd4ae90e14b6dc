/*
 * Shared import runtime for transaction documents. A successful connect loads employee, account,
 * inventory item and job lookups. The default receivables, payables and cash account IDs are then
 * read from the company defaults the first time each is used, and cached. Helpers copy a name and
 * address into a Sage entity, reject records whose ExternalId already exists when
 * PreventDuplicates is set, and create a missing inventory item through the COM import interface,
 * returning a reference to it.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using System;
    using System.IO;

    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Extensions;
    using Quaberia.ERP.Sage50USV2023_0.Extensions;
    using Quaberia.ERP.Sage50USV2023_0.Helpers;
    using Quaberia.ERP.Sage50USV2023_0.Lookups;
    using Quaberia.ERP.Sage50USV2023_0.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Objects.COM;

    using Interop.PeachwServer;

    using Sage.Peachtree.API;
    using Sage.Peachtree.API.Collections.Generic;

    public abstract class BaseImportDocumentRuntime<Z, S> : BaseImportRuntime<Z, S>
        where Z : BaseTransaction
        where S : Entity, ISaveableEntity
    {
        #region Fields

        internal EmployeeLookup m_EmployeeLookup = null;
        internal AccountLookup m_AccountLookup = null;
        internal InventoryItemLookup m_InventoryItemLookup = null;
        internal JobLookup m_JobLookup = null;

        /// <summary>
        /// These back the three account reference properties; a null value means the account has
        /// not been loaded yet.
        /// </summary>
        internal string m_ReceivablesAccountReferenceCache = null;
        internal string m_PayablesAccountReferenceCache = null;
        internal string m_CashAccountReferenceCache = null;

        #endregion

        #region Properties

        public bool AutoCreateInventoryItems { get; set; }
        /// <summary>
        /// PreValidate reads this to turn on the ExternalId duplicate check.
        /// </summary>
        public bool PreventDuplicates { get; set; }

        #endregion

        #region Finalisers

        ~BaseImportDocumentRuntime()
        {
            m_EmployeeLookup = null;
            m_AccountLookup = null;
            m_InventoryItemLookup = null;
            m_JobLookup = null;
        }

        #endregion

        #region Methods

        public override bool Connect()
        {
            var success = base.Connect();

            if (success)
            {
                // This needs a successful base connect because the lookups come from
                // Connection.Company; the account lookup must exist before any account reference
                // property is read.
                m_EmployeeLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).EmployeeLookup();
                m_AccountLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).AccountLookup();
                m_InventoryItemLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).InventoryItemLookup();
                m_JobLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).JobLookup();
            }

            return success;
        }

        /// <summary>
        /// Loads the account named by the company's default receivables setting and keeps its ID,
        /// so later reads return the cached string. A null ID leaves the cache null, and the load
        /// then repeats on the next read.
        /// </summary>
        internal string m_receivablesAccountReference
        {
            get
            {
                if(m_ReceivablesAccountReferenceCache == null)
                {
                    m_ReceivablesAccountReferenceCache = m_AccountLookup.Factory.Load(((Sage.Peachtree.API.Company)Connection.Company).Defaults.Receivables.ReceivablesAccountReference).ID;
                }
                return m_ReceivablesAccountReferenceCache;
            }
        }

        /// <summary>
        /// Uses the same lazy load and cache for the default payables account.
        /// </summary>
        internal string m_PayablesAccountReference
        {
            get
            {
                if(m_PayablesAccountReferenceCache == null)
                {
                    m_PayablesAccountReferenceCache = m_AccountLookup.Factory.Load(((Sage.Peachtree.API.Company)Connection.Company).Defaults.Payables.PayablesAccountReference).ID;
                }
                return m_PayablesAccountReferenceCache;
            }
        }

        /// <summary>
        /// Uses the same lazy load and cache for the default general ledger cash account.
        /// </summary>
        internal string m_CashAccountReference
        {
            get
            {
                if(m_CashAccountReferenceCache == null)
                {
                    m_CashAccountReferenceCache = m_AccountLookup.Factory.Load(((Sage.Peachtree.API.Company)Connection.Company).Defaults.GeneralLedger.CashAccountReference).ID;
                }
                return m_CashAccountReferenceCache;
            }
        }

        /// <summary>
        /// Null address parts become empty strings. Name is read without a null guard, so
        /// quaberiaNameAndAddress must not be null.
        /// </summary>
        internal void SetNameAndAddress(Sage.Peachtree.API.NameAndAddress sageNameAndAddress, Objects.NameAndAddress quaberiaNameAndAddress)
        {
            sageNameAndAddress.Name = quaberiaNameAndAddress.Name != null ? quaberiaNameAndAddress.Name : string.Empty;
            sageNameAndAddress.Address.Address1 = quaberiaNameAndAddress?.Address?.Address1 != null ? quaberiaNameAndAddress?.Address?.Address1 : string.Empty;
            sageNameAndAddress.Address.Address2 = quaberiaNameAndAddress?.Address?.Address2 != null ? quaberiaNameAndAddress?.Address?.Address2 : string.Empty;
            sageNameAndAddress.Address.City = quaberiaNameAndAddress?.Address?.City != null ? quaberiaNameAndAddress?.Address?.City : string.Empty;

            // State is set only when an address exists and has at most two characters; unlike the
            // other parts, a missing address leaves the Sage state unchanged.
            if(quaberiaNameAndAddress.Address != null)
            {
                quaberiaNameAndAddress.Address.State = quaberiaNameAndAddress.Address.State == null ? string.Empty : quaberiaNameAndAddress.Address.State;

                // The input State has already been turned from null into an empty string; a state
                // that is too long is recorded on the address's own ImportMessages list rather
                // than through LogImportError.
                if (quaberiaNameAndAddress.Address.State.Length > 2)
                {
                    quaberiaNameAndAddress.Address.ImportMessages.Add(new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "State", Message = "The string entered is too long. It must not be longer than 2 characters." });
                }
                else
                {
                    sageNameAndAddress.Address.State = quaberiaNameAndAddress?.Address?.State;
                }
            }

            sageNameAndAddress.Address.Zip = quaberiaNameAndAddress?.Address?.Zip != null ? quaberiaNameAndAddress?.Address?.Zip : string.Empty;
            sageNameAndAddress.Address.Country = quaberiaNameAndAddress?.Address?.Country != null ? quaberiaNameAndAddress?.Address?.Country : string.Empty;
            sageNameAndAddress.Address.SalesTaxCode = quaberiaNameAndAddress?.Address?.SalesTaxCode != null ? quaberiaNameAndAddress?.Address?.SalesTaxCode : string.Empty;
        }

        /// <summary>
        /// When PreventDuplicates is on and the record has an ExternalId, Core.RunTime.Truth is
        /// asked whether a record with that ID exists for Parent.Id. A match logs the error and
        /// returns false without running the base checks. Records with no ExternalId skip this
        /// check.
        /// </summary>
        public override bool PreValidate(Z record)
        {
            if (PreventDuplicates)
            {
                if (!string.IsNullOrEmpty(record?.ExternalId) && Core.RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
                {
                    LogImportError(record, new ImportMessage() { Field = "ExternalId", Message = "Duplicate record." });
                    return false;
                }
            }

            return base.PreValidate(record);
        }

        /// <summary>
        /// Creates a missing inventory item from a document line through the COM importer and
        /// returns a reference built from the first GUID the import reports. isSales decides
        /// whether the line's description and account go to the sales side or to the purchase and
        /// COGS side. Throws when the import returns no GUID; the temporary import files in
        /// TaskDataDirectory are deleted in every case, including failure.
        /// </summary>
        protected Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.InventoryItem> AutoCreateInventoryItem(Line line, bool isSales)
        {
            try
            {
                var inventoryItem = new PAWItem
                {
                    ItemID = line.InventoryItemReference,
                    ItemDescription = line.Description,
                    ItemClass = 1,
                    Inactive = false // active
                };

                if (isSales)
                {
                    inventoryItem.DescriptionForSales = line.Description;
                    inventoryItem.SalesAccountID = line.AccountReference;
                }
                else
                {
                    inventoryItem.DescriptionForPurchases = line.Description;
                    inventoryItem.COGSAccountID = line.AccountReference;
                }

                // Get the import object
                var importer = (Import)Connection.ComApp.CreateImporter(PeachwIEObj.peIEObjItems);
                // The item is written to a file in the task data directory, and CreateImportFile
                // returns the fields that are then registered with the importer in the same order.
                var filePath = Path.Combine(this.TaskDataDirectory, "item.xml");
                var fields = Helpers.ComHelper.CreateImportFile(filePath, inventoryItem);

                // Set the fields to import
                importer.ClearImportFieldList();

                // The field list was cleared just before, so fields from an earlier import on this
                // importer do not carry over.
                foreach (var comField in fields)
                {
                    importer.AddToImportFieldList(comField);
                }

                // Set file attributes
                importer.SetFileIncludesHeadersFlag(1);
                importer.SetFilename(filePath);
                importer.SetFileType(PeachwIEFileType.PeachwIE_TextFile);

                // Import the file
                importer.ImportAndReturnGUIDs(out string[] guids);

                // Only the first GUID is used, since a single item was imported.
                if (guids.Length > 0)
                {
                    this.Parent.Log.Debug($"Auto created the '{line.InventoryItemReference}' item in Sage 50 US", Quaberia.Core.Objects.LogLevelEnum.Task);

                    return Sage.Peachtree.API.EntityReference.Create<Sage.Peachtree.API.InventoryItem>(ComHelper.ParseComGuidString(guids[0]));
                }
                else
                {
                    throw new Exception($"An unknown error occurred while trying to auto create the '{line.InventoryItemReference}' item in Sage 50 US");
                }
            }
            finally
            {
                // Delete the temporary import file
                ComHelper.DeleteComImportFiles(this.TaskDataDirectory);
            }
        }

        #endregion
    }
}
