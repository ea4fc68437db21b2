/*
 * Listens on the address and port in the CentralBindIP and CentralBindPort settings and wraps each
 * accepted socket in a LocalClient. Accepting starts inside the constructor, so creating the
 * object is enough to go live.
 */
using FilterAPI.Networking;
using System;
using System.Net;
using System.Net.Sockets;

namespace FilterCentral.LocalNetworking
{
    internal class LocalListener : Listener
    {
        public LocalListener() : base(IPAddress.Parse(Program.Auth.ConfigValues["CentralBindIP"]), 500, Convert.ToInt32(Program.Auth.ConfigValues["CentralBindPort"]))
        {
            base.Accept();
        }

        public override void NewSocket(Socket AcceptedSocket, IPEndPoint AcceptedEndPoint)
        {
            new LocalClient(AcceptedSocket, AcceptedEndPoint);
        }
    }
}
