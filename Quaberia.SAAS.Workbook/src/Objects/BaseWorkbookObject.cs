/*
 * Gives record types a shared nullable Id; null means no id is set.
 */
namespace Quaberia.SAAS.Workbook.Objects
{
    public abstract class BaseWorkbookObject
	{
        public int? Id { get; set; }
	}
}
