/*
 * Weight units with fixed integer values, serialized to XML under the type name WeightMeasurement.
 */
using System.Xml.Serialization;



namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products

{
	[XmlType("WeightMeasurement")]

	public enum Weight : int

	{



		gram = 0,

		kilogram = 1,

		ounce = 2,

		pound = 3,

		stone = 4,

	}



}
