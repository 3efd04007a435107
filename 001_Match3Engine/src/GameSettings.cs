/*
 * Central tuning asset for hearts, boosters, rewards, seasonal skins and feature switches. Callers
 * read most values directly from its fields, and booster prices and levels come from linear
 * lookups by type in boosterSettings. Two values can be overridden at runtime. BoostMaxHeart adds
 * a bonus to the saved heart cap, and SetFailMoves swaps in another fail-deal asset. Both
 * overrides live in NonSerialized fields, so they are never written to the asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSettings : ScriptableObject
{
    #region Structs

    /// <summary>
    /// One entry per booster type, and the lookups below use the first entry whose type matches.
    /// </summary>
    [Serializable]
    public struct BoosterSettings
    {
        public BoosterType type;
        public int coins;
        public int minMatch3Level;
        public bool autoReward;
    }

    [Serializable]
    public struct DealForFail
    {
        public int PackageIndex;
        public int BombsCount;
        public int DynamiteCount;
        public int WarheadsCount;
        public int LightningCount;
        public int HammerCount;
        public int price;
        public float time;
        public int moves;
    }

    /// <summary>
    /// GetSpeedUpPrice returns the first entry whose timeLeft threshold is met, so the entries must
    /// be ordered from the largest threshold to the smallest.
    /// </summary>
    [Serializable]
    public struct SpeedUpPrice
    {
        public int timeLeft;
        public int priceValue;
    }

    #endregion

    public int oneHeartPrice;

    public int BuyQuestPrice;
    public int heartRecoveryTime;
    public int maxHeartRecoveryTime;

    public int inviteFriendsMinLevel;
    public int levels_between_invite_friends;
    public int max_display_attempts_invite_friends;
    public int facebook_login_reward_coins;
    public int facebook_reminder_button_lifetime;
    public int follow_us_reward_value;
    // count of rewards coins for N days when reward starts repeating.
    public int[] rewardDays;
    public BoosterSettings[] boosterSettings;
    public int boosterRewardAmount;

#pragma warning disable 649 // variable declared but not used
    [UnityEngine.SerializeField]
    int _maxHearts;

    /// <summary>
    /// Never written to the asset, so only BoostMaxHeart sets it.
    /// </summary>
    [NonSerialized]
    int _boostMaxHearts;
#pragma warning restore 649

    /// <summary>
    /// With _maxHearts at 5 and a boost of 2, the result is 7.
    /// </summary>
    public int maxHearts { get { return _maxHearts + _boostMaxHearts; } }

#pragma warning disable 649 // variable declared but not used
    [UnityEngine.SerializeField]
    FailMovesSO failDeals = null;
#pragma warning restore 649

    [NonSerialized]
    FailMovesSO defaultFailMoves = null;
    /// <summary>
    /// A fail-moves asset passed to SetFailMoves takes priority, and until one is passed the
    /// serialized failDeals is used.
    /// </summary>
    public FailMovesSO FailMoveSO { get { return defaultFailMoves ?? failDeals; } }

    public int lostLizardDealPrice;
    public SpeedUpPrice[] speedUpPrices;

    public string BundlesPostfixSD;
    public string BundlesPostfixHD;

    public int magicBoxMinLevel;

#pragma warning disable 649 // variable declared but not used
    [UnityEngine.SerializeField]
    List<string> _progressFixes = null;
    public IEnumerable<string> GetProgressFixes()
    {
        return _progressFixes;
    }

    [SerializeField]
    List<string> _persistantProgressFixes = null;
    public IEnumerable<string> GetPersistantProgressFixes()
    {
        return _persistantProgressFixes;
    }

    [SerializeField]
    int _keysOnStart = 0;
#pragma warning restore 649

    public bool activateLocalBonusSystem;
    public bool activatePassSystem;
    public bool activateAnimalsSystem;

    /// <summary>
    /// The Range attribute limits only the inspector slider, so a value set from code is not
    /// clamped to 0–100.
    /// </summary>
    [UnityEngine.Tooltip("Вероятность взаимодействия с окружающей средой(билдинги)")]
    [UnityEngine.Range(0, 100)]
    [UnityEngine.Header("Environment Interaction")]
    public int perForInteract;
    [UnityEngine.Tooltip("Время(в сек) после которого можно будет взаимодействовать со следующим объектом окружающей среды")]
    [UnityEngine.Range(0, 100)]
    public int interactTimeStep;

    [UnityEngine.Header("Actual Build Versions Android/IOS")]
    public int actualAndroidVersion;
    public int actualIOSVersion;
    public int rewardForUpdateGame;
    public bool getRewardForUpdate;

    [UnityEngine.Header("Drag Threeshold")]
    public int sceneDragThreshold;
    public int match3DragThreshold;
    public int minSupportedVersion;

    #region Tematic Skins

    [Serializable]
    public struct TematicGameSkin
    {
        public string skinName;
        public int StartSkinDay;
        public int StartSkinMonth;
        public int TematicGameSkinDuration;
    }

    public List<TematicGameSkin> TematicGameSkins = new List<TematicGameSkin>();

    #endregion

    [UnityEngine.Header("Fue settings")]
    public string frendiesShowCondition = "Event1Q16";
    public int minMatch3LForDailyBonus = 11;

    public int KeysOnStart { get { return _keysOnStart; } }

    /// <summary>
    /// Returns the first skin whose window contains the current time, or an empty string if no skin
    /// matches. Each window starts at midnight local time on the skin's day and month of the
    /// current year, and TematicGameSkinDuration is added in the same units that DateTimeUtils
    /// returns.
    /// </summary>
    public string GetCurrentTematicSkinName()
	{
        if (TematicGameSkins.Count == 0)
            return string.Empty;

        foreach(TematicGameSkin skin in TematicGameSkins)
        {
            // A month or day of 0 would make the DateTime constructor throw, so such entries are
            // skipped instead of being treated as dates.
            if (skin.StartSkinMonth == 0 || skin.StartSkinDay == 0)
                continue;

            int startTime = DateTimeUtils.DateTimeToUnixTime(new DateTime(DateTime.Now.Year, skin.StartSkinMonth, skin.StartSkinDay));
            int timeNow = DateTimeUtils.GetCurrentTime();

            if (startTime <= timeNow && startTime + skin.TematicGameSkinDuration >= timeNow)
                return skin.skinName;
        }

        return string.Empty;
	}

	public int GetBoosterPrice(BoosterType type)
    {
        for (int i = 0; i < boosterSettings.Length; i++)
        {
            if (boosterSettings[i].type == type)
                return boosterSettings[i].coins;
        }
        // A booster type that has no entry is priced at 9999 coins.
        return 9999;
    }

    public int GetBoosterMinMatch3Level(BoosterType type)
    {
        for (int i = 0; i < boosterSettings.Length; i++)
        {
            if (boosterSettings[i].type == type)
                return boosterSettings[i].minMatch3Level;
        }

        // A booster type that has no entry is treated as available from level 0.
        return 0;
    }

    /// <summary>
    /// Matches only an autoReward booster whose minimum level equals currentLevel exactly, so the
    /// unlock is reported on that one level.
    /// </summary>
    public bool IsNewBoosterUnlocked(int currentLevel, out BoosterType type)
    {
        for (int i = 0; i < boosterSettings.Length; i++)
        {
            if (boosterSettings[i].autoReward && boosterSettings[i].minMatch3Level == currentLevel)
            {
                type = boosterSettings[i].type;
                return true;
            }
        }

        // Assigned only because an out parameter must be set, and callers should read it only when
        // the method returns true.
        type = BoosterType.MixAndDouble;
        return false;
    }

    public int GetSpeedUpPrice(int timeLeft)
    {
        for (int i=0; i < speedUpPrices.Length; i++)
        {
            // Example: with entries {3600, 50} and {600, 20}, a timeLeft of 1000 fails the first
            // threshold and matches the second, giving 20.
            if (timeLeft >= speedUpPrices[i].timeLeft)
            {
                return speedUpPrices[i].priceValue;
            }
        }
        // Returned when timeLeft is below every threshold or the array is empty.
        return 0;
    }

    public void BoostMaxHeart(int count)
    {
        // Replaces any earlier boost instead of adding to it, so passing 0 removes the boost.
        _boostMaxHearts = count;
    }

    public void SetFailMoves(FailMovesSO failData)
    {
        defaultFailMoves = failData;
    }
}
