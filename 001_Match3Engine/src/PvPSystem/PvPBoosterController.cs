/*
 * The player's boosters in a PvP battle: those of the player's saves, through GameController.
 */
namespace PvPSystem
{
    public class PvPBoosterController : IBoosterController
    {
        public void Add(BoosterType booster, int amount)
        {
            MonoSingleton<GameController>.Instance.AddBooster(booster, amount);
        }

        /// <summary>
        /// Spends one booster per UseBooster call, amount times over, so a zero or negative amount
        /// spends nothing.
        /// </summary>
        public void Use(BoosterType booster, int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                MonoSingleton<GameController>.Instance.UseBooster(booster);
            }
        }

        /// <summary>
        /// Removing is the same as using: each unit goes through UseBooster.
        /// </summary>
        public void Remove(BoosterType booster, int amount)
        {
            Use(booster, amount);
        }

        /// <summary>
        /// No count is kept here; each call reads GameController's.
        /// </summary>
        public int Count(BoosterType booster)
        {
            return MonoSingleton<GameController>.Instance.GetBoosterCount(booster);
        }
    }
}
