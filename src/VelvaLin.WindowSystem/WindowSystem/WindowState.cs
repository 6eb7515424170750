/*
 * Five window states, each also reachable through an upper-case alias of equal value.
 */
namespace VelvaLin.WindowSystem
{
    public enum WindowState
    {
        Null,
        Opening,
        Opened,
        Closing,
        Closed,
        NONE = Null,
        OPENING = Opening,
        OPENED = Opened,
        CLOSING = Closing,
        CLOSED = Closed,
    }
}
