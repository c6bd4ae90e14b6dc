/*
 * Lets list wrapper types expose their records as one settable list.
 */
using System.Collections.Generic;
using Quaberia.Core;

namespace Quaberia.Ecommerce.Visualsoft.Interfaces
{
	public interface IVisualsoftList<T>
	{
		List<T> Records { get; set; }
	}
}
