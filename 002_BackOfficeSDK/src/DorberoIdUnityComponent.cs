/*
 * Lazily creates one persistent MonoBehaviour on a GameObject named "DorberoId".
 * DontDestroyOnLoad gives the SDK a scene object that is not torn down when scenes load.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    internal class DorberoIdUnityComponent : MonoBehaviour
    {
        #region ---------- Static Fields ----------

        private static DorberoIdUnityComponent _instance;

        #endregion

        #region ---------- Properties ----------

        public static DorberoIdUnityComponent Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed component as null, so a
                // destroyed instance is replaced by a new GameObject on the next access.
                if (_instance == null)
                {
                    _instance = CreateUnityComponent();
                }
                return _instance;
            }
        }

        #endregion

        #region ---------- Private Methods ----------

        private static DorberoIdUnityComponent CreateUnityComponent()
        {
            var gameObject = new GameObject("DorberoId");
            DontDestroyOnLoad(gameObject);
            var component = gameObject.AddComponent<DorberoIdUnityComponent>();
            return component;
        }

        #endregion
    }
}
