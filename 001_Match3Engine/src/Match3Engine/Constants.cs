/*
 * Shared constants for the engine: element and ability identifiers, animation state names, sound
 * and effect names, sorting layers, sizes and tuning numbers. Lookups match these values as exact,
 * case-sensitive strings, so the value matters and the constant's name does not.
 */
using UnityEngine;

namespace Match3Engine
{
  public static class Constants
  {
    /// <summary>
    /// White with zero alpha, so fading towards it changes only transparency. Color is a struct and
    /// cannot be const, which is why this is a static field.
    /// </summary>
    public static Color TRANSPARENT_COLOR = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Element identifiers. Several values differ from their constant names, for example JAM is
    /// "Juice", POPCORN_BAG is "PopcornBox" and BOMB is "Bomb_R", so always compare against the
    /// value.
    /// </summary>
    public const string EMPTY_SLOT = "SlotEmpty";
    public const string FIELD_BORDER = "FieldBorder";
    public const string EMPTY = "Empty";
    public const string BERRY = "Berry";
    public const string BERRYWS = "BerryWS";
    public const string BOMB = "Bomb_R";
    public const string BOMB_ROCKET = "Bomb_Rocket";
    public const string RAINBOW = "Rainbow";
    public const string ROCKET = "Rocket";
    public const string COLOR_BLOCK = "ColorBlock";
    public const string STONE = "Stone";
    public const string BOTTLE = "Bottle";
    public const string FRUITBOX = "FruitBox";
    public const string GARDENBOX = "GardenBox";
    public const string GROUND = "Ground";
    public const string JAM = "Juice";
    public const string ADD_MOVE = "Cap"; // Cap, like a cap of a pen... jam pen ink pen cap
    public const string UMBRELLA = "Umbrella";
    public const string CELLPHONE = "Cellphone";
    public const string NUT = "Nut";
    public const string SHOVEL = "Shovel";
    public const string LIZARD = "Lizard";
    public const string TURTLE = "Turtle";
    public const string COLOR_BOTTLE = "ColorBottle";
    public const string ANIMAL = "Animal";
    public const string ANIMAL_TARGET = "AnimalTarget";
    public const string ALARM_CLOCK = "AlarmClock";
    public const string POPCORN = "Popcorn";
    public const string POPCORN_BAG = "PopcornBox";
    public const string ICEBERG = "Iceberg";
    public const string CANDLE = "Candle";
    public const string COFFEE_TRAY = "CoffeeTray";
    public const string TOASTER = "Toaster";
    public const string BOAT = "Boat";
    public const string MOSS = "Moss";
    public const string STATUE = "Statue";
    public const string CRAIGs_CHEST = "CraigsChest";
    public const string CRAIGs_CHEST_ITEM = "CraigsChestItem";
    public const string GRASS_SPAWNER = "GrassSpawner";
    public const string ROCKET_BOX = "RocketBox";
	public const string DIGGER_ELEMENT = "DiggerElement";
    public const string HALLOWEEN_ELEMENT = "HalloweenElement";
    /// <summary>
    /// Ability identifiers. Most are plain words, but LOCK_ABILITY carries the suffix
    /// "LockAbility", so do not derive these strings from a pattern.
    /// </summary>
    public const string WATER_ABILITY = "Water";
    public const string BLOCK_ABILITY = "Block";
    public const string ICE_ABILITY = "Ice";
    public const string LOCK_ABILITY = "LockAbility";
    public const string BUTTERFLY_ABILITY = "Butterfly";
    public const string SOIL_ABILITY = "Soil";
    public const string YOGURT_ABILITY = "Yogurt";
    public const string SNAIL_ABILITY = "Snail";
    public const string LIFEBUOY_ABILITY = "Lifebuoy";
    public const string WALL = "Wall";
    public const string GRASS = "Grass";
    public const string COLLECTOR = "Collector";
    public const string TRANSPORTER = "Transporter";
    public const string LIZARD_HOLE = "LizardHole";
    public const string PORTAL = "Portal";
    public const string ANIMAL_ROAD = "AnimalRoad";

