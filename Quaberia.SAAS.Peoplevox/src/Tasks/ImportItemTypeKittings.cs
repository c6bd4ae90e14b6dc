/*
 * Imports item type kittings, which link a parent item to a child item, into Peoplevox through the
 * shared import base. Each record must carry both item codes.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;
namespace Quaberia.SAAS.Peoplevox.Tasks
{
  [Serializable]
  [HelpLink("")]
  [Task("Import Item Type Kittings", "Workflow")]
  public class ImportItemTypeKittings : PeoplevoxBaseImport<ItemTypeKitting, ItemTypeKittings>
  {
    public ImportItemTypeKittings()
      : base("item_type_kitting")
    {
      Name = "Import Item Type Kittings";
    }
    /// <summary>
    /// Joins both codes with a hyphen, so parent A1 and child B2 give the id A1-B2.
    /// </summary>
    protected override string GetInternalId(ItemTypeKitting record)
    {
      return record.ParentItemCode + "-" + record.ChildItemCode;
    }
    protected override string HelpLink()
    {
      return "";
    }
    /// <summary>
    /// Sends the task's SaveRequest under the given identifier without reading the record list.
    /// </summary>
    protected override IntegrationResponse Import(List<ItemTypeKitting> record, string identifier)
    {
      return this.PeoplevoxConnection.Client.SaveData(this.PeoplevoxConnection.Credentials, this.SaveRequest, identifier);
    }
    protected override string Template()
    {
      return "Item type kittings";
    }
    /// <summary>
    /// The two codes are checked independently, so a record missing both gets two error messages.
    /// </summary>
    protected override bool Valid(ItemTypeKitting record, out List<string> err)
    {
      bool valid = true;
      err = new List<string>();
      if (string.IsNullOrEmpty(record.ParentItemCode))
      {
        err.Add(string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "ParentItemCode", this.Template()));
        valid = false;
      }
      if (string.IsNullOrEmpty(record.ChildItemCode))
      {
        err.Add(string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "ChildItemCode", this.Template()));
        valid = false;
      }
      return valid;
    }
  }
}
