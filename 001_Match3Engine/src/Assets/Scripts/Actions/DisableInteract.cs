/*
 * Quest action that turns the BoxCollider on or off on the first object found with a tag, using
 * objectName as that tag. IsEnable chooses the direction. Start applies the change and finishes at
 * once. ForceFinish applies the same change, so skipping the quest still leaves the collider in
 * the state that was asked for.
 */
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions 
{
    public class DisableInteract : ScActionBase
    {
        public string objectName = "Alice";
        public override void Start()
        {
            base.Start();

            if (IsEnable)
            {
                EnableColider();
            }
            else
            {
                DisableColider();
            }

            Finish();
        }

        public override void ForceFinish()
        {
            if (IsEnable)
            {
                EnableColider();
            }
            else
            {
                DisableColider();
            }
            base.ForceFinish();
        }

        public override void Finish()
        {
            base.Finish();
        }

        private void DisableColider()
        {
            // A missing tagged object is skipped without error. The enabled check leaves an
            // already disabled collider untouched.
            GameObject InteractionObject = GameObject.FindGameObjectWithTag(objectName); 
            if (InteractionObject != null)
            {
                Debug.Log(InteractionObject.gameObject.name);
                BoxCollider colider = InteractionObject.GetComponent<BoxCollider>();
                if (colider.enabled)
                {
                    colider.enabled = false;
                }
            }
        }

        private void EnableColider()
        {
            GameObject InteractionObject = GameObject.FindGameObjectWithTag(objectName);
            if (InteractionObject != null)
            {
                BoxCollider colider = InteractionObject.GetComponent<BoxCollider>();
                if (!colider.enabled)
                {
                    colider.enabled = true;
                }
            }
        }
        /// <summary>
        /// True turns the collider on and false turns it off. The default is on.
        /// </summary>
        public bool IsEnable = true;
    }
}
