// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Lifecycle.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && !destroyed && attachedTo != null && attachedTo.activeInHierarchy; }
        }
    }
}
