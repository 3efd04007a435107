// Stand-in for the referrals SDK's manager (WSDK.Referrals): the store's install referrer. There is no
// store here, so no install came through a referral link: the referrer is empty, handed back at once.
// No referrals service is here either, so the manager never initialises; a user saved to it is logged.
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

        public bool IsNotInit()
        {
            return true;
        }

        public void SaveUser(string description, string email, int age, int gender, int coins, int level, string role,
            int xp, string id, string locale, string phone, string who)
        {
            Debug.Log("Referrals: user saved: id " + id + ", locale " + locale + ", phone " + phone);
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