    //animation states
    public const string CHIP_APPEAR_ANIM        = "Appear";
    /// <summary>
    /// CHIP_DESTROY_ANIM shares the value "Destroy" with several ground constants below, so one
    /// state name serves different objects.
    /// </summary>
    public const string CHIP_DESTROY_ANIM       = "Destroy";
    public const string CHIP_IDLE_ANIM          = "Idle";
    public const string CHIP_FALL_ANIM          = "Fall";
    public const string CHIP_FADEIN_ANIM        = "FadeIn";
    public const string CHIP_FADEOUT_ANIM       = "FadeOut";
    public const string CHIP_BUMPDOWN_ANIM      = "BumpDown";
    public const string CHIP_HINT_ANIM          = "Hint";
    public const string CHIP_LOCKED_ANIM        = "Locked";
    public const string CHIP_DEFEAT_ANIM        = "Defeat";
    public const string CHIP_PORTALIN_ANIM      = "PortalIn";
    public const string CHIP_PORTALOUT_ANIM     = "PortalOut";
    /// <summary>
    /// CHIP_TAP_ANIM's value is "ChipTapSquash", not "Tap".
    /// </summary>
    public const string CHIP_TAP_ANIM           = "ChipTapSquash";
    public const string CHIP_BUMPRIGHT_ANIM     = "BumpRight";
    public const string CHIP_BUMPLEFT_ANIM      = "BumpLeft";
    /// <summary>
    /// Match-fail names are one per swap direction, and the match names come in horizontal and
    /// vertical pairs with _T and _D variants.
    /// </summary>
    public const string CHIP_MATCH_FAIL_DOWN    = "ChipMatchFailDown";
    public const string CHIP_MATCH_FAIL_UP      = "ChipMatchFailUp";
    public const string CHIP_MATCH_FAIL_LEFT    = "ChipMatchFailLeft";
    public const string CHIP_MATCH_FAIL_RIGHT   = "ChipMatchFailRight";
    public const string CHIP_MATCH_HORIZONTAL_T = "ChipMatchHorizontal_T";
    public const string CHIP_MATCH_VERTICAL_T   = "ChipMatchVertical_T";
    public const string CHIP_MATCH_HORIZONTAL_D = "ChipMatchHorizontal_D";
    public const string CHIP_MATCH_VERTICAL_D   = "ChipMatchVertical_D";
    /// <summary>
    /// Collapse state names come in four orientations: TD, LR, 45 and 315.
    /// </summary>
    public const string CHIP_COLLAPSE_TD        = "ToBuster_TD";
    public const string CHIP_COLLAPSE_LR        = "ToBuster_LR";
    public const string CHIP_COLLAPSE_45        = "ToBuster_45";
    public const string CHIP_COLLAPSE_315       = "ToBuster_315";

    //Animation state for ground
    public const string BLOCK_DESTROY_ANIM = "Destroy";
    public const string BOTTLE_DAMAGE_ANIM = "Damage";
    public const string STONE_DESTROY_ANIM = "Destroy";
    public const string HONEY_DESTROY_ANIM = "Destroy";
    public const string COLOR_BOX_DESTROY_ANIM = "Destroy";
    public const string COLOR_BOX_DAMAGE_ANIM = "Damage";
    public const string GRASS_DESTROY_ANIM = "Destroy";
    /// <summary>
    /// The snail state names keep the "Snail" prefix, and SNAIL_SHOW_ANIM's value is "SnailUnhide".
    /// </summary>
    public const string SNAIL_IDLE_ANIM = "SnailIdle";
    public const string SNAIL_TREMOR_ANIM = "SnailTremor";
    public const string SNAIL_MOVE_ANIM = "SnailMove";
    public const string SNAIL_HIDE_ANIM = "SnailHide";
    public const string SNAIL_SHOW_ANIM = "SnailUnhide";
    public const string BOMB_R0_DESTROY_ANIM = "Destroy_Bomb_R0";
    public const string UMBRELLA_OPEN_ANIM = "Umbrella_Rotation";
    public const string COFFEE_TRAY_DESTROY_ANIM = "CoffeeTrayDestroy";
    public const string MOSS_DESTROY_ANIM = "MossDestroy";
    public const string MOSS_LEVEL_UP_ANIM = "MossLevelUp";
    public const string MOSS_LEVEL_DOWN_ANIM = "MossLevelDown";
    /// <summary>
    /// These values are lowercase direction words, unlike the other state names; the constant names
    /// are used as they stand.
    /// </summary>
    public const string RAINBOWS_MIX_RIGTH_ANIM = "right";
    public const string RAINBOWS_MIX_LEFT_ANIM = "left";
    public const string RAINBOWS_MIX_UP_ANIM = "up";
    public const string RAINBOWS_MIX_DOWN_ANIM = "down";
    public const string COLOR_BOTTLE_CRUSH_ANIM = "ColorBottleCrush";
    public const string POPCORN_BAG_CRUSH_ANIM = "PopcornboxCrush";
    public const string DESTROY_ANIM = "DestroyAnim";
    public const string SLOT_SHOW_ANIM = "SlotShowAnim";
    public const string SLOT_HIDE_ANIM = "SlotHideAnim";
    public const string FIELD_BORDER_SHOW_ANIM = "ShowBorderAnim";
    public const string FIELD_BORDER_HIDE_ANIM = "HideBorderAnim";

