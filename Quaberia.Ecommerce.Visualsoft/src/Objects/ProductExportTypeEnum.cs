/*
 * Product export modes; Modified, being first, is 0 and the default.
 */
namespace Quaberia.Ecommerce.Visualsoft.Objects
{
	public enum ProductExportTypeEnum
	{
		Modified,
		All
	}
}
