/*
 * Runs one TCP connection. The constructor reports Connected, then a background thread reads
 * length-prefixed packets and passes each body to Received in arrival order until a read or
 * Received throws; after that it closes the socket and reports Disconnected. Send may be called
 * from other threads.
 */
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FilterAPI.Networking
{
    public abstract class Client : IDisposable
    {
        private readonly Socket ClientSocket;

        protected Client(Socket AcceptedSocket, IPEndPoint AcceptedEndPoint)
        {
            ClientSocket = AcceptedSocket;
            // Connected runs from the base constructor, before the body of a derived constructor
            // has run.
            Connected();
            new Thread(Receive) { IsBackground = true }.Start();
        }

        public abstract void Connected();

        public abstract void Received(byte[] Buffer);

        public abstract void Disconnected();

        private void Receive()
        {
            try
            {
                using (NetworkStream Stream = new NetworkStream(ClientSocket, false))
                {
                    // Each packet is a 2-byte little-endian length followed by that many bytes, so
                    // 02 00 01 01 yields the body 01 01; ReadExactly waits for bytes that arrive
                    // in separate reads.
                    byte[] Length = new byte[2];
                    while (true)
                    {
                        Stream.ReadExactly(Length);
                        byte[] Body = new byte[BinaryPrimitives.ReadUInt16LittleEndian(Length)];
                        Stream.ReadExactly(Body);
                        Received(Body);
                    }
                }
            }
            catch (Exception)
            {
                // the peer closed, the connection was disposed, or a packet broke its handling: the connection ends
            }
            // The socket is closed before Disconnected runs, so later Sends to this peer fail
            // quietly.
            Dispose();
            Disconnected();
        }

        public void Send(byte[] Buffer)
        {
            try
            {
                // The lock stops frames from two senders from interleaving on the wire.
                lock (ClientSocket)
                {
                    ClientSocket.Send(Buffer);
                }
            }
            catch (Exception)
            {
                // an ended connection is not the sender's fault: broadcasts go on to the others
            }
        }

        public void Dispose()
        {
            ClientSocket.Close();
        }
    }
}
