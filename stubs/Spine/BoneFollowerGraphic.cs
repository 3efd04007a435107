// Stand-in for Spine's BoneFollowerGraphic: names the bone of a skeleton graphic that its object
// follows (with no exported skeleton there are no bones to follow, so the object stays where it is).
using UnityEngine;

namespace Spine.Unity
{
    public class BoneFollowerGraphic : MonoBehaviour
    {
        public SkeletonGraphic skeletonGraphic;
        public string boneName;
    }
}
