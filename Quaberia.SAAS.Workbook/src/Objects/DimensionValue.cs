/*
 * Nested dimension data: a keyed value holds numbered entries, and each entry holds a list of
 * named options. The value and each option inherit the nullable Id; the entries do not.
 */
using System.Collections.Generic;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class DimensionValue : BaseWorkbookObject
    {
        public string Key { get; set; }
        public List<DimensionValueData> Data { get; set; }
    }
      
    public class DimensionValueData
    {
        public int? Number { get; set; }
        public int? Value { get; set; }
        public List<DimensionOption> DimensionOptions { get; set; }
    }
    public class DimensionOption : BaseWorkbookObject
    {
        public bool? Active { get; set; }
        public int? DimensionNumber { get; set; }
        public string Name { get; set; }
    }
}
