/*
 * The analytics of the level in play (CollectLevelLogic.AnalyticsCollector): what happens to the
 * level (moves bought when they ran out, the lizard brought back, a booster used, the level given up) is handed on
 * to the level's analytics handlers (IMatch3LevelAnalyticsHandler) through the EventManager.
 */
namespace Match3Engine
{
    public class LevelAnalyticsCollector
    {
        public void OnTurnsRefill(GameSettings.DealForFail deal, bool fueMode)
        {
            EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnTurnsRefill(deal));
        }

        public void OnReturnLizard(int price)
        {
            EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnLizardReturn(price));
        }

        public void OnUseBooster(BoosterType type)
        {
            EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnUseBooster(type));
        }

        public void OnLevelFail()
        {
            EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnLevelFail());
        }
    }
}
