/*
 * Models a Workbook location entry with ids, a sort order and text; its int fields default to 0
 * when not set.
 */
namespace Quaberia.SAAS.Workbook.Objects
{
    public class Location : BaseWorkbookObject
    {
        #region Attributes
        public int HeaderId { get; set; }
        public int Value { get; set; }
        public string Description { get; set; }
        public int SortIndex { get; set; }
        public string Name { get; set; }
        public int ValueNumber { get; set; }
        #endregion
    }
}
