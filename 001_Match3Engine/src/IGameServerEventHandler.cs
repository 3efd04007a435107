/*
 * Game server event hooks: check data, Match3 tournament data, timer updates and connection status
 * changes.
 */
using System.Collections.Generic;

public interface IGameServerEventHandler : IEventHandler
{
	void OnCheckDataReceived(CheckData checkData);

	void OnM3TournamentDataReceived(List<M3Tournaments.M3TournamentDTO> m3Tournaments);

	void OnGameServerTimerUpdated();

	void ConnectionStatusChanged(bool isConnected);
}
