/*
 * Passes when the default match-3 level is at least the number in the condition value. Unparsable
 * text counts as 0.
 */
using Match3Engine;

[System.Serializable]
public class RouletteItemMatch3Condition : RouletteItemCondition
{
    protected override bool CheckCondition()
    {
        var m3C = 0;
        int.TryParse(_conditionValue, out m3C);
        return GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() >=
               m3C;
    }
}
