/*
 * A plain pair of host and port strings, passed to the studio services as a target address.
 */
namespace VALRELIO.Studio.Extensibility.Service.Interfaces
{
    public struct RemoteAddress
    {
        public string Host;
        public string Port;
    }
}
