/*
 * Converts opportunity product lines between the Act framework's OpportunityProduct entities and
 * Quaberia OpportunityProduct objects, in both directions. Reading a line first fetches its
 * catalogue product through the product API. It seeds the result from that product, then maps the
 * line's own fields and the configured custom fields onto it. Writing maps the same fields back,
 * plus whichever custom fields the incoming object carries. The owning opportunity is shared
 * state: CurrentOpportunity scopes lookups and new lines, and the opportunity API resolves the
 * owner on delete. All three setters must be called before the matching operations run.
 */
using System;
using System.Collections.Generic;
using Quaberia.Act.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using OpportunityProduct = Act.Framework.Opportunities.OpportunityProduct;
using Opportunity = Act.Framework.Opportunities.Opportunity;
using ActFramework = Act.Framework.ActFramework;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using System.Runtime.Remoting.Messaging;
using Act.Framework.CustomEntities;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
  /// <summary>
  /// The base is given the Quaberia type, the framework entity type and the list type returned by
  /// the opportunity's GetProducts.
  /// </summary>
  public class QuaberiaActOpportunityProductApi : QuaberiaActApiBase<Objects.OpportunityProduct, OpportunityProduct, CustomEntityList<OpportunityProduct>>
  {
    /// <summary>
    /// Setter-only dependency, dereferenced without a null check when a line is read, so it must be
    /// assigned first.
    /// </summary>
    private QuaberiaActProductApi _quaberiaActProductApi;
    internal QuaberiaActProductApi QuaberiaActProductApi { set { _quaberiaActProductApi = value; } }

    /// <summary>
    /// Used only by DeleteActType to load the opportunity that owns the line being removed.
    /// </summary>
    private QuaberiaActOpportunityApi _quaberiaActOpportunityApi;
    internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi { set { _quaberiaActOpportunityApi = value; } }

    /// <summary>
    /// Custom field names copied when reading; null or empty means no custom fields are read.
    /// Writing ignores this list and uses the incoming object's own CustomFields.
    /// </summary>
    private string[] _opportunityProductExportCustomFields;

    /// <summary>
    /// The base receives the field descriptors of the Products manager and a fixed ExportSetting of
    /// All, so no export setting is taken from the caller.
    /// </summary>
    internal QuaberiaActOpportunityProductApi(ActFramework actFramework, ILog log, ITruth truth,
        string activeWorkflowId, string[] opportunityProductExportCustomFields)
        : base(actFramework, log, truth, activeWorkflowId, actFramework.Products.GetFieldDescriptors(), new ExportSetting() { ExportType = ExportTypeEnum.All })
    {
      _opportunityProductExportCustomFields = opportunityProductExportCustomFields;
    }

    protected override Quaberia.Act.Objects.OpportunityProduct PopulateQuaberiaTypeFromActType(OpportunityProduct actType)
    {
      // An unknown ProductID yields null, and the result then starts as an empty object instead of
      // one built from the catalogue product.
      var product = _quaberiaActProductApi.GetActTypeById(actType.ProductID);
      var quaberiaProduct = product == null ? null : _quaberiaActProductApi.GetQuaberiaTypeFromActType(product);
      var rtnVal = quaberiaProduct == null ? new Quaberia.Act.Objects.OpportunityProduct() : new Quaberia.Act.Objects.OpportunityProduct(quaberiaProduct);

      // The final argument is true here and false in PopulateActTypeFromQuaberiaType, which passes
      // the same getter and setter pairs; that flag is what tells the two uses apart.
      MapQuaberiaValueToActValue(() => { return actType.Name; }, (value) => { actType.Name = value; },
                         () => { return rtnVal.Name; }, (value) => { rtnVal.Name = value; }, "Name", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.ItemNumber; }, (value) => { actType.ItemNumber = value; },
                         () => { return rtnVal.ItemNumber; }, (value) => { rtnVal.ItemNumber = value; }, "Item #", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.Quantity; }, (value) => { actType.Quantity = value; },
                         () => { return rtnVal.Quantity; }, (value) => { rtnVal.Quantity = value; }, "Quantity", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.Cost; }, (value) => { actType.Cost = value; },
                         () => { return rtnVal.Cost; }, (value) => { rtnVal.Cost = value; }, "Cost", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.Price; }, (value) => { actType.Price = value; },
                         () => { return rtnVal.Price; }, (value) => { rtnVal.Price = value; }, "Price", rtnVal, true);

      // The entity's DiscountPrice is carried in the Quaberia AdjustedPrice property under the
      // label "Adjusted Price".
      MapQuaberiaValueToActValue(() => { return actType.DiscountPrice; }, (value) => { actType.DiscountPrice = value; },
                         () => { return rtnVal.AdjustedPrice; }, (value) => { rtnVal.AdjustedPrice = value; }, "Adjusted Price", rtnVal, true);

      MapQuaberiaValueToActValue(() => { return actType.Discount; }, (value) => { actType.Discount = value; },
                         () => { return rtnVal.Discount; }, (value) => { rtnVal.Discount = value; }, "Discount", rtnVal, true);

      if (_opportunityProductExportCustomFields != null)
      {
        foreach (string customField in _opportunityProductExportCustomFields)
        {
          // One CustomField is built per configured name and added to the result after mapping, so
          // the output has one entry for each name in the list, duplicates included.
          CustomField quaberiaOpportunityProductCustomField = new CustomField();
          quaberiaOpportunityProductCustomField.Name = customField;
          MapQuaberiaValueToActValue(actType, customField, false,
                                 () => { return quaberiaOpportunityProductCustomField.Value; }, (value) => { quaberiaOpportunityProductCustomField.Value = value; },
                                 quaberiaOpportunityProductCustomField, true);
          rtnVal.CustomFields.Add(quaberiaOpportunityProductCustomField);
        }
      }
      return rtnVal;
    }

    protected override void DeleteActType(OpportunityProduct actType)
    {
      // The owner is resolved from the line's OpportunityID, and the line is removed through it as
      // a one-element array.
      Opportunity opp = _quaberiaActOpportunityApi.GetActTypeById(actType.OpportunityID);

      opp.RemoveProducts(opp.ID, new OpportunityProduct[1] { actType });
    }

    protected override OpportunityProduct CreateNewActType(Quaberia.Act.Objects.OpportunityProduct quaberiaType)
    {
      // The new line is created empty on the opportunity being written; its field values are set
      // afterwards.
      OpportunityProduct line = _actFramework.Products.OpportunityProductManager.CreateCustomEntity();
      // With no current opportunity the new line has no owning opportunity assigned.
      if (_currentOpportunity != null)
        line.OpportunityID = _currentOpportunity.ID;
      return line;
    }

    protected override void UpdateActType(OpportunityProduct actType)
    {
      // Persists the field values set on the entity by the mapping.
      actType.Update();
    }

    protected override void PopulateActTypeFromQuaberiaType(OpportunityProduct actType, Quaberia.Act.Objects.OpportunityProduct quaberiaType)
    {
      MapQuaberiaValueToActValue(() => { return actType.Name; }, (value) => { actType.Name = value; },
                        () => { return quaberiaType.Name; }, (value) => { quaberiaType.Name = value; }, "Name", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.ItemNumber; }, (value) => { actType.ItemNumber = value; },
                        () => { return quaberiaType.ItemNumber; }, (value) => { quaberiaType.ItemNumber = value; }, "Item #", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.Quantity; }, (value) => { actType.Quantity = value; },
                        () => { return quaberiaType.Quantity; }, (value) => { quaberiaType.Quantity = value; }, "Quantity", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.Cost; }, (value) => { actType.Cost = value; },
                        () => { return quaberiaType.Cost; }, (value) => { quaberiaType.Cost = value; }, "Cost", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.Price; }, (value) => { actType.Price = value; },
                        () => { return quaberiaType.Price; }, (value) => { quaberiaType.Price = value; }, "Price", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.DiscountPrice; }, (value) => { actType.DiscountPrice = value; },
                        () => { return quaberiaType.AdjustedPrice; }, (value) => { quaberiaType.AdjustedPrice = value; }, "Adjusted Price", quaberiaType, false);

      MapQuaberiaValueToActValue(() => { return actType.Discount; }, (value) => { actType.Discount = value; },
                        () => { return quaberiaType.Discount; }, (value) => { quaberiaType.Discount = value; }, "Discount", quaberiaType, false);

      // Only custom fields present on the incoming object are written; an empty collection writes
      // none.
      foreach (CustomField quaberiaOpportunityProductCustomField in quaberiaType.CustomFields)
      {
        MapQuaberiaValueToActValue(actType, quaberiaOpportunityProductCustomField.Name, false,
                               () => { return quaberiaOpportunityProductCustomField.Value; }, (value) => { quaberiaOpportunityProductCustomField.Value = value; },
                               quaberiaOpportunityProductCustomField, false);
      }
    }

    public override Guid GetIdFromActType(OpportunityProduct actType)
    {
      return actType.ID;
    }

    public override List<OpportunityProduct> GetListOfActType(Guid[] ids)
    {
      List<OpportunityProduct> rtnVal = new List<OpportunityProduct>();
      // The entities are fetched by id in one call; a null result gives an empty list rather than
      // null.
      var entList = _actFramework.Products.OpportunityProductManager.GetEntities(null, ids);
      if (entList != null)
      {
        foreach (OpportunityProduct op in entList)
          rtnVal.Add(op);
      }
      return rtnVal;
    }

    /// <summary>
    /// Opportunity whose lines are being written. It bounds OverridableLookup to that opportunity's
    /// products and is assigned as the owner of lines created by CreateNewActType.
    /// </summary>
    private Opportunity _currentOpportunity;
    internal Opportunity CurrentOpportunity { set { _currentOpportunity = value; } }

    protected override OpportunityProduct OverridableLookup(Objects.OpportunityProduct quaberiaType)
    {
      OpportunityProduct actProduct = null;

      // Without a current opportunity no search is made and null is returned.
      if (_currentOpportunity != null)
      {
        // The product lines are loaded once and scanned twice, first by item number, then by name.
        CustomEntityList<OpportunityProduct> allProds = _currentOpportunity.GetProducts(null);

        // see if we can find the prod by item number
        foreach (OpportunityProduct p in allProds)
        {
          // Item number takes priority over name, and the first match in list order wins. A stored
          // line with an empty item number is matched by name only.
          if (!string.IsNullOrEmpty(p.ItemNumber) && p.ItemNumber.Equals(quaberiaType.ItemNumber))
          {
            actProduct = p;
            break;
          }
        }

        if (actProduct == null)
        {
          // couldn't find by item number, look by name then
          foreach (OpportunityProduct p in allProds)
          {
            // string.Equals is ordinal and case-sensitive, so a stored "Widget" does not match an
            // incoming "widget". A null stored name is skipped.
            if (p.Name != null && p.Name.Equals(quaberiaType.Name))
            {
              actProduct = p;
              break;
            }
          }
        }
      }
      return actProduct;
    }
    public override DateTime GetLastModifiedDateFromActType(OpportunityProduct actType)
    {
      // EditDate is the framework's last-edit timestamp for the line.
      return actType.EditDate;
    }

    public override CustomEntityList<OpportunityProduct> GetActRecords(global::Act.Framework.ComponentModel.ISupportDataExchangeEntity linkedRecord)
    {
      // Retrieval by linked record is not supported for opportunity lines and always throws.
      throw new InvalidOperationException();
    }
  }
}
