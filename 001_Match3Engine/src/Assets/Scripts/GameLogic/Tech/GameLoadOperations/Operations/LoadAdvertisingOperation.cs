/*
 * Starts loading the user's advertising status through the server and storage controllers, then
 * completes at once, so loading never waits for anything Load leaves running.
 */
using Advertising;
using Advertising.Network;
using Assets.Scripts.Core;
using Assets.Scripts.Server;

namespace Assets.Scripts.GameLogic.Tech.GameLoadOperations.Operations {
    public class LoadAdvertisingOperation : GameLoadOperation {
        public override void Do() {
            AdvertisingUserStatusLoader advertisingUserStatusLoader = new AdvertisingUserStatusLoader(MonoSingleton<Server.Server>.Instance, MonoSingleton<StorageController>.Instance);
            
            advertisingUserStatusLoader.Load();
            CompleteOperation();
        }
    }
}
