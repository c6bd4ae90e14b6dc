/*
 * Order export modes; New, being first, is 0 and the default.
 */
namespace Quaberia.Ecommerce.Visualsoft.Objects
{
	public enum OrderExportTypeEnum
	{
		New,
		Modified,
		NotNotified
	}
}
