/*
 * Quest action that passes its serialized flag to the main camera controller's
 * DisableCameraConstraints. It completes inside Start by calling the base Finish directly.
 */
using UnityEngine;

namespace Assets.Scripts.Actions 
{
    public class DisableCameraConstraintsAction : ScActionBase
    {
        [SerializeField]
        private bool _value;

        public override void Start()
        {
            base.Start();
            DisableCameraConstraints();
            base.Finish();
        }

        private void DisableCameraConstraints()
        {
            CameraController camCon = GameController.Instance.GetMainCamera();
            camCon.DisableCameraConstraints(_value);
        }
    }
}
