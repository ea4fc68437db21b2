/*
 * Opens a TCP listening socket at construction and, once Accept is called, accepts connections
 * forever on one background thread, handing each one to NewSocket with its remote address.
 * NewSocket runs on that thread, so the next connection waits until it returns.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FilterAPI.Networking
{
    public abstract class Listener
    {
        private readonly Socket ListenSocket;

        protected Listener(IPAddress Address, int Backlog, int Port)
        {
            ListenSocket = new Socket(Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            ListenSocket.Bind(new IPEndPoint(Address, Port));
            ListenSocket.Listen(Backlog);
        }

        public void Accept()
        {
            new Thread(() =>
            {
                while (true)
                {
                    Socket AcceptedSocket = ListenSocket.Accept();
                    NewSocket(AcceptedSocket, (IPEndPoint)AcceptedSocket.RemoteEndPoint);
                }
            }) { IsBackground = true }.Start();
        }

        public abstract void NewSocket(Socket AcceptedSocket, IPEndPoint AcceptedEndPoint);
    }
}
