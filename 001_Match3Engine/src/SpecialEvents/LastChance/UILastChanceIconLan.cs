/*
 * An event icon that opens the event directly in GardenScene. Elsewhere, an internet check must
 * pass first. Then a redirect dialog is shown that runs the base click from its callback.
 */
using SpecialEvents.Analytics;
using UnityEngine;

namespace SpecialEvents.LastChance
{
    public class UILastChanceIconLan : UISpecialEventIcon
    {
        public override void OnButtonClick()
        {
            if (!GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
            {
                // When offline, the click ends here after the no-connection dialog, and no
                // redirect dialog is shown.
                if (!CheckInternet("EventIcon")) return;
                var eventRedirect = new EventRedirectToScene(() => { base.OnButtonClick(); }, true);
                var message = Language.Get("Island.Event.Is.Not.Available.On.Scene", "Common");
                ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("RedirectToSceneDialog"
                    , (pcp) =>
                    {
                        // Runs when the redirect dialog closes and logs icon-close analytics.
                        EventManager.Instance.Call<IIslandAnalytics>(x => x.IslandEventIconClose());
                    },
                    eventRedirect, message);
            }
            else
            {
                base.OnButtonClick();
            }
        }

        private bool CheckInternet(string button_id)
        {
            // The player counts as offline if either the game server reports not online or Unity
            // reports no network reachability.
            if (!GameServer.Instance.IsOnline() || Application.internetReachability == NetworkReachability.NotReachable)
            {
                ManagerLocator.Get<IDialogManager>().GetDialog<IslandNoConnectionDialog>("IslandNoConnectionDialog").Open(null);
                EventManager.Instance.Call<IIslandAnalytics>(x => x.OnIslandInternetPopUp("UIRoot", button_id));
                return false;
            }
            return true;
        }

     
    }
}
