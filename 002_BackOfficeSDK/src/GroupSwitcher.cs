/*
 * Toggles two Inspector-set lists of objects in opposite directions: Switch(true) activates
 * GroupActive and deactivates GroupDeactive, and Switch(false) does the reverse. Destroyed or
 * unassigned entries are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BackOfficeSDK
{
    class GroupSwitcher : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> _groupActive;

        [SerializeField]
        private List<GameObject> _groupDeactive;

        public List<GameObject> GroupActive {
            get { return _groupActive; }
            protected set { _groupActive = value; }
        }

        public List<GameObject> GroupDeactive {
            get { return _groupDeactive; }
            protected set { _groupDeactive = value; }
        }

        /// <summary>
        /// Reports the own active flag of the first live object in GroupActive only; an empty list
        /// or one holding only null entries gives false.
        /// </summary>
        public bool IsActive
        {
            get
            { 
                foreach (GameObject go in GroupActive)
                {
                    if (go) return go.activeSelf;
                }

                return false;
            }
        }

        public void Switch(bool flag)
        {
            foreach (GameObject go in GroupActive)
            {
                if (go) go.SetActive(flag);
            }

            foreach (GameObject go in GroupDeactive)
            {
                if (go) go.SetActive(!flag);
            }
        }
    }
}
