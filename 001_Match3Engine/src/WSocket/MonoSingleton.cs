/*
 * Keeps one persistent GameObject that relays application focus changes through OnFocus.
 * GetInstance creates it on first use; AddComponent runs Awake at once, which stores the instance
 * and marks it DontDestroyOnLoad. Any later copy destroys itself in Awake. The flag passed on is
 * Unity's focus state, which is true when the app gains focus.
 */
using System;
using UnityEngine;

namespace WSocket {
    public class MonoSingleton : MonoBehaviour {
        private static MonoSingleton instance;

        public event Action<bool> OnFocus;

        public static MonoSingleton GetInstance() {
            if (instance == null) {
                var obj = new GameObject("Referrals.MonoSingleton");
                instance = obj.AddComponent<MonoSingleton>();
            }

            return instance;
        }

        private void Awake() {
            if (instance == null) {
                instance = this;
                DontDestroyOnLoad(gameObject);
            } else {
                Destroy(gameObject);
                Debug.Log("[Referrals.MonoSingleton][Awake] Warning! Duplicate object for Referrals.MonoSingleton!");
            }
        }

        void OnApplicationFocus(bool pause) {
            if (OnFocus != null)
            {
                OnFocus(pause);
            }
        }
    }
}
