/*
 * Payload naming a user and whether their membership is confirmed.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class AddMemberRequestData : JSONUtilityData
    {
        public string userId;
        public bool isConfirm;
    }
}
