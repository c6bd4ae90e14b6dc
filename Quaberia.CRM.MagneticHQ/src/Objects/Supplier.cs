/*
 * Adds no members, so it carries exactly what ContactCompany defines.
 */
namespace Quaberia.CRM.MagneticHQ.Objects
{
	public class Supplier : ContactCompany
	{
	}
}
