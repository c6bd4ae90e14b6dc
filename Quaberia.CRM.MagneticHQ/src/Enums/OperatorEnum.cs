/*
 * Comparison operators a filter can use, from Equals through LessThanOrEqualTo.
 */
namespace Quaberia.CRM.MagneticHQ.Enums
{
	public enum OperatorEnum
	{
		Equals,
		GreaterThan,
		LessThan,
		GreaterThanOrEqualTo,
		LessThanOrEqualTo
	}
}
