/*
 * The start's load of the player's advertising: the ad units that the game server holds for him
 * (ServerAdsSettings, the server's advertising answer), asked once the game server is online (the
 * request goes with the player's session) and handed to the ads controller, in place of the local
 * settings' units that it started with. Load does not wait for the answer.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;

namespace Advertising.Network
{
    public class AdvertisingUserStatusLoader : IGameServerEventHandler
    {
        /// <summary>
        /// The server and the saves are those that the server's settings and their units read
        /// (Server.Instance, the ads history).
        /// </summary>
        public AdvertisingUserStatusLoader(Assets.Scripts.Server.Server server, StorageController storage)
        {
        }

        public void Load()
        {
            if (GameServer.Instance.IsOnline())
            {
                LoadUnits();
            }
            else
            {
                EventManager.Instance.AddHandler(this);
            }
        }

        public void ConnectionStatusChanged(bool isConnected)
        {
            if (isConnected)
            {
                EventManager.Instance.RemoveHandler(this);
                LoadUnits();
            }
        }

        public void OnCheckDataReceived(CheckData checkData)
        {
        }

        public void OnM3TournamentDataReceived(List<M3Tournaments.M3TournamentDTO> m3Tournaments)
        {
        }

        public void OnGameServerTimerUpdated()
        {
        }

        private void LoadUnits()
        {
            if (MonoSingleton<GameController>.HasInstance)
            {
                MonoSingleton<GameController>.Instance.Ads.LoadUnits(new ServerAdsSettings());
            }
        }
    }
}
