/*
 * Converts the line items of an Act! opportunity to and from Quaberia OpportunityProduct objects,
 * and adds, finds and removes them. Reading a line item first resolves its catalogue product
 * through the product API and builds the result from it. It then maps the standard fields and any
 * configured custom fields by name. Creating and looking up line items work on the opportunity
 * given through CurrentOpportunity, while deleting finds the owning opportunity through the
 * opportunity API by the item's OpportunityID. Line items are never listed by id or by linked
 * record here: GetListOfActType yields an empty list and GetActRecords throws.
 */
using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Opportunities;
using Quaberia.Act.Objects;
using Quaberia.Core.Interfaces;
using Opportunities = Act.Framework.Opportunities;
using OpportunityProduct = Quaberia.Act.Objects.OpportunityProduct;

using Quaberia.Act.Act2010.QuaberiaApi;

namespace Quaberia.Act.Act2009.QuaberiaApi
{
    using Settings = Quaberia.Act.Act2010.QuaberiaApi.Settings;

    /// <summary>
    /// Maps line items on an Act! opportunity to Quaberia OpportunityProduct objects. The product
    /// API, opportunity API and CurrentOpportunity are set through write-only setters and must be
    /// set before the members that use them are called.
    /// </summary>
    public class QuaberiaActOpportunityProductApi : QuaberiaActApiBase<OpportunityProduct, Opportunities.OpportunityProduct, Opportunities.OpportunityProduct[]>
    {
        /// <summary>
        /// Used only to resolve a line item's catalogue product when reading; left null,
        /// PopulateQuaberiaTypeFromActType throws a NullReferenceException on its first call.
        /// </summary>
        private QuaberiaActProductApi _quaberiaActProductApi;
        internal QuaberiaActProductApi QuaberiaActProductApi
        {
			// ReSharper disable once UnusedMember.Global
			set { _quaberiaActProductApi = value; }
        }

        /// <summary>
        /// Read only by DeleteActType, which needs it to find the opportunity that owns the line
        /// item.
        /// </summary>
        private QuaberiaActOpportunityApi _quaberiaActOpportunityApi;
		// ReSharper disable once UnusedMember.Global
		internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi
        {
            set { _quaberiaActOpportunityApi = value; }
        }
	    /// <summary>
	    /// Names of Act! line item fields copied into CustomFields on read; null means no custom
	    /// fields are read.
	    /// </summary>
	    private string[] _opportunityProductExportCustomFields = null;
	    /// <summary>
	    /// Opportunity whose Products are searched by OverridableLookup and extended by
	    /// CreateNewActType; assigned through CurrentOpportunity.
	    /// </summary>
	    private Opportunities.Opportunity _currentOpportunity;

	    /// <summary>
	    /// The base always gets an ExportType of All here, and the field descriptors are taken from
	    /// the Act! product catalogue.
	    /// </summary>
	    internal QuaberiaActOpportunityProductApi(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, string[] opportunityProductExportCustomFields)
            : base(actFramework, log, truth, activeWorkflowId, actFramework.Products.GetFieldDescriptors(), new Settings.ExportSetting { ExportType = Settings.ExportTypeEnum.All})
        {
            _opportunityProductExportCustomFields = opportunityProductExportCustomFields;
	    }
		/// <summary>
		/// The catalogue product is fetched by ProductID and converted first, so the result is
		/// built from that product's data, or starts as an empty object when no product is found;
		/// the line item's own fields are then mapped into it.
		/// </summary>
		protected override OpportunityProduct PopulateQuaberiaTypeFromActType(Opportunities.OpportunityProduct actType)
        {
            Opportunities.Product actProduct = _quaberiaActProductApi.GetActTypeById(actType.ProductID);
            Objects.Product actProductViaQuaberiaApi = (actProduct != null) ? _quaberiaActProductApi.GetQuaberiaTypeFromActType(actProduct) : null;
            OpportunityProduct rtnVal = actProductViaQuaberiaApi != null ? new OpportunityProduct(actProductViaQuaberiaApi) : new OpportunityProduct();

            MapQuaberiaValueToActValue(() => actType.Name, value => actType.Name = value, () => rtnVal.Name, value => rtnVal.Name = value, "Name", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.ItemNumber, value => actType.ItemNumber = value, () => rtnVal.ItemNumber, value => rtnVal.ItemNumber = value, "Item #", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.Quantity, value => actType.Quantity = value, () => rtnVal.Quantity, value => rtnVal.Quantity = value, "Quantity", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.Cost, value => actType.Cost = value, () => rtnVal.Cost, value => rtnVal.Cost = value, "Cost", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.Price, value => actType.Price = value, () => rtnVal.Price, value => rtnVal.Price = value, "Price", rtnVal, true);
            // Adjusted Price is read from DiscountPrice with no setter passed, so it only flows
            // from Act! to Quaberia; the reverse mapping below has no Adjusted Price entry.
            MapQuaberiaValueToActValue(() => actType.DiscountPrice, null, () => rtnVal.AdjustedPrice, value => rtnVal.AdjustedPrice = value, "Adjusted Price", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.Discount, value => actType.Discount = value, () => rtnVal.Discount, value => rtnVal.Discount = value, "Discount", rtnVal, true);

			// Every configured name adds one CustomField to the result, whatever value the mapping
			// finds; with fields Color and Size the result gains two entries named Color and Size.
			if (this._opportunityProductExportCustomFields != null)
            {
                foreach (var customField in this._opportunityProductExportCustomFields)
                {
                    var quaberiaOpportunityProductCustomField = new CustomField();
                    quaberiaOpportunityProductCustomField.Name = customField;
                    this.MapQuaberiaValueToActValue(actType, customField, false, () => quaberiaOpportunityProductCustomField.Value,
                        (value) => quaberiaOpportunityProductCustomField.Value = value, quaberiaOpportunityProductCustomField, true);
                    rtnVal.CustomFields.Add(quaberiaOpportunityProductCustomField);
                }
            }

            return rtnVal;
        }

