/*
 * Exports Peoplevox sites through the shared export base from the "Sites" template.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Objects;
namespace Quaberia.SAAS.Peoplevox.Tasks
{
  [Serializable]
  [HelpLink("peoplevox/export-sites.html")]
  [Task("Export Sites", "Workflow")]
  public class ExportSites
    : PeoplevoxBaseExportRequest<Site, Sites>
  {
    public ExportSites()
      : base("sites")
    {
      Name = "Export Sites";
    }
    /// <summary>
    /// Unlike service types, the two ids differ here: Reference is the external id, while the site
    /// Name is the internal one.
    /// </summary>
    protected override string GetExternalId(Site record)
    {
      return record.Reference;
    }
    protected override string GetInternalId(Site record)
    {
      return record.Name;
    }
    protected override string Template()
    {
      return "Sites";
    }
  }
}
