/*
 * Plain product record with a name, item number and nullable price and cost, marked serializable;
 * AsLink returns null because it has no link form.
 */
#region Using Directives

using System;

#endregion

namespace Quaberia.Act.Objects
{
    [Serializable]
    public class Product : BaseActObject 
	{
		#region Properties
		
		public String Name { get; set; }

        public String ItemNumber { get; set; }

        public decimal? Price { get; set; }

        public decimal? Cost { get; set; }

		public override Link AsLink() { return null; }

		#endregion
	}
}
