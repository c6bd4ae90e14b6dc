namespace Quaberia.SAAS.Shiptheory.Objects
{
	/// <summary>
	/// The statuses a shipment has on the platform; ToShiptheoryString gives the text the platform
	/// uses for each.
	/// </summary>
	public enum ShipmentStatus
	{
		Ready,
		NotReady,
		Processing,
		Complete,
		PrintError,
		Failed,
		Ignored,
		Hold,
		Cancelled
	}
}
