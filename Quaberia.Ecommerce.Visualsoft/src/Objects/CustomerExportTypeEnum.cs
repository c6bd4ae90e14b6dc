/*
 * Customer export modes; Modified, being first, is 0 and the default.
 */
namespace Quaberia.Ecommerce.Visualsoft.Objects
{
	public enum CustomerExportTypeEnum
	{
		Modified,
		LookupById,
		LookupByAccountNumber,
		LookupByName,
		LookupByEmail
	}
}
