/*
 * Relays four packet types, 4/6 through 4/9, to the manager connection. Each handler passes the
 * received packet straight to Program.ManagerClient without reading it, so its layout must be what
 * the manager expects. ManagerClient stays null until a connection names itself FilterManager, and
 * a send before that throws.
 */
using FilterAPI.Networking;
using FilterCentral.LocalNetworking;

namespace FilterCentral.LocalHandlers
{
    internal class Local4Handle
    {
        [LocalPacketHandler(4, 6)]
        public static void HandleDisconnectAll(LocalClient ClientSocket, Packet ClientPacket)
        {
            Program.ManagerClient.SendPacket(ClientPacket);
        }

        [LocalPacketHandler(4, 7)]
        public static void HandleDisconnectPlayer(LocalClient ClientSocket, Packet ClientPacket)
        {
            Program.ManagerClient.SendPacket(ClientPacket);
        }

        [LocalPacketHandler(4, 8)]
        public static void HandleMessageAll(LocalClient ClientSocket, Packet ClientPacket)
        {
            Program.ManagerClient.SendPacket(ClientPacket);
        }

        [LocalPacketHandler(4, 9)]
        public static void HandleMessagePlayer(LocalClient ClientSocket, Packet ClientPacket)
        {
            Program.ManagerClient.SendPacket(ClientPacket);
        }
    }
}
