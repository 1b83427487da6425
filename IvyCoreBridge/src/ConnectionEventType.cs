/*
 * Numbers the connection outcomes; IAppCore turns native connection events into these values by
 * numeric cast.
 */
namespace IvyCoreBridge
{
    public enum ConnectionEventType
    {
        CONNECT_SUCCESS = 0,
        CONNECT_FAIL = 1,
        DISCONNECT = 2,
        AUTH_START = 3,
        AUTH_FAIL = 4,
        AUTH_DENY = 5,
        AUTH_FULL = 6,
        UNDEFINED = 7
    }
}
