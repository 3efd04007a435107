/// <summary>
/// Ids for achievements which was copied from Cloud Save console
/// </summary>
public static class GPGSIds {
	/// <summary>
	/// These fields are const, so their values are compiled into every caller; changing an id means
	/// rebuilding the callers.
	/// </summary>
	public const string achievement_fruit_guru = "GPGS_ACHIEVEMENT_FRUIT_GURU_ID";
	/// <summary>
	/// The only leaderboard id in the class; all the other fields are achievements.
	/// </summary>
	public const string leaderboard_levels_leaderboard_how_many_match3_levels_completed = "GPGS_LEADERBOARD_LEVELS_ID";
	public const string achievement_tnt_barrel_destruction = "GPGS_ACHIEVEMENT_TNT_BARREL_DESTRUCTION_ID";
	public const string achievement_fruit_mix_blizzard = "GPGS_ACHIEVEMENT_FRUIT_MIX_BLIZZARD_ID";
	/// <summary>
	/// The yards achievements come in helper, guru and master ranks, spread through the list rather
	/// than grouped.
	/// </summary>
	public const string achievement_yards_guru = "GPGS_ACHIEVEMENT_YARDS_GURU_ID";
	public const string achievement_secret_of_power = "GPGS_ACHIEVEMENT_SECRET_OF_POWER_ID";
	public const string achievement_great_start = "GPGS_ACHIEVEMENT_GREAT_START_ID";
	public const string achievement_pumpkins_attack = "GPGS_ACHIEVEMENT_PUMPKINS_ATTACK_ID";
	public const string achievement_watermelon_blast = "GPGS_ACHIEVEMENT_WATERMELON_BLAST_ID";
	public const string achievement_hammer_effect = "GPGS_ACHIEVEMENT_HAMMER_EFFECT_ID";
	public const string achievement_yards_helper = "GPGS_ACHIEVEMENT_YARDS_HELPER_ID";
	public const string achievement_fruit_expert = "GPGS_ACHIEVEMENT_FRUIT_EXPERT_ID";
	/// <summary>
	/// The fruit achievements run through talent, expert, guru and master, also scattered, so new
	/// entries can go anywhere.
	/// </summary>
	public const string achievement_fruit_talent = "GPGS_ACHIEVEMENT_FRUIT_TALENT_ID";
	public const string achievement_yards_master = "GPGS_ACHIEVEMENT_YARDS_MASTER_ID";
	public const string achievement_fruit_master = "GPGS_ACHIEVEMENT_FRUIT_MASTER_ID";
	public const string achievement_archeologist = "GPGS_ACHIEVEMENT_ARCHEOLOGIST_ID";
}