    /// <summary>
    /// Sound names. Several values do not follow from their constant names, for example
    /// KEY_ADD_SOUND is "GetCoin", TILE_APPEAR_SOUND is "tile_fruit_fall" and
    /// TRANSPORTER_MOVE_SOUND is "TransporteMove", so keep each value exactly as written.
    /// </summary>
    public const string COINS_ADD_SOUND = "CoinsAdd";
    public const string COIN_ADD_SOUND = "CoinAdd";
    public const string KEY_ADD_SOUND = "GetCoin";
    public const string KEY_ADD_SOUND_2 = "GetCoin2";
    public const string MATCH_FLY = "MatchFly";
    public const string RAINBOW_COLLECT_TILES_SOUND = "CollectTiles";
    public const string RAINBOW_COLLECT_ENERGY_SOUND = "CollectEnergy";
    public const string TRANSPORTER_MOVE_SOUND = "TransporteMove";
    public const string BROOM_USE_SOUND = "BroomUse";
    public const string YOU_WIN_SOUND = "YouWin";
    public const string YOU_LOSE_SOUND = "YouLose";
    public const string SWAP_FAILED_SOUND = "SwapFailed";
    public const string SWAP_SUCCESS_SOUND = "SwapSuccess";
    public const string TILE_FALL_SOUND = "Tilefall";
    public const string TILE_APPEAR_SOUND = "tile_fruit_fall";
    public const string SHUFFLE_SOUND = "Shuffle";
    public const string STEPS_OVER_SOUND = "StepsOver";
    public const string LEVEL_COMPLETE_SOUND = "LevelComplete";
    public const string TILES_COLLECTED = "TilesCollected";
    public const string TILE_TAP_SOUND = "TileTap";
    public const string CANT_MOVE_SOUND = "CantMove";
    public const string AMAZING_SOUND = "amazing_pop";

    /// <summary>
    /// Effect names. SWAP_CHIP_EFFECT's value is "MatchEffect".
    /// </summary>
    public const string SWAP_CHIP_EFFECT = "MatchEffect";
    public const string POKE_CHIP_EFFECT = "PokeEffect";
    public const string TAP_EFFECT = "TapEffect";
    public const string CRUSH_EFFECT = "CrushEffect";
    public const string MOSS_DESTROY_EFFECT = "MossDestroyEffect";
    public const string MOSS_LEVEL_UP_EFFECT = "MossLevelUpEffect";
    public const string MOSS_LEVEL_DOWN_EFFECT = "MossLevelDownEffect";
    public const string MIX_RAINBOWS_EFFECT = "MixRainbowsEffect";

    //SortingLayers
    public const string DEFAULT_RENDER_LAYER = "Default";
    /// <summary>
    /// "Particles" is also the value of SWAP_BOOSTER_SORTING_LAYER, so both refer to the same layer
    /// name.
    /// </summary>
    public const string PARTICLES_RENDER_LAYER = "Particles";

    /// <summary>
    /// Bomb rockets sort at 30, above the default order of 20; the swap booster uses 200.
    /// </summary>
    public const int DEFAULT_RENDER_LAYER_ORDER = 20;
    public const int DEFAULT_BOMB_ROCKET_ORDER = 30;


    //Size
    public const float SLOT_DISTANCE = 0.855f;
    public const float SLOT_IMG_REF_SIZE = 135f;
    /// <summary>
    /// Berry ids go up to 5.
    /// </summary>
    public const int BERRY_MAX_ID = 5;

    /// <summary>
    /// The barrel radius of 3 sits below the maximum bomb radius of 4; at most 5 bombs chain.
    /// </summary>
    public const int BOMB_BARREL_RADIUS = 3;
    public const int BOMB_MAX_RADIUS = 4;
    public const int BOMBS_MAX_CHAIN = 5;

    /// <summary>
    /// Fruit box and garden box use the same numbers: 5 chip changes and 3 levels.
    /// </summary>
    public const int FRUITBOX_CHIP_CHANGE_COUNT = 5;
    public const int FRUITBOX_MAX_LEVEL = 3;

    public const int GARDENBOX_CHIP_CHANGE_COUNT = 5;
    public const int GARDENBOX_MAX_LEVEL = 3;

    public const float WAIT_BOMB_APPEAR_EFFECT = 0.6f;

    //ColorBottle
    public const int OUT_OF_RANGE_COLOR = -1;
    public const float COLOR_BOTTLE_FILLING_SPEED = 10.0f;
    public const float COLOR_BOTTLE_UNFILLING_SPEED = 40.0f;

    //SWAP BOOSTER
    public const string SWAP_BOOSTER_SORTING_LAYER = "Particles";
    public const int SWAP_BOOSTER_SORTING_ORDER = 200;

    //Tools & settings
    public const string SKILL_SETTINGS = "SkillSettings";

    //speeds
    public const float SWAP_DURATION = 0.2f;

    //energies's weights
    public const float MIX_BOMB_ENERGY_COEF = 1.4f;
    public const float MIX_SAME_BOMB_ENERGY_COEF = 1.6f;
    public const float BOMBS_CHAIN_ENERGY_COEF = 1.2f;

    //Coins
    public const int COINS_FOR_RAINBOW = 4;
    /// <summary>
    /// Sits under the Coins heading but is a float weight for slot highlighting, not a coin count.
    /// </summary>
    public const float SLOT_HIGHLIGHT_POWER = 0.7f;
  }
}
