/*
 * The coin reward for connecting a Dorbero ID account: the amount is the game settings' reward for
 * logging in with an account, shown on the dialog, and given once (the progress keeps that it was).
 */
using Assets.Scripts.Core;

public class DorberoIdRewardManager
{
    public string GetFormattedCoinsAmount()
    {
        return GetCoinsAmount().ToString();
    }

    public void AddRewardCoins()
    {
        MonoSingleton<StorageController>.Instance.Progress.WhaleConnectRewardReceived = true;
        MonoSingleton<GameController>.Instance.AddCoins(GetCoinsAmount(), false, false);
    }

    private int GetCoinsAmount()
    {
        return ResourceManager.GetGameSettings().facebook_login_reward_coins;
    }
}
