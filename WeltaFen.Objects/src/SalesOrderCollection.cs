/*
 * Serializable collection of SalesOrder objects that adds nothing to its base collection.
 */
using System;

namespace WeltaFen.Objects
{
	[Serializable]
	public class SalesOrderCollection : BaseCollection<SalesOrder>
	{
	}
}
