// Stand-in for Spine's SkeletonGraphic: a UI graphic that shows a Spine skeleton. It keeps the
// skeleton's data and animation state, sets its starting animation at Start and advances the state's
// time each frame; nothing is drawn.
using Spine;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public string startingAnimation;
        public bool startingLoop;

        private SkeletonData _skeletonData;
        private Spine.AnimationState _state;

        public SkeletonData SkeletonData
        {
            get { return _skeletonData ?? (_skeletonData = new SkeletonData()); }
        }

        public Spine.AnimationState AnimationState
        {
            get { return _state ?? (_state = new Spine.AnimationState(SkeletonData)); }
        }

        protected override void Start()
        {
            base.Start();
            if (!string.IsNullOrEmpty(startingAnimation)) AnimationState.SetAnimation(0, startingAnimation, startingLoop);
        }

        private void Update()
        {
            if (_state != null) _state.Update(Time.deltaTime);
        }
    }
}
