/*
 * Grass laid under a slot's chip, one of the level's goals (SessionAssistant.TaskId.GRASS): a blast
 * on its slot takes one of its levels, and the last takes it off the board and counts it.
 */
namespace Match3Engine
{
    public class Grass : Substrate
    {
        public int level = 1;

        protected virtual void Awake()
        {
            Id = (int)SessionAssistant.TaskId.GRASS;
        }

        public override string MechSetName
        {
            get { return Constants.GRASS; }
        }

        public override bool OnExplode()
        {
            level--;
            if (level > 0)
            {
                return true;
            }
            if (SessionAssistant.logic != null)
            {
                SessionAssistant.logic.Collect(new CollectItemData { id = Id, mechSettingsName = MechSetName, item = transform, bornPos = transform.position });
            }
            ParentRemove();
            Destroy(gameObject);
            return true;
        }
    }
}
