/*
 * Travel modes a request can carry; new requests default to WALKING.
 */
namespace FenbeFen.Plugin.Directions.Enums
{
    public enum TransportType
    {
        WALKING,
        DRIVING,
        TRANSIT,
        ANY
    }
}
