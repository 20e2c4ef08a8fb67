/*
 * Contract for an NTRIP server-side request: reading the mount point and credentials, building OK
 * or error replies, and setting the UDP port.
 */
using System.Net.Sockets;

namespace NtripCaster.Interface
{
    public interface INtripServer
    {
        string GetMountPoint();

        string GetUserName();

        string GetServPassword();

        bool IsServRequest();

        string  SetSendServDataError(NtripErrorCode eCode);

        string SetSendServDataOK();

        void SetUdpPort(int Port);
        
    }
}
