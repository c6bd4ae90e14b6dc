/*
 * Named list type for export configurations, adding no members to List.
 */
using System.Collections.Generic;

namespace Quaberia.SAAS.Yooz.Model;

public class ExportConfigurationsList : List<ExportConfiguration>
{
}
