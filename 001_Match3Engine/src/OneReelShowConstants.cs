/*
 * Holds string keys for the one-reel show: names of flying-animation setting sets, animation names
 * and sound names. Each value is a lookup key, so it must match the name it refers to character
 * for character. Because the members are const, they can be used in switch cases and attribute
 * arguments.
 */
using UnityEngine;

public class OneReelShowConstants
{
    /// <summary>
    /// There is one flying-settings key per reward type, plus three jackpot coin variants: plain,
    /// guaranteed and win.
    /// </summary>
    public const string ORS_COINS_FLYING_SETTINGS = "ORSCoinsAnimSet";
    public const string ORS_BOOSTERS_FLYING_SETTINGS = "ORSBoostersAnimSet";
    public const string ORS_LIVES_FLYING_SETTINGS = "ORSLivesAnimSet";
    public const string ORS_CHESTKEY_FLYING_SETTINGS = "ORSChestKeyAnimSet";
    public const string ORS_JACKPOT_COINS_FLYING_SETTINGS = "ORSJackpotCoinsAnimSet";
    public const string ORS_GUARANTEED_JACKPOT_COINS_FLYING_SETTINGS = "ORSGuaranteedJackpotCoinsAnimSet";
    public const string ORS_JACKPOT_WIN_COINS_FLYING_SETTINGS = "ORSJackpotWinCoinsAnimSet";
    public const string ORS_CHEST_WIN_FLYING_SETTINGS = "ORSChestWinAnimSet";
    
    /// <summary>
    /// These are an action animation and an idle animation.
    /// </summary>
    public const string ALICE_ANIMATION_NAME = "jackpot_action";
    public const string ALICE_ANIMATION_IDLE_NAME = "jackpot_idle";

    /// <summary>
    /// Opening the chest uses three animations, parts 1 to 3.
    /// </summary>
    public const string OPEN_CHEST1_ANIMATION_NAME = "OpenChestAnimPt1";
    public const string OPEN_CHEST2_ANIMATION_NAME = "OpenChestAnimPt2";
    public const string OPEN_CHEST3_ANIMATION_NAME = "OpenChestAnimPt3";

    public const string REWARD_WIN_ANIMATION_NAME = "RewardAnim";

    public const string CHESTBOX_OPEN_SOUND_NAME = "chestbox_open";
    public const string CHESTBOX_SHAKE_SOUND_NAME = "chestbox_shake";
    /// <summary>
    /// The arm, life and spin sound names are spelled with "slotemachine", while the other slot
    /// machine sounds use "slotmachine".
    /// </summary>
    public const string SLOTMACHINE_ARM_SOUND_NAME = "slotemachine_arm";
    public const string SLOTMACHINE_LIFE_SOUND_NAME = "slotemachine_life";
    public const string SLOTMACHINE_SPIN_SOUND_NAME = "slotemachine_spin";
    public const string SLOTMACHINE_BOOSTER_SOUND_NAME = "slotmachine_booster";
    public const string SLOTMACHINE_COIN_SOUND_NAME = "slotmachine_coin";
    public const string SLOTMACHINE_JACKPOT_SOUND_NAME = "slotmachine_jackpot";
    public const string SLOTMACHINE_PULSE_SOUND_NAME = "slotmachine_pulse";
    public const string SLOTMACHINE_STARS_SOUND_NAME = "slotmachine_stars";
    public const string SLOTMACHINE_KEY_SOUND_NAME = "slotmachine_key";
    public const string FIREWORK_EXP_SOUND_NAME = "firework_exp";
    public const string FIREWORK_FLY_SOUND_NAME = "firework_fly";
}
