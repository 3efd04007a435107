/*
 * The level's set of chip colours: a random one of the colours that the board drops in.
 */
using Random = UnityEngine.Random;

namespace Match3Engine
{
    public static class ChipSet
    {
        public static int GetRandomLizardId()
        {
            var colors = GameManager.Match3Module.FieldManager.chipColors;
            return colors.Count > 0 ? colors[Random.Range(0, colors.Count)] : 0;
        }
    }
}
