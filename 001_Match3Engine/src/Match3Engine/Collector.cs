/*
 * Board substrate that rotates its art about the Z axis according to the owning slot's gravity
 * side, and holds at most one collectable item, which it collects when TryCollectTarget is called.
 */
using UnityEngine;

namespace Match3Engine
{
    public class Collector : Substrate
    {
        [SerializeField] private Transform _artTr;

        private ICollectableItem _collectableItem;

        public void Initialize()
        {
            // Transform.Rotate is relative, so each extra call would add the angle again.
            _artTr.Rotate(Vector3.forward*GetArtAngle());
        }

        public void OnChipInserted(ICollectableItem item)
        {
            _collectableItem = item;
        }

        public void OnChipRemoved()
        {
            _collectableItem = null;
        }

        private float GetArtAngle()
        {
            // Left gives 270, Right 90, Top 180, and any other side 0 degrees.
            switch (slot.gravitySide)
            {
                case Side.Left:
                    return 270.0f;
                case Side.Right:
                    return 90.0f;
                case Side.Top:
                    return 180.0f;
                default:
                    return 0.0f;
            }
        }

        public void TryCollectTarget()
        {
            if (_collectableItem!=null)
                _collectableItem.Collect();
        }
    }
}
