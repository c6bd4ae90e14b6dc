/*
 * Imports the company's suppliers into the Sage 50 workspace, first giving each one a Sage account
 * reference and then adding it. The supplier's outcome decides whether it goes into the success or
 * failure company, and the in, out and error counts are updated to match. The workspace currencies
 * are read once and shared by the account reference lookup and the add for every supplier.
 * Cancellation marks the result as cancelled and stops at the next supplier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using WeltaFen.Sage50.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Filesystem.Objects;
using Quaberia.Sage.Sage50;
using SageDataObject120;

namespace WeltaFen.Sage50
{
    /// <summary>
    ///     Import Suppliers from Quaberia Connect to Sage 50
    /// </summary>
    [global::System.Serializable]
    [Task("Import Suppliers", "Workflow")]
    [HelpLink("sage-50-uk/import-suppliers.html")]
    public class ImportSuppliers : AccountBase<Supplier>
    {
        #region Properties

        /// <summary>
        /// Hidden from the property grid, so this can only be set in code and never through the
        /// task's settings UI.
        /// </summary>
        [Browsable(false)]
        public bool CreateMultipleDeliveryAddresses { get; set; }

        [Browsable(false)]
        public List<DeliveryAddressMatchFieldsEnum> DeliveryAddressMatchFields { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the ImportSuppliers class.
        /// </summary>
        public ImportSuppliers()
            : base("suppliers")
        {
            this.Name = "Import Suppliers";
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Imports suppliers from Quaberia into Sage 50
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            CurrencyCollection currencies;
            float total;
            int soFar;

            // Loaded once before the loop so that each supplier reuses the same list instead of
            // querying the workspace again.
            currencies = CurrencyHelper.GetCurrencies(this.Company.Workspace, this.Company.MajorVersion);

            total = _company.Suppliers.Count;
            this.InCount = _company.Suppliers.Count;
            soFar = 0;

            foreach (Supplier supplier in _company.Suppliers)
            {
                if (progress.Cancelled)
                {
                    // Unlike a normal finish, this sets LastResult to Cancelled before returning,
                    // and suppliers not yet reached are counted in InCount only.
                    this.LastResult = ResultCode.Cancelled;
                    return;
                }

                try
                {
                    // The reference is written onto the supplier before AddSupplier runs, so the
                    // add uses the matched or generated reference.
                    supplier.AccountReference = SupplierHelper.GetAccountReference(this.Company.Workspace, supplier, this.Parent.Id, this.MatchFields, false, currencies, this.AutoGenerateAccountReferences);

                    if (AddSupplier(supplier, currencies))
                    {
                        _successCompany.Suppliers.Add(supplier);
                        this.OutCount++;
                    }
                    else
                    {
                        _failCompany.Suppliers.Add(supplier);
                        this.ErrorCount++;
                    }
                }
                catch (Exception er)
                {
                    // An exception from either the reference lookup or the add is logged against
                    // that supplier and counted as a failure, and the loop then moves on to the
                    // next supplier.
                    LogError(supplier, er);
                    _failCompany.Suppliers.Add(supplier);
                    this.ErrorCount++;
                }

                soFar++;
                // Reports a whole-number percentage: for example, 2 of 3 gives 66.67, which rounds
                // to 67.
                progress.Update(Convert.ToInt32(soFar / total * 100));
            }
        }

        #endregion
    }
}
