/*
 * An FUEItem subtype listed under the FUE node group; it adds no members.
 */
using Assets.Scripts.Cutscene;

namespace Match3Engine.FUE
{
    [NodeGroup("FUE")]
    public class FUESettingsItem : FUEItem
    {
    }
}
