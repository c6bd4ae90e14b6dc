/*
 * Adds no members, so it carries only what Order and its base define.
 */
using System;

namespace Quaberia.CRM.MagneticHQ.Objects
{
	[Serializable]
	public class TaxInvoice : Order
	{
	}
}
