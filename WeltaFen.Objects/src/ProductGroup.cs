/*
 * Holds a product group's numeric reference, name and description; the three-argument constructor
 * sets all three, while the parameterless one leaves Reference null.
 */
using System;

namespace WeltaFen.Objects
{
	[Serializable()]
	public class ProductGroup : BaseObject
	{
		public int? Reference { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

        public ProductGroup() { }

        public ProductGroup(int reference, string name, string description)
        {
            Reference = reference;
            Name = name;
            Description = description;
        }
	}
}
