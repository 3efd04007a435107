/*
 * The PvP tournament's battle: the socket server (a connected WServer) that the battle's moves are sent on.
 */
namespace PvPSystem
{
    public class TournamentPvP
    {
        public ISocketServer CurrentSocketServer { get; private set; }

        public TournamentPvP(ISocketServer socketServer)
        {
            CurrentSocketServer = socketServer;
        }
    }
}
