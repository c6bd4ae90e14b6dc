/*
 * Converts Act! catalogue products to and from Quaberia Product objects, mapping Name, Item #,
 * Cost and Price, and creates, finds, lists and deletes them through the framework's Products
 * manager. Every catalogue read, whether for lookup, listing by id or export, calls GetProducts
 * with null sort criteria and scans the result. QuaberiaActOpportunityProductApi calls
 * GetActTypeById and GetQuaberiaTypeFromActType on this class to build a line item from its
 * catalogue product. The exportable base adds the parameterless GetActRecords, which returns a
 * whole record set for export.
 */
using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Quaberia.Act.Objects;
using Quaberia.Core.Interfaces;
using Opportunities = Act.Framework.Opportunities;
using Product = Quaberia.Act.Objects.Product;

using Quaberia.Act.Act2010.QuaberiaApi;

namespace Quaberia.Act.Act2009.QuaberiaApi
{
    using Settings = Quaberia.Act.Act2010.QuaberiaApi.Settings;

	/// <summary>
	/// Keeps the Act! product catalogue in step with Quaberia Product objects. Deriving from the
	/// exportable base lets GetActRecords() return the whole catalogue.
	/// </summary>
	public class QuaberiaActProductApi : QuaberiaActApiExportableBase<Objects.Product, Opportunities.Product, Opportunities.ProductList >
	{
		private const string ProductId = @"TBL_PRODUCT.PRODUCTID";
		private const string ProductEditDate = @"TBL_PRODUCT.EDITDATE";

        /// <summary>
        /// Unlike the opportunity product API, which always passes All, this class takes its export
        /// setting from the caller.
        /// </summary>
        public QuaberiaActProductApi(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, Settings.ExportSetting exportSetting)
            : base(actFramework, log, truth, activeWorkflowId, actFramework.Products.GetFieldDescriptors(), exportSetting)
        {

        }

        /// <summary>
        /// CreateProduct takes price before cost; a null Price or Cost becomes 0 through
        /// GetValueOrDefault.
        /// </summary>
        protected override Opportunities.Product CreateNewActType(Product quaberiaType)
        {
            return _actFramework.Products.CreateProduct(quaberiaType.Name, quaberiaType.ItemNumber, quaberiaType.Price.GetValueOrDefault(), quaberiaType.Cost.GetValueOrDefault());
        }

        public override Guid GetIdFromActType(Opportunities.Product actType)
        {
            return actType.ID;
        }

        /// <summary>
        /// Deletes through the Products manager, so unlike line item deletion it needs no
        /// opportunity.
        /// </summary>
        protected override void DeleteActType(Opportunities.Product actType)
        {
            _actFramework.Products.DeleteProducts(new[] { actType });
        }

        /// <summary>
        /// Scans the whole catalogue and keeps each product whose ID appears in ids. Results follow
        /// catalogue order, duplicate ids add nothing, and unknown ids are skipped. Array.IndexOf
        /// is a linear search per product and throws ArgumentNullException when ids is null and the
        /// catalogue is not empty.
        /// </summary>
        public override List<Opportunities.Product> GetListOfActType(Guid[] ids)
		{
			List<Opportunities.Product> products = new();
			Opportunities.ProductList plistNew = _actFramework.Products.GetProducts((SortCriteria[])null);
			IEnumerator<Opportunities.Product> productEnumerator = plistNew.GetEnumerator();
			while (productEnumerator.MoveNext())
			{
				if (Array.IndexOf(ids, productEnumerator.Current.ID) >= 0)
					products.Add(productEnumerator.Current);
			}
			return products;
		}

        #region Mapping Methods

