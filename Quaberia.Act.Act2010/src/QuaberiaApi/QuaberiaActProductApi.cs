/*
 * Converts catalogue products between the Act framework's Product entities and Quaberia Product
 * objects, mapping name, item number, cost and price in each direction. Lookup, retrieval by id
 * and the export record set all start from the full product list returned by GetProducts(null).
 * Matching an incoming product tries item number first and falls back to name. Creation passes the
 * core fields straight to the framework's CreateProduct.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Interfaces;
using Act.Framework;

using Product = Act.Framework.Opportunities.Product;
using Quaberia.Act.Objects;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Act.Framework.Opportunities;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
  /// <summary>
  /// Unlike the opportunity line API, this one takes its ExportSetting from the caller and derives
  /// from the exportable base.
  /// </summary>
  public class QuaberiaActProductApi : QuaberiaActApiExportableBase<Objects.Product, Product, ProductList>
  {
    public QuaberiaActProductApi(ActFramework actFramework, ILog log, ITruth truth,
        string activeWorkflowId, ExportSetting exportSetting)
        : base(actFramework, log, truth, activeWorkflowId, actFramework.Products.GetFieldDescriptors(), exportSetting)
    {

    }

    #region Base Act Object API Methods

    protected override Product CreateNewActType(Quaberia.Act.Objects.Product quaberiaType)
    {
      // Nullable price and cost become zero through GetValueOrDefault, so a product with no price
      // is created at 0.
      return _actFramework.Products.CreateProduct(quaberiaType.Name, quaberiaType.ItemNumber, quaberiaType.Price.GetValueOrDefault(), quaberiaType.Cost.GetValueOrDefault());
    }

    public override Guid GetIdFromActType(Product actType)
    {
      return actType.ID;
    }

    protected override void DeleteActType(Product actType)
    {
      // The framework deletes by array, so the single product is wrapped in a one-element array.
      _actFramework.Products.DeleteProducts(new Product[] { actType });
    }

    public override List<Product> GetListOfActType(Guid[] ids)
    {
      List<Product> rtnVal = new List<Product>();
      // Every product is loaded and filtered by Array.IndexOf. The result follows the product list
      // order, not the order of ids, and a repeated id adds its product only once. The ids array
      // must not be null, since Array.IndexOf throws on null.
      ProductList prodList = _actFramework.Products.GetProducts(null);
      foreach (Product product in prodList)
        if (Array.IndexOf(ids, product.ID) >= 0) rtnVal.Add(product);

      return rtnVal;
    }

    private const string ProductId = "TBL_PRODUCT.PRODUCTID";
    private const string ProductEditDate = "TBL_PRODUCT.EDITDATE";

    protected override Quaberia.Act.Objects.Product PopulateQuaberiaTypeFromActType(Product actType)
    {
      // Starts from an empty object; only the four core fields are mapped, and no custom fields
      // are read.
      Quaberia.Act.Objects.Product rtnVal = new Quaberia.Act.Objects.Product();

      MapQuaberiaValueToActValue(() => { return actType.Name; }, (value) => { actType.Name = value; },
                        () => { return rtnVal.Name; }, (value) => { rtnVal.Name = value; }, "Name", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.ItemNumber; }, (value) => { actType.ItemNumber = value; },
                        () => { return rtnVal.ItemNumber; }, (value) => { rtnVal.ItemNumber = value; }, "Item #", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.Cost; }, (value) => { actType.Cost = value; },
                        () => { return rtnVal.Cost; }, (value) => { rtnVal.Cost = value; }, "Cost", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.Price; }, (value) => { actType.Price = value; },
                        () => { return rtnVal.Price; }, (value) => { rtnVal.Price = value; }, "Price", rtnVal, true);

      return rtnVal;
    }
    protected override void PopulateActTypeFromQuaberiaType(Product actType, Quaberia.Act.Objects.Product quaberiaType)
    {
      MapQuaberiaValueToActValue(() => { return actType.Name; }, (value) => { actType.Name = value; },
                        () => { return quaberiaType.Name; }, (value) => { quaberiaType.Name = value; }, "Name", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.ItemNumber; }, (value) => { actType.ItemNumber = value; },
                        () => { return quaberiaType.ItemNumber; }, (value) => { quaberiaType.ItemNumber = value; }, "Item #", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.Cost; }, (value) => { actType.Cost = value; },
                        () => { return quaberiaType.Cost; }, (value) => { quaberiaType.Cost = value; }, "Cost", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.Price; }, (value) => { actType.Price = value; },
                        () => { return quaberiaType.Price; }, (value) => { quaberiaType.Price = value; }, "Price", quaberiaType, false);
    }

    protected override Product OverridableLookup(Objects.Product quaberiaType)
    {
      Product actProduct = null;

      // The full product list is loaded once and scanned twice, first by item number, then by
      // name.
      ProductList allProds = _actFramework.Products.GetProducts(null);

      // see if we can find the prod by item number
      foreach (Product p in allProds)
      {
        // An incoming product without an item number is matched by name only.
        if (!string.IsNullOrEmpty(quaberiaType.ItemNumber) && p.ItemNumber == quaberiaType.ItemNumber)
        {
          actProduct = p;
          break;
        }
      }

      if (actProduct == null)
      {
        // couldn't find by item number, look by name then
        foreach (Product p in allProds)
        {
          // String == treats two nulls as equal, so an incoming product with a null name matches
          // the first stored product whose name is also null.
          if (p.Name == quaberiaType.Name)
          {
            actProduct = p;
            break;
          }
        }
      }

      return actProduct;
    }
    public override DateTime GetLastModifiedDateFromActType(Product actType)
    {
      return actType.EditDate;
    }

    /// <summary>
    /// Returns every product; this override applies no date or export-type filter.
    /// </summary>
    public override global::Act.Framework.Opportunities.ProductList GetActRecords()
    {
      return _actFramework.Products.GetProducts(null);
    }

    public override ProductList GetActRecords(ISupportDataExchangeEntity linkedRecord)
    {
      // Retrieval by linked record is not supported for products and always throws.
      throw new InvalidOperationException();
    }
    #endregion
  }
}
