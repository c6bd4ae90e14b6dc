/*
 * Base for importing transaction documents into Sage 50 US. Connect loads the employee, account,
 * inventory item and job lookups. Then three account IDs (receivables, payables, cash) are loaded
 * from company defaults on first use and cached. PreValidate can reject records whose external ID
 * has already been imported. SetNameAndAddress copies a name and address block onto a Sage
 * document. AutoCreateInventoryItem adds a missing item through the COM importer and returns a
 * reference to it.
 */
using System;
using System.IO;

using Quaberia.Core.Objects;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;

using Interop.PeachwServer;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;

using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Helpers;
using Quaberia.Database.SqlBuilder;
using Quaberia.ERP.Sage50US.Objects.COM;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseImportDocumentRuntime<Z, S> : BaseImportRuntime<Z, S>
        where Z : global::Quaberia.ERP.Sage50US.Objects.BaseTransaction
        where S : global::Sage.Peachtree.API.Entity, global::Sage.Peachtree.API.ISaveableEntity
    {
        #region Destructor

        ~BaseImportDocumentRuntime()
        {
            this.m_EmployeeLookup = null;
            this.m_AccountLookup = null;
            this.m_InventoryItemLookup = null;
            this.m_JobLookup = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// When set, derived importers may call AutoCreateInventoryItem for line items not found in
        /// Sage.
        /// </summary>
        public bool AutoCreateInventoryItems { get; set; }
        /// <summary>
        /// When set, PreValidate rejects records whose ExternalId was already imported for this
        /// parent task.
        /// </summary>
        public bool PreventDuplicates { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Lookups are assigned only on a successful base connection. The cached account properties
        /// below need m_AccountLookup, so Connect must succeed before they are read.
        /// </summary>
        public override bool Connect()
        {
            bool ret = base.Connect();

            if (ret)
            {
                this.m_EmployeeLookup = this.Connection.Company.EmployeeLookup();
                this.m_AccountLookup = this.Connection.Company.AccountLookup();
                this.m_InventoryItemLookup = this.Connection.Company.InventoryItemLookup();
                this.m_JobLookup = this.Connection.Company.JobLookup();
            }

            return ret;
        }

        #endregion

        #region Internal Declarations

        internal EmployeeLookup m_EmployeeLookup = null;
        internal AccountLookup m_AccountLookup = null;
        internal InventoryItemLookup m_InventoryItemLookup = null;
        internal JobLookup m_JobLookup = null;

        #endregion

        #region Internal Properties

        #region Receivables Account Reference

        /// <summary>
        /// Null means not loaded yet. After the first read the account ID is kept for the life of
        /// this runtime, and later changes to company defaults are not seen.
        /// </summary>
        internal string m_ReceivablesAccountReferenceCache = null;
        internal string m_receivablesAccountReference
        {
            get
            {
                // Resolves the default receivables account reference to its account ID. The
                // payables and cash properties below follow the same pattern.
                if (this.m_ReceivablesAccountReferenceCache == null)
                {
                    this.m_ReceivablesAccountReferenceCache = this.m_AccountLookup.Factory.Load(this.Connection.Company.Defaults.Receivables.ReceivablesAccountReference).ID;
                }

                return this.m_ReceivablesAccountReferenceCache;
            }
        }

        #endregion

        #region Payables Account Reference

        internal string m_PayablesAccountReferenceCache = null;
        internal string m_PayablesAccountReference
        {
            get
            {
                if (this.m_PayablesAccountReferenceCache == null)
                {
                    this.m_PayablesAccountReferenceCache = this.m_AccountLookup.Factory.Load(this.Connection.Company.Defaults.Payables.PayablesAccountReference).ID;
                }

                return this.m_PayablesAccountReferenceCache;
            }
        }

        #endregion

        #region Cash Account Reference

        internal string m_CashAccountReferenceCache = null;
        internal string m_CashAccountReference
        {
            get
            {
                if (this.m_CashAccountReferenceCache == null)
                {
                    this.m_CashAccountReferenceCache = this.m_AccountLookup.Factory.Load(this.Connection.Company.Defaults.GeneralLedger.CashAccountReference).ID;
                }

                return this.m_CashAccountReferenceCache;
            }
        }

        #endregion

        #endregion

        #region NameAndAddress

        /// <summary>
        /// Overwrites the Sage name and address with the incoming values. Missing values become
        /// empty strings, so the target is always fully replaced. quaberiaNameAndAddress must not
        /// be null: Name is read without a null check and would throw.
        /// </summary>
        internal void SetNameAndAddress(NameAndAddress sageNameAndAddress, Quaberia.ERP.Sage50US.Objects.NameAndAddress quaberiaNameAndAddress)
        {
            // Name is always set; a null name clears the Sage value.
            sageNameAndAddress.Name = quaberiaNameAndAddress.Name != null ? quaberiaNameAndAddress.Name : string.Empty;
            sageNameAndAddress.Address.Address1 = quaberiaNameAndAddress?.Address?.Address1 != null ? quaberiaNameAndAddress?.Address?.Address1 : string.Empty;
            sageNameAndAddress.Address.Address2 = quaberiaNameAndAddress?.Address?.Address2 != null ? quaberiaNameAndAddress?.Address?.Address2 : string.Empty;
            sageNameAndAddress.Address.City = quaberiaNameAndAddress?.Address?.City != null ? quaberiaNameAndAddress?.Address?.City : string.Empty;

            // State is handled only when an address is present. With no address the Sage state
            // keeps its current value, while the other address lines are cleared.
            if (quaberiaNameAndAddress.Address != null)
            {
                quaberiaNameAndAddress.Address.State = quaberiaNameAndAddress.Address.State == null ? string.Empty : quaberiaNameAndAddress.Address.State;
                if (quaberiaNameAndAddress.Address.State.Length > 2)
                {
                    // A state longer than 2 characters is recorded on the address's own
                    // ImportMessages rather than through LogImportError, and the Sage state is
                    // left unchanged.
                    quaberiaNameAndAddress.Address.ImportMessages.Add(new Quaberia.ERP.Sage50US.Objects.ImportMessage { Type = Quaberia.ERP.Sage50US.Objects.ImportMessageTypeEnum.Error, Field="State", Message = "The string entered is too long. It must not be longer than 2 characters." });
                }
                else
                {
                    sageNameAndAddress.Address.State = quaberiaNameAndAddress?.Address?.State;
                }
            }

            sageNameAndAddress.Address.Zip = quaberiaNameAndAddress?.Address?.Zip != null ? quaberiaNameAndAddress?.Address?.Zip : string.Empty;
            sageNameAndAddress.Address.Country = quaberiaNameAndAddress?.Address?.Country != null ? quaberiaNameAndAddress?.Address?.Country : string.Empty;
            // Unlike SetContact, the sales tax code here is written without a lookup check, and a
            // missing code clears the Sage value.
            sageNameAndAddress.Address.SalesTaxCode = quaberiaNameAndAddress?.Address?.SalesTaxCode != null ? quaberiaNameAndAddress?.Address?.SalesTaxCode : string.Empty; 
        }

        #endregion

        #region PreValidate

        /// <summary>
        /// Rejects a duplicate before the base validation runs. The duplicate test runs only when
        /// PreventDuplicates is on and the record has a non-empty ExternalId.
        /// </summary>
        public override bool PreValidate(Z record)
        {
            // The lookup is scoped by this.Parent.Id, so the same external ID under another parent
            // task is not treated as a duplicate.
            if (this.PreventDuplicates && !string.IsNullOrEmpty(record?.ExternalId) && Core.RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, this.Parent.Id))
            {
                this.LogImportError(record, new Quaberia.ERP.Sage50US.Objects.ImportMessage { Field = "ExternalId", Message = "Duplicate record."});

                return false;
            }

            return base.PreValidate(record);
        }

        #endregion

        #region Auto Create Inventory Item

        /// <summary>
        /// Creates a minimal inventory item named by line.InventoryItemReference through the Sage
        /// COM importer and returns a reference to the new item. Any failure propagates to the
        /// caller, and the temporary import files are removed in every case.
        /// </summary>
        protected EntityReference<InventoryItem> AutoCreateInventoryItem(Quaberia.ERP.Sage50US.Objects.Line line, bool isSales)
        {
            try
            {
                PAWItem importRecord = new PAWItem()
                {
                    ItemID = line.InventoryItemReference,
                    ItemDescription = line.Description,
                    ItemClass = 1,
                    Inactive = false
                };

                // A sales line sets the sales description and sales account; a purchase line sets
                // the purchase description and COGS account, both from the line's own values.
                if (isSales)
                {
                    importRecord.DescriptionForSales = line.Description;
                    importRecord.SalesAccountID = line.AccountReference;
                }
                else
                {
                    importRecord.DescriptionForPurchases = line.Description;
                    importRecord.COGSAccountID = line.AccountReference;
                }

                // Imports through the COM application's item importer, which reads its input from
                // a file.
                Import import = (Import)this.Connection.ComApp.CreateImporter(PeachwIEObj.peIEObjItems);
                string fileName = Path.Combine(this.TaskDataDirectory, "item.xml");
                // Writes the record to the import file and returns the field names, in the order
                // the importer must be given them.
                var itemFields = ComHelper.CreateImportFile(fileName, importRecord);

                import.ClearImportFieldList();

                foreach (var fld in itemFields)
                {
                    import.AddToImportFieldList(fld);
                }

                import.SetFileIncludesHeadersFlag(1);
                import.SetFilename(fileName);
                import.SetFileType(PeachwIEFileType.peIEFileDelimited);
                import.ImportAndReturnGUIDs(out string[] importedReference);
                // The importer returns GUID strings for the records it created. With a single
                // record, the first one is the new item.
                if (importedReference.Length > 0)
                {
                    this.Parent.Log.Debug($"Auto created the '{line.InventoryItemReference}' item in Sage 50 US", LogLevelEnum.Task);

                    return EntityReference.Create<InventoryItem>(importedReference[0].ParseComGuidString());
                }

                // Reached when nothing was imported. The finally block still deletes the import
                // files.
                throw new Exception($"An unknown error occurred while trying to auto create the '{line.InventoryItemReference}' item in Sage 50 US");
            }
            finally
            {
                // Cleans the task data directory on success and on error, so no stale file is left
                // for the next auto-create call.
                this.TaskDataDirectory.DeleteComImportFiles();
            }
        }

        #endregion
    }
}