        /// <summary>
        /// Only Name, Item #, Cost and Price are mapped, in both directions; the trailing true
        /// argument appears only in this reading direction.
        /// </summary>
        protected override Product PopulateQuaberiaTypeFromActType(Opportunities.Product actType)
        {
            Product rtnVal = new Product();
            MapQuaberiaValueToActValue(() => actType.Name, value => actType.Name = value, () => rtnVal.Name, value => rtnVal.Name = value, "Name", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.ItemNumber, value => actType.ItemNumber = value, () => rtnVal.ItemNumber, value => rtnVal.ItemNumber = value, "Item #", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.Cost, value => actType.Cost = value, () => rtnVal.Cost, value => rtnVal.Cost = value, "Cost", rtnVal, true);
            MapQuaberiaValueToActValue(() => actType.Price, value => actType.Price = value, () => rtnVal.Price, value => rtnVal.Price = value, "Price", rtnVal, true);
            return rtnVal;
        }

        protected override void PopulateActTypeFromQuaberiaType(Opportunities.Product actType, Product quaberiaType)
        {
            MapQuaberiaValueToActValue(() => actType.Name, value => actType.Name = value, () => quaberiaType.Name, value => quaberiaType.Name = value, "Name", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.ItemNumber, value => actType.ItemNumber = value, () => quaberiaType.ItemNumber, value => quaberiaType.ItemNumber = value, "Item #", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.Cost, value => actType.Cost = value, () => quaberiaType.Cost, value => quaberiaType.Cost = value, "Cost", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.Price, value => actType.Price = value, () => quaberiaType.Price, value => quaberiaType.Price = value, "Price", quaberiaType);
        }

        /// <summary>
        /// Searches the whole catalogue, by item number first and then by name, and the first match
        /// wins. String == compares by value; a product without an item number is matched by name
        /// only. The catalogue is read again for the name pass.
        /// </summary>
        protected override Opportunities.Product OverridableLookup(Product quaberiaType)
        {
            Opportunities.Product rtnVal = null;

            //First try to match properly by item number
            foreach (Opportunities.Product p in _actFramework.Products.GetProducts((SortCriteria[])null))
            {
                if (!string.IsNullOrEmpty(quaberiaType.ItemNumber) && p.ItemNumber == quaberiaType.ItemNumber)
                {
                    rtnVal = p;
                    break;
                }
            }

            //After that try to match the name.
            if (rtnVal == null)
            {
                foreach (Opportunities.Product p in _actFramework.Products.GetProducts((SortCriteria[])null))
                {
                    // With ==, a null Quaberia Name matches the first catalogue product whose Name
                    // is also null.
                    if (p.Name == quaberiaType.Name)
                    {
                        rtnVal = p;
                        break;
                    }
                }
            }

            return rtnVal;
        }
        public override DateTime GetLastModifiedDateFromActType(Opportunities.Product actType)
        {
            return actType.EditDate;
        }

        #endregion
        /// <summary>
        /// Returns the full catalogue with no sort order requested; the export setting is not
        /// applied here.
        /// </summary>
        public override Opportunities.ProductList GetActRecords()
        {
            return _actFramework.Products.GetProducts((SortCriteria[])null);
        }
        /// <summary>
        /// Products are not fetched through a linked record; this overload always throws.
        /// </summary>
        public override Opportunities.ProductList GetActRecords(ISupportDataExchangeEntity linkedRecord)
        {
            throw new InvalidOperationException();
        }
	}
    /// <summary>
	/// Basically a support class that allows for the program to determine based on the class name if the QuaberiaActApi being used supports export.
	/// </summary>
	public abstract class QuaberiaActApiExportableBase<QuaberiaType, ActType, ActListType> : QuaberiaActApiBase<QuaberiaType, ActType, ActListType>
        where QuaberiaType : BaseActObject, new()
        where ActListType : System.Collections.IList
    {
        /// <summary>
        /// Returns the whole record set for export; the class constraint requires its list type to
        /// implement IList.
        /// </summary>
        public abstract ActListType GetActRecords();
        public QuaberiaActApiExportableBase(global::Act.Framework.ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, global::Act.Framework.ComponentModel.DBFieldDescriptor[] dbFields, Settings.ExportSetting exportSetting)
            : base(actFramework, log, truth, activeWorkflowId, dbFields, exportSetting)
        {
        }
    }
}
