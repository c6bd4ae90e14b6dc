/*
 * Imports bills into QuickBooks Online in two steps. PreValidateData checks each bill and its
 * expense lines, collecting every problem as a message rather than stopping at the first one.
 * LookupRelatedRecords then resolves item, account, tax code, customer and vendor references,
 * either by id or by a named field. The account and vendor lookup helpers are per-run state built
 * in Initialise from the task Context and dropped in Deinitialise. The item, tax code and customer
 * helpers, Preferences, MatchField and the custom field lookup are inherited from the base class.
 */
using Intuit.Ipp.Data;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Uploads Bill data from into QuickBooks Online.
    /// </summary>
    [TaskAttribute("Import Bills", "Workflow")]
    public class UploadBills : UploadTransactions<Bill>
    {
        #region Constructors

        public UploadBills()
            : base("bills")
        {
            this.Name = "Import Bills";

            this.PreventReprocessing = true;
        }

        #endregion

        #region Instance fields
        /// <summary>
        /// Resolves AccountRef on account-based expense lines; it is null outside an Initialise and
        /// Deinitialise pair.
        /// </summary>
        private LookupHelper<Account> _accountLookupHelper;
        /// <summary>
        /// Resolves the bill's VendorRef using the task's MatchField; it is null outside an
        /// Initialise and Deinitialise pair.
        /// </summary>
        private LookupHelper<Vendor> _vendorLookupHelper;

        #endregion

        #region Task execution logic

        /// <summary>
        /// Execute any global setup logic.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            // Setup helpers
            _accountLookupHelper = new LookupHelper<Account>(this.Context);
            // LookupRelatedRecords uses both helpers without null checks, so it would throw if it
            // were called before this runs.
            _vendorLookupHelper = new LookupHelper<Vendor>(this.Context);
        }

        /// <summary>
        /// Execute any global tear-down logic.
        /// </summary>
        protected override void Deinitialise()
        {
            base.Deinitialise();

            // Clear helpers
            _accountLookupHelper = null;
            // Clearing the helpers ties them to one run; a later run gets new helpers from
            // Initialise.
            _vendorLookupHelper = null;
        }

        #endregion

        #region Upload logic

        /// <summary>
        /// Do some basic validation.
        /// </summary>
        /// <param name="record">The bill record.</param>
        /// <returns>Returns the validation result.</returns>
        protected override ValidationResult PreValidateData(Bill record)
        {
            // Messages from the base validation stay in the list, and Success is recomputed from
            // the total count at the end, so a base failure also fails the bill.
            var result = base.PreValidateData(record);

            // Check in preferences if custom form numbering is on
            if (!string.IsNullOrEmpty(record.DocNumber) && record.DocNumber.Length > 21)
            {
                // For example, a 22-character DocNumber is rejected here while 21 characters pass;
                // an empty number falls through to the preference check below instead.
                result.Messages.Add("DocNumber has a maximum length of 21 characters.");
            }
            else if (string.IsNullOrEmpty(record.DocNumber) && Preferences.SalesFormsPrefs.CustomTxnNumbers)
            {
                // A bill with no number is only allowed when the company's sales form preferences
                // have custom transaction numbers switched off.
                result.Messages.Add("DocNumber is required when Custom Transaction Numbers is switched on in QuickBooks.");
            }

            // Check line details
            foreach (var line in record.Line)
            {
                // Check for mandatory details
                if (line.AmountSpecified == false)
                {
                    // These checks do not stop the switch below, so one bad line can add several
                    // messages, and every line is checked.
                    result.Messages.Add("Amount is required for Lines.");
                }
                if (line.DetailTypeSpecified == false)
                {
                    result.Messages.Add("DetailType is required for Lines.");
                }

                // Check object type
                switch (line.DetailType)
                {
                    // Each supported type needs AnyIntuitObject to be the matching detail class;
                    // the as cast gives null on a mismatch, which is reported as a missing detail.
                    case LineDetailTypeEnum.ItemBasedExpenseLineDetail:
                        var itemLine = line.AnyIntuitObject as ItemBasedExpenseLineDetail;
                        if (itemLine != null)
                        {
                            // Check for ItemRef id if name is not provided (required)
                            if (itemLine.ItemRef != null &&
                                (string.IsNullOrEmpty(itemLine.ItemRef.Value) && string.IsNullOrEmpty(itemLine.ItemRef.name)))
                            {
                                // ItemRef itself may be null; only a present ItemRef with both
                                // Value and name empty is rejected, unlike TaxCodeRef below.
                                result.Messages.Add("When an ItemRef is provided, either the value should be set to the item id, or the name attribute should contain the item's sku or name for lookup");
                            }

                            // Check for mandatory details
                            if (itemLine.QtySpecified == false)
                            {
                                result.Messages.Add("Qty is required for ItemBasedExpenseLineDetail Lines.");
                            }

                            // TaxCodeRef is mandatory: a null reference, or one with both Value
                            // and name empty, fails.
                            if (itemLine.TaxCodeRef == null || 
                                (string.IsNullOrEmpty(itemLine.TaxCodeRef.Value) && string.IsNullOrEmpty(itemLine.TaxCodeRef.name)))
                            {
                                result.Messages.Add("Either TaxCodeRef must be provided with the tax id, or the TaxCodeRef name attribute must contain the tax name for lookup");
                            }
                        }
                        else
                        {
                            result.Messages.Add("ItemBasedExpenseLineDetail must be provided");
                        }
                        break;
                    case LineDetailTypeEnum.AccountBasedExpenseLineDetail:
                        var accountLine = line.AnyIntuitObject as AccountBasedExpenseLineDetail;
                        if (accountLine != null)
                        {
                            // Check for AccountRef id if name not provided - at least one is required
                            if (accountLine.AccountRef == null ||
                                (string.IsNullOrEmpty(accountLine.AccountRef.Value) && string.IsNullOrEmpty(accountLine.AccountRef.name)))
                            {
                                // Unlike ItemRef, a null AccountRef is rejected too.
                                result.Messages.Add("Either AccountRef must be provided with the account id, or AccountRef name attribute must contain the account name for lookup");
                            }
                            
                            if (accountLine.TaxCodeRef == null || 
                                (string.IsNullOrEmpty(accountLine.TaxCodeRef.Value) && string.IsNullOrEmpty(accountLine.TaxCodeRef.name)))
                            {
                                result.Messages.Add("Either TaxCodeRef must be provided with the tax id, or the TaxCodeRef name attribute must contain the tax name for lookup");
                            }
                        }
                        else
                        {
                            result.Messages.Add("AccountBasedExpenseLineDetail must be provided");
                        }
                        break;
                    default:
                        // Any other detail type is rejected, so only item-based and account-based
                        // expense lines can be imported.
                        result.Messages.Add(string.Format("Unsupported line type: {0}", line.DetailType));
                        break;
                }
            }

            // Check for main details
            if (record.VendorRef == null || (string.IsNullOrEmpty(record.VendorRef.Value) && string.IsNullOrEmpty(record.VendorRef.name)))
            {
                // VendorRef is required at bill level, either by id in Value or by name for
                // lookup.
                result.Messages.Add("Either VendorRef must be provided with the vendor id, or VendorRef name attribute must be provided for lookup.");
            }

            // Update outcome
            result.Success = result.Messages.Count == 0;
            // Example: a bill whose only line lacks Qty and which has no VendorRef ends with two
            // messages, so Success is false.
            return result;
        }

        /// <summary>
        /// Looks up and sets necessary references for the given record.
        /// </summary>
        /// <param name="record">The record to set references on.</param>
        protected override void LookupRelatedRecords(Bill record)
        {
            // These are declared once and reassigned for each line; a line whose detail object is
            // of another class leaves the variable null, and that line is skipped.
            ItemBasedExpenseLineDetail itemLineDetail = null;
            AccountBasedExpenseLineDetail accountLineDetail = null;

            // Lookup necessary data/set references for lines
            foreach (var line in record.Line)
            {
                if (line.DetailType == LineDetailTypeEnum.ItemBasedExpenseLineDetail)
                {
                    itemLineDetail = line.AnyIntuitObject as ItemBasedExpenseLineDetail;
                    if (itemLineDetail != null)
                    {
                        // Item references are tried by Sku first; the Name lookup runs only when
                        // the Sku lookup returns false.
                        if (!ItemLookupHelper.LookupReferenceType(itemLineDetail.ItemRef, "Sku", false))
                            ItemLookupHelper.LookupReferenceType(itemLineDetail.ItemRef, "Name", true);
                        TaxCodeLookupHelper.LookupReferenceType(itemLineDetail.TaxCodeRef, "Name", true);
                        // Customers on item lines are matched by DisplayName, whereas account
                        // lines below are matched by the task's MatchField.
                        CustomerLookupHelper.LookupReferenceType(itemLineDetail.CustomerRef, "DisplayName", true);
                    }
                    // The continue skips the account-based check for a line that has already been
                    // handled.
                    continue;
                }

                if (line.DetailType == LineDetailTypeEnum.AccountBasedExpenseLineDetail)
                {
                    accountLineDetail = line.AnyIntuitObject as AccountBasedExpenseLineDetail;
                    if (accountLineDetail != null)
                    {
                        // Uses the per-run account helper built in Initialise.
                        _accountLookupHelper.LookupReferenceType(accountLineDetail.AccountRef, "Name", true);
                        TaxCodeLookupHelper.LookupReferenceType(accountLineDetail.TaxCodeRef, "Name", true);
                        CustomerLookupHelper.LookupReferenceType(accountLineDetail.CustomerRef, this.MatchField.ToString(), true);
                    }
                    // Lines of any other detail type get no lookups; the vendor and custom field
                    // lookups after the loop run for every bill.
                    continue;
                }
            }

            // Lookup necessary data/set references on record level
            _vendorLookupHelper.LookupReferenceType(record.VendorRef, this.MatchField.ToString(), true);

            // Lookup custom field data - never fail, raise a warning
            this.LookupCustomFields(record, false);
        }
        #endregion
    }
}
