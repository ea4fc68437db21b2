/*
 * Answers a ping: each 1/1 packet from a local connection gets a 1/2 packet, with nothing written
 * after its header, back on the same connection.
 */
using FilterAPI.Networking;
using FilterCentral.LocalNetworking;

namespace FilterCentral.LocalHandlers
{
    internal class Local1Handle
    {
        [LocalPacketHandler(1, 1)]
        public static void HandlePing(LocalClient ClientSocket, Packet ClientPacket)
        {
            using (Packet Packet = new Packet(1, 2))
            {
                ClientSocket.SendPacket(Packet);
            }
        }
    }
}
