/*
 * XmlInclude lets XmlSerializer handle Butterfly where a ChipAbility is declared; Butterfly asks
 * the field assistant for a ButterflyAbility named "Butterfly" on the root chip.
 */
using Match3Engine;
using Match3Engine.Abilities;

namespace Match3Level
{
    [System.Xml.Serialization.XmlInclude(typeof(Butterfly))]
    public abstract class ChipAbility
    {
        public abstract void SetAbility(Chip root, FieldAssistant assistant);
    }
    public class Butterfly : ChipAbility
    {
        public override void SetAbility(Chip root, FieldAssistant assistant)
        {
            assistant.GetNewElement<ButterflyAbility>("Butterfly", root);
        }
    }
}
