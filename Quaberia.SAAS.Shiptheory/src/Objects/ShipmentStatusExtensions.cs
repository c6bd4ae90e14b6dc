/*
 * Converts between ShipmentStatus values and status text, with special cases for three values
 * whose text differs from the enum name.
 */
using System;

namespace Quaberia.SAAS.Shiptheory.Objects
{
	public static class ShipmentStatusExtensions
	{
		public static string ToShiptheoryString(this ShipmentStatus shipmentStatus)
		{
			switch (shipmentStatus)
			{
				case ShipmentStatus.NotReady:
					return "Not Ready";
				case ShipmentStatus.PrintError:
					return "Print Error";
				case ShipmentStatus.Processing:
					return "PROCESSING";
				default:
					return shipmentStatus.ToString();
			}
		}

		public static ShipmentStatus? ToShipmentStatus(this string shipmentStatus)
		{
			switch (shipmentStatus)
			{
				case "Not Ready":
					return ShipmentStatus.NotReady;
				case "Print Error":
					return ShipmentStatus.PrintError;
				case "PROCESSING":
					return ShipmentStatus.Processing;
				default:
					// Any other text must match an enum name exactly, because this Enum.TryParse
					// overload is case-sensitive; unmatched or null text returns null.
					if (Enum.TryParse(shipmentStatus, out ShipmentStatus result))
					{
						return result;
					}
					break;
			}

			return null;
		}
	}
}
