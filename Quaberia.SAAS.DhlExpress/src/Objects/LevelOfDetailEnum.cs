/*
 * Sets how much tracking detail is requested; TrackShipments sends the lowercase name.
 */
namespace Quaberia.SAAS.DhlExpress.Objects
{
    public enum LevelOfDetailEnum
    {
        Shipment,
        Piece,
        All
    }
}
