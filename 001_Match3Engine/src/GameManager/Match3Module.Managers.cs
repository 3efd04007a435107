/*
 * The match-3 module's managers of the match-3 types: the one of each type (its level, start and
 * end) and the current type's, as GameController holds them.
 */
namespace GameManager
{
    public static partial class Match3Module
    {
        /// <summary>
        /// The managers of the match-3 types.
        /// </summary>
        public static ITypeManager Match3Manager
        {
            get { return MonoSingleton<GameController>.Instance.Match3ManagerGetter; }
        }

        /// <summary>
        /// The manager of the current match-3 type.
        /// </summary>
        public static IMatch3Manager CurrentMatch3Getter
        {
            get { return Match3Manager.GetCurrentMatch3Type(); }
        }
    }
}
