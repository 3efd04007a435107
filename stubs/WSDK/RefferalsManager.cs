// Stand-in for the referrals SDK's manager (WSDK.Referrals): the store's install referrer. There is no
// store here, so no install came through a referral link: the referrer is empty, handed back at once.
using System;
using UnityEngine;

namespace WSDK.Referrals
{
    public class RefferalsManager
    {
        private static RefferalsManager _instance;

        public static RefferalsManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new RefferalsManager();
            }
            return _instance;
        }

        public void GetInstallReferrer(Action<string> callback)
        {
            Debug.Log("Referrals: no install referrer (no store)");
            if (callback != null)
            {
                callback(string.Empty);
            }
        }
    }
}
