/*
 * Relays each 3/3 packet to the manager connection, which must have named itself through 2/1 first
 * or the call throws.
 */
using FilterAPI.Networking;
using FilterCentral.LocalNetworking;

namespace FilterCentral.LocalHandlers
{
    internal class Local3Handle
    {
        [LocalPacketHandler(3, 3)]
        public static void HandleTransferKey(LocalClient ClientSocket, Packet ClientPacket)
        {
            Program.ManagerClient.SendPacket(ClientPacket);
        }
    }
}
