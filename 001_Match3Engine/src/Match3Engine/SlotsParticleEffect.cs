/*
 * A blast's particle effect laid over the slots round a piece: each part (SlotEffect) stands at an
 * offset from the piece's slot, and TurnOffChilds hides the parts that fall where the board has no
 * slot.
 */
namespace Match3Engine
{
    public class SlotsParticleEffect : ParticleEffectBase
    {
        public SlotEffect[] slotEffects = new SlotEffect[0];

        public void TurnOffChilds(Slot slot)
        {
            foreach (SlotEffect slotEffect in slotEffects)
            {
                bool hasSlot = slot != null && FieldAssistant.Instance.GetSlot(slot.x + slotEffect.OffsetX, slot.y + slotEffect.OffsetY) != null;
                foreach (UnityEngine.GameObject part in slotEffect.GameObjects)
                {
                    part.SetActive(hasSlot);
                }
            }
        }
    }
}
