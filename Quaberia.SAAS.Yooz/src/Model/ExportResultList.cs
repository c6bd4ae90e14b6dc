/*
 * Named list of export results, the type the export listing calls return.
 */
using System.Collections.Generic;

namespace Quaberia.SAAS.Yooz.Model;

public class ExportResultList : List<ExportResult>
{
}
