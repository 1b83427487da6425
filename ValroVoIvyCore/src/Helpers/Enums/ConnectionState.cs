/*
 * Declares the stages of a connection, from starting a connect through disconnecting, reconnecting
 * or failure.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum ConnectionState
    {
        Started_Connect,
        During_connect,
        Connected,
        Startted_Disconnect,
        Disconnected,
        /// <summary>
        /// These two states record which core the connection reached.
        /// </summary>
        Connected_to_AppCore,
        Connected_to_IvyCore,
        Reconecct,
        Connect_Failed,
    }
}
