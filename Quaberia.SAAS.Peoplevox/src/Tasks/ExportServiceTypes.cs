/*
 * Exports Peoplevox service types through the shared export base, reading them from the "Service
 * types" template.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Objects;
namespace Quaberia.SAAS.Peoplevox.Tasks
{
  [Serializable]
  [HelpLink("peoplevox/export-service-types.html")]
  [Task("Export Service Types", "Workflow")]
  public class ExportServiceTypes
    : PeoplevoxBaseExportRequest<ServiceType, ServiceTypes>
  {
    public ExportServiceTypes()
      : base("service_types")
    {
      Name = "Export Service Types";
    }
    /// <summary>
    /// Code serves as both the external and the internal id, so a service type is identified the
    /// same way on both sides.
    /// </summary>
    protected override string GetExternalId(ServiceType record)
    {
      return record.Code;
    }
    protected override string GetInternalId(ServiceType record)
    {
      return record.Code;
    }
    protected override string Template()
    {
      return "Service types";
    }
  }
}
