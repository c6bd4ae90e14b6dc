/*
 * Base for export settings whose cutoff dates are advanced through SetDates.
 */
using System;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	public abstract class BaseExportSettings
	{
		public abstract void SetDates(DateTime dateModified, DateTime dateCreated);
	}
}
