/*
 * The back-office SDK's core: its initialization (finished a frame after InitSDK, then Initialize is
 * raised), the platform and version it reports, and the game's analytics events, sent with the
 * player's Dorbero ID and A/B group. The analytics service itself is not here: an event is written to
 * the log with all it carries.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

namespace BackOfficeSDK
{
    public static class BackOffice
    {
        private const string VERSION = "1.3.2";

        private const byte PLATFORM_ID_OTHER = 0;
        private const byte PLATFORM_ID_ANDROID = 1;
        private const byte PLATFORM_ID_IOS = 2;

        public static event Action<bool> Initialize;

        public static bool IsInitialized { get; private set; }

        private static bool _isInitializing;
        private static long _dorberoId;
        private static int _abId;
        private static int _abGroupId;

        public static void InitSDK()
        {
            if (IsInitialized || _isInitializing)
                return;

            _isInitializing = true;
            DorberoIdUnityComponent.Instance.StartCoroutine(FinishInitialization());
        }

        public static void SendEvent(string eventName, CustomParams customParams)
        {
            string parameters = customParams != null
                ? JsonConvert.SerializeObject(new object[] {customParams.MapLong, customParams.MapDouble, customParams.MapString})
                : "[]";
            Debug.Log($"[BackOffice] event {eventName} {parameters} dorbero_id={_dorberoId} ab={_abId}:{_abGroupId}");
        }

        internal static string GetVersion()
        {
            return VERSION;
        }

        internal static byte GetPlatformId()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return PLATFORM_ID_ANDROID;
                case RuntimePlatform.IPhonePlayer: return PLATFORM_ID_IOS;
                default: return PLATFORM_ID_OTHER;
            }
        }

        internal static void SetDorberoId(long dorberoId)
        {
            _dorberoId = dorberoId;
        }

        internal static void SetAbInfo(int abId, int abGroupId)
        {
            _abId = abId;
            _abGroupId = abGroupId;
        }

        private static IEnumerator FinishInitialization()
        {
            yield return null;

            _isInitializing = false;
            IsInitialized = true;
            Initialize?.Invoke(true);
        }
    }
}