        #region CRUD Activities

        /// <summary>
        /// The owning opportunity is looked up by the item's OpportunityID rather than taken from
        /// CurrentOpportunity, so a line item from any opportunity can be removed.
        /// </summary>
        protected override void DeleteActType(Opportunities.OpportunityProduct actType)
        {
            Opportunities.Opportunity actOpportunity = _quaberiaActOpportunityApi.GetActTypeById(actType.OpportunityID);
            actOpportunity.RemoveProducts(new[] { actType });
        }

        protected override Opportunities.OpportunityProduct CreateNewActType(OpportunityProduct quaberiaType)
        {
            // A null Cost, Price, Quantity or Discount is passed as 0 through GetValueOrDefault.
            // The new line item is taken as the last entry of Products, so this relies on
            // AddProduct appending it at the end.
            _currentOpportunity.AddProduct(quaberiaType.Name, quaberiaType.ItemNumber, quaberiaType.Cost.GetValueOrDefault(), quaberiaType.Price.GetValueOrDefault(), quaberiaType.Quantity.GetValueOrDefault(), quaberiaType.Discount.GetValueOrDefault());

            return _currentOpportunity.Products[_currentOpportunity.Products.Length - 1];
        }
        protected override void UpdateActType(Opportunities.OpportunityProduct actType)
        { }
		/// <summary>
		/// These calls omit the trailing true argument used when reading. Custom fields come from
		/// the Quaberia object's own CustomFields list and are matched to Act! fields by each
		/// entry's Name, not from the configured export list.
		/// </summary>
		protected override void PopulateActTypeFromQuaberiaType(Opportunities.OpportunityProduct actType, OpportunityProduct quaberiaType)
        {
            MapQuaberiaValueToActValue(() => actType.Name, value => actType.Name = value, () => quaberiaType.Name, value => quaberiaType.Name = value, "Name", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.ItemNumber, value => actType.ItemNumber = value, () => quaberiaType.ItemNumber, value => quaberiaType.ItemNumber = value, "Item #", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.Quantity, value => actType.Quantity = value, () => quaberiaType.Quantity, value => quaberiaType.Quantity = value, "Quantity", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.Cost, value => actType.Cost = value, () => quaberiaType.Cost, value => quaberiaType.Cost = value, "Cost", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.Price, value => actType.Price = value, () => quaberiaType.Price, value => quaberiaType.Price = value, "Price", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.Discount, value => actType.Discount = value, () => quaberiaType.Discount, value => quaberiaType.Discount = value, "Discount", quaberiaType);

            foreach (var customField in quaberiaType.CustomFields)
            {
                this.MapQuaberiaValueToActValue(actType, customField.Name, false, () => customField.Value,
                    (value) => customField.Value = value, customField);
            }
        }

        #endregion

        #region Map Activities

        public override Guid GetIdFromActType(Opportunities.OpportunityProduct actType)
        {
            return actType.ID;
        }
        /// <summary>
        /// Returns an empty list for any ids, null included; line items are not fetched by id here.
        /// </summary>
        public override List<Opportunities.OpportunityProduct> GetListOfActType(Guid[] ids)
        {
            return new List<Opportunities.OpportunityProduct>();
        }

	    /// <summary>
	    /// Must be set before CreateNewActType, which dereferences it; while it is null,
	    /// OverridableLookup returns null.
	    /// </summary>
	    internal Opportunities.Opportunity CurrentOpportunity
	    {
			// ReSharper disable once UnusedMember.Global
			set { _currentOpportunity = value; }
		}

	    /// <summary>
	    /// Matches within CurrentOpportunity only, by item number first and then by name, and the
	    /// first match in each pass wins; Equals is ordinal and case-sensitive. Example: items
	    /// (Widget, no number) and (Widget, W-2) looked up with Widget/W-2 return the second by
	    /// number, and looked up with Widget/W-9 return the first by name.
	    /// </summary>
	    protected override Opportunities.OpportunityProduct OverridableLookup(OpportunityProduct quaberiaType)
        {
            Opportunities.OpportunityProduct rtnVal = null;

            if (_currentOpportunity != null)
            {
                List<Opportunities.OpportunityProduct> products = new(_currentOpportunity.Products);
                //First try to match properly by item number
                foreach (var p in products)
                {
                    // The empty check is on the Act! item's number, so an Act! item without one is
                    // never matched by number, even when the Quaberia number is also empty.
                    if (!string.IsNullOrEmpty(p.ItemNumber) && p.ItemNumber.Equals(quaberiaType.ItemNumber))
                    {
                        rtnVal = p;
                        break;
                    }
                }

                //After that try to match the name.
                if (rtnVal == null)
                {
                    foreach (var p in products)
                    {
                        if (p.Name != null && p.Name.Equals(quaberiaType.Name))
                        {
                            rtnVal = p;
                            break;
                        }
                    }
                }
            }

            return rtnVal;
        }

        public override DateTime GetLastModifiedDateFromActType(Opportunities.OpportunityProduct actType)
        {
            return actType.EditDate;
        }
        /// <summary>
        /// Line items are not fetched through a linked record; this overload always throws.
        /// </summary>
        public override Opportunities.OpportunityProduct[] GetActRecords(ISupportDataExchangeEntity linkedRecord)
        {
            throw new InvalidOperationException();
        }
        #endregion
    }
}
