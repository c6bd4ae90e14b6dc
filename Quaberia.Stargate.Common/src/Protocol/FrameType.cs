/*
 * Names three frame kinds, each held in one byte.
 */
namespace Quaberia.Stargate.Common.Protocol;

/// <summary>
/// Zero names no member, so a default FrameType matches none.
/// </summary>
public enum FrameType : byte
{
    Request = 1,
    Response = 2,
    Heartbeat = 3
}
